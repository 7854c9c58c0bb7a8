using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// A panel that belongs to a group of panels; GroupManager shows and hides it.
    /// </summary>
    public class Member : MonoBehaviour
    {
        public string GroupName;
        public string Name;

        void Awake()
        {
            GroupManager.Instance.Members.Add(this);
        }
    }
}
