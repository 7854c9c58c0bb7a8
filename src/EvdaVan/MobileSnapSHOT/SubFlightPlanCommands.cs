/*
 * Turns button presses in the sub flight plan menu into panel switches and network commands. The
 * Show…Panel methods open one submenu through GroupManager. The Send… methods call the TCP
 * interaction object held by ConfigurationFilesLoader, either with a leg index (1 for the blue
 * methods, 2 for red, 3 for black) or with no argument. Other scripts reach the component through
 * the static Instance, which Awake sets, and Start hides the panels so the menu begins closed.
 */
using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// This script is attached to only one gameobject in game
    /// </summary>
    public class SubFlightPlanCommands : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. If more than one object carried this component, the last one to wake would
        /// be the one stored here.
        /// </summary>
        public static SubFlightPlanCommands Instance;

        // Panels
        public Member OptionsPanel;
        public Member ShowLegsPanel;
        public Member ResetLegsPanel;
        public Member BringLegsToFrontsPanel;
        public Member SuspendPhotographyPanel;
        public Member SkipPhotosPanel;

        private bool _isShowFlightPlan = false;
        public bool IsShow { get { return _isShowFlightPlan; } }

        #region Functions

        #region Loading Script

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            DisableAllPanels();
        }

        // Update is called once per frame
        void Update()
        {

        }
        #endregion

        #region Normal Functions

        /// <summary>
        /// Turns off the whole group that OptionsPanel belongs to. It only reaches the other panels
        /// if they share OptionsPanel's group name.
        /// </summary>
        public void DisableAllPanels()
        {
            GroupManager.Instance.EnableGroup(OptionsPanel.GroupName, false);
        }

        /// <summary>
        /// Shows one panel through GroupManager, passing its group and its name, rather than
        /// toggling the GameObject directly.
        /// </summary>
        void EnablePanel(Member panel)
        {
            GroupManager.Instance.EnableOnlyMember(panel.GroupName, panel.Name);
        }

        // Main Commands Panel
        public void ShowOptionsPanel()
        {
            // The configuration menu's panels are disabled first, and only then is the options
            // panel shown.
            UIConfigCommands.Instance.DisableAllPanels();
            EnablePanel(OptionsPanel);
        }

        public void ShowLegPanel()
        {
            EnablePanel(ShowLegsPanel);
        }

        public void SendShowBlueLegCommand()
        {
            // Sends the opposite of the first plan's current LegShown flag, so repeated presses
            // toggle it: with LegShown true, the command carries false. The flag is not changed
            // here, so a second press made before LegShown updates sends the same value again.
            ConfigurationFilesLoader.TcpInteraction_Instance.showLegsCommand(1,!ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan1.LegShown);
        }

        public void SendShowRedLegCommand()
        {
            // Same toggle as the blue leg, using index 2 and the second sub flight plan's flag.
            ConfigurationFilesLoader.TcpInteraction_Instance.showLegsCommand(2, !ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan2.LegShown);
        }

        public void SendShowBlackLegCommand()
        {
            // Same toggle again, using index 3 and the third sub flight plan's flag.
            ConfigurationFilesLoader.TcpInteraction_Instance.showLegsCommand(3, !ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan3.LegShown);
        }

        public void SendShowAllLegsCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.showAllLegsCommand();
        }

        public void ShowResetLegPanel()
        {
            EnablePanel(ResetLegsPanel);
        }

        public void SendResetBlueLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.resetLegsCommand(1);
        }

        public void SendResetRedLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.resetLegsCommand(2);
        }

        public void SendResetBlackLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.resetLegsCommand(3);
        }

        public void SendResetDefaultLegsCommand()
        {
            // Takes no leg index, so the reset target is chosen by the TCP method itself.
            ConfigurationFilesLoader.TcpInteraction_Instance.resetDefaultBlueLegsCommand();
        }

        public void ShowBringLegsToFrontPanel()
        {
            EnablePanel(BringLegsToFrontsPanel);
        }

        public void SendBringToFrontBlueLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.bringLegsToFrontCommand(1);
        }

        public void SendBringToFrontRedLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.bringLegsToFrontCommand(2);
        }

        public void SendBringToFrontBlackLegCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.bringLegsToFrontCommand(3);
        }

        /// <summary>
        /// Brings each of the three legs to front in turn.
        /// </summary>
        public void SendBringToFrontAllLegsCommand()
        {
            for (int leg = 1; leg <= 3; leg++)
            {
                // Sends three separate commands for legs 1, 2 and 3, in that order. These are the
                // same calls that the single-leg buttons make.
                ConfigurationFilesLoader.TcpInteraction_Instance.bringLegsToFrontCommand(leg);
            }
        }

        public void ShowSuspendPhotographyPanel()
        {
            EnablePanel(SuspendPhotographyPanel);
        }

        public void SendSaveSuspendPhotographyCommand()
        {
            // Sends a fixed command with no argument. This save and reset pair carries no on/off
            // value, unlike the leg toggles.
            ConfigurationFilesLoader.TcpInteraction_Instance.saveSuspendedPhotographyCommand();
        }

        public void SendResetSuspendPhotographyCommand()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.resetSuspendedPhotographyCommand();
        }


        public void ShowSkipPhotosPanel()
        {
            EnablePanel(SkipPhotosPanel);
        }

        public void SendSaveSkipEverySecondPhoto()
        {
            // Also sends a command with no argument. Whether photo skipping is on is decided by
            // which of the two methods is called.
            ConfigurationFilesLoader.TcpInteraction_Instance.saveSkipPhotoCommand();
        }

        public void SendResetSkipEverySecondPhoto()
        {
            ConfigurationFilesLoader.TcpInteraction_Instance.resetSkipPhotoCommand();
        }
        #endregion

        #endregion
    }
}
