/*
 * Level selection screen. OnInitialize reads the chosen complexity from the game controller and
 * picks the matching background, level count, level models and per-level star counts.
 * CreateButtons then instantiates one button per level inside the object named ScrollPanel, in two
 * rows with odd level numbers on top and even ones below. Each button shows its number, an image
 * for its operation types, and cloud and star images for its stars. Clicking a button sets the
 * level and loads the TrainBrain scene, and OnLeaving destroys the buttons by their generated
 * names so the next visit can rebuild them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ObjectName;
using Profile;

namespace Menu
{
    public class LevelsMenu : MonoBehaviour
    {
        public enum ButtonsID
        {
            settings,
            mainMenu
        }

        private const float _startY= 70;
        private const int _prefabnWidth = 120;
        private const int _prefabHeight = 142;
        private const int _horizontalGap = 6;
        private const int _verticalGap = 25;

        public GameObject LevelsButton;

        /// <summary>
        /// This is only a default. OnInitialize replaces it with the count for the chosen
        /// complexity, and CreateButtons uses it for the panel width, the row split and the loop
        /// bound.
        /// </summary>
        private int _numberOfLevels = 27;
        /// <summary>
        /// Holds the y of the row being filled. CreateButtons lowers it once to start the second
        /// row, and OnInitialize resets it before each build.
        /// </summary>
        private float _currentY = _startY;
        private GameObject _scrollPanel;
        private Level.LevelConfiguration levelConfiguration;
        private Level.LevelComplexity levelComplexity;
        private Level.LevelModel[] levels;
        private ProfileManager profileManager;
        /// <summary>
        /// Star counts indexed by level number minus one. The array's length must cover every level
        /// number that CreateButtons produces.
        /// </summary>
        private int[] numberOfStarsInLevels;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void CreateButtons()
        { 
            _scrollPanel = GameObject.Find("ScrollPanel");
            if (!_scrollPanel)
            {
                return;
            }

            Color notPlayedTextColor = new Color(30f / 255, 63f / 255, 76f / 255);
            RectTransform scrollPanelRectransform = _scrollPanel.GetComponent<RectTransform>();

            // The panel width is one column step (120 + 6 = 126) per column, with half the level
            // count rounded up as the column count. For 27 levels that is 126 * 28 * 0.5 = 1764.
            if(_numberOfLevels % 2 != 0)
            {
                scrollPanelRectransform.sizeDelta = new Vector2((_prefabnWidth + _horizontalGap) * (_numberOfLevels + 1) * 0.5f, 0);
            }
            else
            {
                scrollPanelRectransform.sizeDelta = new Vector2((_prefabnWidth + _horizontalGap) * (_numberOfLevels) * 0.5f, 0);
            }
            // The panel's x is set to 70 percent of its width (1234.8 for 27 levels), keeping its
            // current y and z.
            _scrollPanel.transform.position = new Vector3(scrollPanelRectransform.sizeDelta.x * 0.7f,
                                                          scrollPanelRectransform.position.y,
                                                          scrollPanelRectransform.position.z);


            int index = 0;
            int levelNumber = 1;
            // levelNumber starts at 1 and rises by 2, so the top row gets 1, 3, 5, and so on. The
            // second row restarts at 2 to get 2, 4, 6, and so on.
            int firstLevelOfSecondRow = 2;

            for (int i = 0; i < _numberOfLevels; i++)
            {
                // The row changes once, at the first i that is at least half the count; the y
                // check stops it from firing again. For 27 levels, i from 0 to 13 forms the top
                // row (levels 1 to 27) and i from 14 to 26 forms the bottom row at y -75 (levels 2
                // to 26), so each column pairs an odd level over the next even one.
                if (i  >=(_numberOfLevels * 0.5f) && _currentY == _startY)
                {
                    _currentY -= 145f;
                    index = 0;
                    levelNumber = firstLevelOfSecondRow;
                }
                // x is the column step times the column index plus half a step, so column 0 sits
                // at 63 and column 1 at 189.
                GameObject levelButton = Instantiate(LevelsButton, 
                                                 new Vector3((_prefabnWidth + _horizontalGap) * index + (_prefabnWidth + _horizontalGap)* 0.5f,
                                                              _currentY,
                                                            0),
                                                Quaternion.identity) as GameObject;
                levelButton.transform.SetParent(_scrollPanel.transform, false);
                // DestroyAllButtons later looks up this name, "Button" plus the loop index, so the
                // two methods must stay in step.
                levelButton.name = "Button" + i;
                // GameObject.Find only sees active objects. This works because MenuNavigator
                // activates the menu before it sends OnInitialize.
                Button myButton = GameObject.Find(levelButton.name).GetComponent<Button>();
                // index advances before the skip below, so a button without a Button component
                // still takes its slot. levelNumber is not advanced for that button, however.
                index++;

                if (myButton == false)
                {
                    continue;
                }

                ConfigureLevelButtonImages(myButton, levelNumber);

                Text text = myButton.transform.Find("Text").GetComponent<Text>();
                if (text != false)
                {
                    text.text = levelNumber.ToString();
                    // Level numbers are 1-based while the arrays are 0-based, hence the minus one
                    // here and in ConfigureLevelButtonImages.
                    if (numberOfStarsInLevels[levelNumber - 1] == 0)
                    {
                        text.color = notPlayedTextColor;
                    }
                }

                AddListener(myButton, levelNumber);

                levelNumber = levelNumber + 2;

            } //end for
          
    }

        /// <summary>
        /// Passing levelNumber as a parameter gives each delegate its own copy. A lambda written
        /// directly in the loop would capture the one shared variable, and every button would
        /// report its final value.
        /// </summary>
        void AddListener(Button button, int levelNumber)
        {
            button.onClick.AddListener(delegate () { OnButtonCliked(levelNumber); });
        }

        void OnButtonCliked(int index)
        {
            Debug.Log("LEVEL " + index);
            // SetLevel takes a zero-based index, so level 1 becomes 0.
            GameControl.GameController.GetInstance().SetLevel(levelComplexity, index - 1);
            SceneManager.LoadSceneAsync("TrainBrain");
            GameControl.GameController.GetInstance().OnPlay();
        }

        private void ConfigureLevelButtonImages(Button levelButton, int levelNumber)
        {
            // The operation types choose the birds image. A value outside the three cases keeps
            // the prefab's sprite.
            switch (levels[levelNumber - 1].GetOperationTypes())
            {
                case Level.LevelModel.OperationTypesInLevels.plusMinus:
                    levelButton.transform.Find("ImageBirds").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonBirdsPlusMinus);
                    break;
                case Level.LevelModel.OperationTypesInLevels.mulDiv:
                    levelButton.transform.Find("ImageBirds").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonBirdsMulDiv);
                    break;
                case Level.LevelModel.OperationTypesInLevels.plusMinusMulDiv:
                    levelButton.transform.Find("ImageBirds").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonBirdsPlusMinusMulDiv);
                    break;
            }

            // Zero stars gives a gray cloud and gray stars, and 1 to 5 give the white cloud and
            // the stars sprite with the same number. Any other count leaves both images as they
            // are in the prefab.
            switch (numberOfStarsInLevels[levelNumber - 1])
            {
                case 0:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudGray);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStarsGray);
                    break;
                case 1:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudWhite);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars1);
                    break;
                case 2:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudWhite);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars2);
                    break;
                case 3:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudWhite);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars3);
                    break;
                case 4:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudWhite);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars4);
                    break;
                case 5:
                    levelButton.transform.Find("ImageCloud").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonCloudWhite);
                    levelButton.transform.Find("ImageStars").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars5);
                    break;
            }
        }

        public void OnInitialize()
        {
            // This reset makes CreateButtons start on the top row. Without it, a second visit
            // would begin on the lower row, never switch rows, and keep counting odd levels past
            // the end of the arrays.
            _currentY = _startY;

            GameObject levelsBackGround = GameObject.Find("LevelsBackGround");

            levelConfiguration = GameControl.GameController.GetInstance().levelManager.levelConnfiguration;
            levelComplexity = GameControl.GameController.GetInstance().levelManager.GetTemporaryComplexity();
            profileManager = GameControl.GameController.GetInstance().profileManager;

            // A complexity outside these four cases leaves the background, count, levels and star
            // counts from the previous visit.
            switch (levelComplexity)
            {
                case Level.LevelComplexity.easy:
                    levelsBackGround.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.easyBackground);
                    _numberOfLevels = Constant.numberOfEasyLevels;
                    levels = levelConfiguration.easyLevels;
                    numberOfStarsInLevels = profileManager.playerProfile.numberOfStarsInEasyLevels;
                    break;

                case Level.LevelComplexity.entertainment:
                    levelsBackGround.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.entertainmentBackground);
                    _numberOfLevels = Constant.numberOfEntertainmentLevels;
                    levels = levelConfiguration.entertainmentlLevels;
                    numberOfStarsInLevels = profileManager.playerProfile.numberOfStarsInEntertainmentLevels;
                    break;

                case Level.LevelComplexity.hard:
                    levelsBackGround.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.hardBackground);
                    _numberOfLevels = Constant.numberOfHardLevels;
                    levels = levelConfiguration.hardLevels;
                    numberOfStarsInLevels = profileManager.playerProfile.numberOfStarsInHardLevels;
                    break;

                case Level.LevelComplexity.normal:
                    levelsBackGround.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.normalBackground);
                    _numberOfLevels = Constant.numberOfNormalLevels;
                    levels = levelConfiguration.normalLevels;
                    numberOfStarsInLevels = profileManager.playerProfile.numberOfStarsInNormalLevels;
                    break;
            }
            CreateButtons();
        }

        public void OnLeaving()
        {
            DestroyAllButtons();
        }

        private void DestroyAllButtons()
        {
            // Buttons are looked up as Button0, Button1 and so on, up to maxNumberOfLevels, and
            // the loop stops at the first missing name, so the names from CreateButtons must be
            // consecutive. This must run while the menu is still active, since GameObject.Find
            // misses inactive objects; SwitchToMenu sends OnLeaving before it hides the menus.
            for (int i = 0; i < Constant.maxNumberOfLevels; ++i)
            {
                string name = "Button" + i;
                GameObject button = GameObject.Find(name);
                if (button == null)
                {
                    break;
                }
                Destroy(button.gameObject);
            } 
        }

        public void OnToolBarButtonCliked(int index)
        {
            // Toolbar buttons pass 0 for settings and 1 for the main menu, matching ButtonsID.
            switch (index)
            {
                case (int)ButtonsID.settings:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenu);
                    break;

                case (int)ButtonsID.mainMenu:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.mainMenu);
                    break;
            }
        }
    }

}
