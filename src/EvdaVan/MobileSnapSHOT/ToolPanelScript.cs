/*
 * Drives a tools tab and a strip-selection panel that slide on and off screen by position tweens.
 * Start builds one label per flight-plan strip and works out the tab's on- and off-screen
 * positions. Update collapses everything once a run starts and refreshes the selection text while
 * the strip panel is open. Clicking a label highlights it, centres the camera on that strip and
 * builds the text Update shows. Label order matters: a repeating 1-2-3 cycle colours each label
 * and later ties it to SubFlightPlan1, 2 or 3.
 */
using UnityEngine;


namespace EvdaVan.MobileSnapSHOT
{
    public class ToolPanelScript : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so other scripts can reach the panel before any Start runs.
        /// </summary>
        public static ToolPanelScript Instance;

        public enum tool_panels
        {
            View_Strip_Panel
        }

        /// <summary>
        /// Position reached when the tab is raised; computed in Start from offscreenPos.
        /// </summary>
        private Vector3 onscreenPos;

        /// <summary>
        /// The transform's local position at Start, used as the hidden resting place.
        /// </summary>
        private Vector3 offscreenPos;

        public tool_panels CurrentPanel;

        [Header("Tools Tab")]
        public GameObject ToolsTabButton;
        public GameObject ToolsGridButtonPanel;

        [Header("Select Strip Panel")]
        public bool IsSelectStrip = false;
        public GameObject SelectStripLabelPrefab;
        public GameObject SelectStripPanel;
        public GameObject StripListPanel;
        public UILabel SelectStripInfoLabel;

        private UISprite selectStripBG;
        private Vector3 selectStripOffPos;
        private Vector3 selectStripOnPos;

        /// <summary>
        /// Static text shown in SelectStripInfoLabel; SelectStripClick replaces it and Update
        /// copies it to the label each frame.
        /// </summary>
        private static string stripInfo = "Select Strip ->";
        public float StripCamHeightScaler = 1;
        /// <summary>
        /// Assigned only inside the label loop of InitSelectStripPanel, so with no strips it keeps
        /// its default value.
        /// </summary>
        private static Color defaultSelStripColor;
        private static Color onSelStripColor = Color.green;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            ToolsGridButtonPanel = GameObject.Find("Tools Grid Button Panel");
            InitSelectStripPanel();

