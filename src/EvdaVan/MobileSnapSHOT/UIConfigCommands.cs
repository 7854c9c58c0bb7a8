using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Commands of the configuration panels.
    /// </summary>
    public class UIConfigCommands : MonoBehaviour
    {
        public static UIConfigCommands Instance;

        public Member ConfigurationPanel;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Hides the whole group ConfigurationPanel belongs to.
        /// </summary>
        public void DisableAllPanels()
        {
            GroupManager.Instance.EnableGroup(ConfigurationPanel.GroupName, false);
        }
    }
}