            offscreenPos = this.transform.localPosition;
            // Raises the tab by the grid cell height minus the tab button's background height,
            // scaled by this object's y scale, so only part of the grid shows.
            onscreenPos = offscreenPos + new Vector3(0, ToolsGridButtonPanel.GetComponent<UIGrid>().cellHeight - ToolsTabButton.FindChildUISprite("Background").height * this.transform.localScale.y, 0);
        }

        void Update()
        {
            // Once a run starts, an expanded panel is toggled shut and both the tab and the strip
            // panel slide away.
            if (ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted
                && this.gameObject.GetComponent<TabPanelScript>().IsExpanded)
            {
                this.gameObject.GetComponent<TabPanelScript>().ToggleExpandPanel();
                HideToolTabPanel();
                CloseTogglePanels();
            }

            // The tab's collider is off for the whole run, so it can't be reopened until the run
            // ends.
            ToolsTabButton.GetComponent<BoxCollider>().enabled = !ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted;

            if (IsSelectStrip)
            {
                SelectStripInfoLabel.text = stripInfo;
                // Runs only while the strip panel is open, so the label text and bounds check cost
                // nothing otherwise.
                NGUIPanelHelper.CheckPanelBounds(SelectStripPanel.transform);
            }
        }

        private void InitSelectStripPanel()
        {
            float panelHeight = StripListPanel.GetComponent<UIPanel>().clipOffset.y;
            float clipY = StripListPanel.GetComponent<UIPanel>().GetViewSize().y;
            int count = 0;
            int lineNo = 1;

            // Labels are created in strip order, and this order is what UpdateSelectStripList
            // relies on when it maps children to sub flight plans.
            foreach (FlyPlanStrip strip in ConfigurationFilesLoader.FlyPlanLoader_Instance.strips)
            {

                GameObject label = Instantiate(SelectStripLabelPrefab) as GameObject;
                label.transform.SetParent(StripListPanel.transform);
                label.GetUILabelComponent().text = strip.displayString;

                int labelHeight = label.GetUILabelComponent().height;

                float halfPanelHeight = panelHeight * 0.5f;
                float offset = halfPanelHeight - (labelHeight * count) + clipY;

                label.transform.ResetTransform();

                //determine the color for displaying single strip panel
                Color color = Color.white;

                // lineNo cycles 1, 2, 3, so strips 1, 4, 7… are blue, 2, 5, 8… red and 3, 6, 9…
                // black.
                switch (lineNo)
                {
                    case 1:
                        color = Color.blue;
                        break;
                    case 2:
                        color = Color.red;
                        break;
                    case 3:
                        color = Color.black;
                        break;
                }

                lineNo++;
                if (lineNo == 4)
                {
                    lineNo = 1;
                }

                //end of determination of color
                label.GetUILabelComponent().color = color;


                float wd = StripListPanel.GetComponent<UIPanel>().width;
                var bg = label.FindChildUISprite("Background");
                // Background and divider line are stretched to the list panel's full width so each
                // row spans the panel.
                bg.SetDimensions((int)wd, label.GetUILabelComponent().height);

                var line = label.FindChildUISprite("Line");
                line.width = (int)wd;

                defaultSelStripColor = ConfigurationFilesLoader.SnapShotButtonPanel_Instance.PrimaryButtonColor;

                count++;
            }

            selectStripBG = SelectStripPanel.FindChildUISprite("Background");
            // The strip panel's background takes a quarter of the screen height, matching the
            // bottom quarter that ToggleSearchLinePanel leaves free of the camera view.
            int height = (int)(Screen.height * 0.25f);
            selectStripBG.height = height;

            // Example: a screen 800 high gives a background 200 high, an off-screen y of -400-100
            // = -500 and an on-screen y of -300, just inside the bottom edge.
            selectStripOffPos = new Vector3(0, -Screen.height * 0.5f - (selectStripBG.height * 0.5f), 0);
            selectStripOnPos = selectStripOffPos + new Vector3(0, selectStripBG.height, 0);
        }

        public void UpdateSelectStripList()
        {
            int i = 1;
            // Uses the same 1-2-3 cycle as InitSelectStripPanel, so child k belongs to sub flight
            // plan (k mod 3)+1; this holds only while children stay in creation order.
            for (int k = 0; k < StripListPanel.transform.childCount; k++)
            {
                switch (i)
                {
                    case 1:
                        StripListPanel.transform.GetChild(k).gameObject.SetActive(ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan1.LegShown);
                        break;
                    case 2:
                        StripListPanel.transform.GetChild(k).gameObject.SetActive(ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan2.LegShown);
                        break;
                    case 3:
                        StripListPanel.transform.GetChild(k).gameObject.SetActive(ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan3.LegShown);
                        break;
                }

                i++;
                if (i == 4)
                {
                    i = 1;
                }
            }

            // Asks the grid to lay the children out again so hidden labels leave no gaps.
            StripListPanel.GetComponent<UIGrid>().repositionNow = true;
        }

        public void CloseTogglePanels()
        {
            // Does nothing unless the strip panel is open, so it can be called whenever panels
            // need closing.
            if (IsSelectStrip)
            {
                IsSelectStrip = false;
                ConfigurationFilesLoader.CameraController_Instance.SetCameraViewRect(0, 0, 1, 1);
                SelectStripPanel.GetComponent<TabPanelScript>().ToggleExpandPanel();
                HideSelectStripPanel();
            }
        }

        public void ToggleSearchLinePanel()
        {
            IsSelectStrip = !IsSelectStrip;
            if (IsSelectStrip)
            {
                // The camera is shrunk to the upper three quarters of the screen so the strip
                // panel slides into the free bottom quarter.
                ConfigurationFilesLoader.CameraController_Instance.SetCameraViewRect(0, 0.25f, 1, 0.75f);
                ResetSelectStripPanel();
            }
            else
            {
                ConfigurationFilesLoader.CameraController_Instance.SetCameraViewRect(0, 0, 1, 1);
                HideSelectStripPanel();
            }

            // The tools tab slides away whether the strip panel was opened or closed.
            HideToolTabPanel();
        }

        public void SelectStripClick(UILabel label)
        {
            SetSelectedLabel(label.gameObject);
            // The label's own text is the key used to find its strip.
            FlyPlanStrip stripSearched = ConfigurationFilesLoader.FlyPlanLoader_Instance.GetStripByDisplayString(label.text);
            ConfigurationFilesLoader.CameraController_Instance.SetCameraFlightCenterPosition(stripSearched.GetFlatCurrentMidPoint());

            //Display selected strip information
            string singleShot = (stripSearched.isSinglePhotoStrip) ? "Y" : "N";
            string adjusted = (stripSearched.GetOriginalPhotoCount() != stripSearched.GetCurrentPhotoCount()) ? "Y" : "N";
            // Single-shot strips always report a count of 1; other strips report their current
            // count.
            string photoCount = (stripSearched.isSinglePhotoStrip) ? "1" : stripSearched.GetCurrentPhotoCount().ToString();
            // Stored statically and pushed to SelectStripInfoLabel by Update on its next frame,
            // not here.
            stripInfo = "Strip#: " + stripSearched.displayString +
                "\nPhoto Count: " + photoCount +
                "\nSingleshot: " + singleShot +
                "\nLine Adjusted: " + adjusted;
        }

        private void SetSelectedLabel(GameObject selLabel)
        {

            // The clicked label turns green and every other label goes back to the default colour,
            // so only one row is highlighted at a time.
            selLabel.FindChildUISprite("Background").color = onSelStripColor;

            for (int i = 0; i < StripListPanel.transform.childCount; i++)
            {
                if (StripListPanel.transform.GetChild(i) != selLabel.transform)
                {
                    StripListPanel.transform.GetChild(i).gameObject.FindChildUISprite("Background").color = defaultSelStripColor;
                }
            }
        }

        public void ResetToolTabPanel()
        {
            // Slides the tab from its hidden to its raised position by replaying a position tween.
            this.gameObject.SetTweenPositionFromTo(offscreenPos, onscreenPos);
            this.gameObject.ResetAndPlayOnceTweenForward(tween_types.POSITION);
        }

        public void HideToolTabPanel()
        {
            this.gameObject.SetTweenPositionFromTo(onscreenPos, offscreenPos);
            this.gameObject.ResetAndPlayOnceTweenForward(tween_types.POSITION);
        }

        public void ResetSelectStripPanel()
        {
            SelectStripPanel.SetTweenPositionFromTo(selectStripOffPos, selectStripOnPos);
            SelectStripPanel.ResetAndPlayOnceTweenForward(tween_types.POSITION);
        }

        public void HideSelectStripPanel()
        {
            SelectStripPanel.SetTweenPositionFromTo(selectStripOnPos, selectStripOffPos);
            SelectStripPanel.ResetAndPlayOnceTweenForward(tween_types.POSITION);
        }
    }
}
