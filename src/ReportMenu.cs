/*
 * Shows the result screen after a round: the star rating, the right, wrong and total counts, and a
 * list of every exercise with its answer. OnInitialize reads everything from the game controller's
 * report controller and decides whether the first button means next level or try again. It then
 * works out how many log prefabs the records need and calls Create to instantiate them under the
 * LogPanel object. OnLeaving destroys those prefabs by the names Create gave them, so both must
 * use the same prefix and count.
 */
using Report;
using UnityEngine;
using GameControl;
using Menu;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ObjectName;
public class ReportMenu : MonoBehaviour
{
    public enum ButtonsID
    {
        nextLevel, settings, ok
    }
    /// <summary>
    /// Chosen in OnInitialize and read by OnButtonClick to decide what the nextLevel button does.
    /// </summary>
    public enum NextLevelButtonFunctionality
    {
        nextLevel, tryAgain
    }

    #region reference to child objects
    private bool _reportLoaded = false;
    public GameObject ReportLog;
    private GameObject _panel;
    private ReportController _report;
    #endregion
    #region initialization

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    #region private functions 
    
    private ReportMenu.NextLevelButtonFunctionality nextLevelFunctionality;
    /// <summary>
    /// Each log prefab shows four records, in child texts Answer1 to Answer4.
    /// </summary>
    private const int numberOfLogsInOnePrefab = 4;
    private const int minimumNumberOfPrefabs = 2;
    private const string prefixOfLogPrefab = "Log";
    /// <summary>
    /// Recomputed in OnInitialize as the record count divided by four, rounded up. Create and
    /// DestroyAllButtons both loop this many times.
    /// </summary>
    private int _numberOfPrefabs = 6;
    private const int _reportLogWidth = 304;
    private int _horizontalGap = 7;


    /// <summary>
    /// Relies on _report and _numberOfPrefabs being set by OnInitialize. Returns without building
    /// anything if no LogPanel object is found.
    /// </summary>
    private void Create()
    { 
        // find panel
        _panel = GameObject.Find("LogPanel");
        if(!_panel)
        {
            return;
        }
        RectTransform rectTransform = _panel.GetComponent<RectTransform>();
        // The panel widens to hold every prefab side by side: with 3 prefabs it is (304 + 7) * 3 =
        // 933 wide, and its x position is set to 0.7 of that, 653.1.
        rectTransform.sizeDelta = new Vector2((_reportLogWidth  + _horizontalGap) * _numberOfPrefabs, 0);
        _panel.transform.position = new Vector3(rectTransform.sizeDelta.x * 0.7f, rectTransform.position.y,
           rectTransform.position.z);
        for (int index = 0; index < _numberOfPrefabs; index++)
        {
            // Prefab i is centred at 311 * i + 155.5, half a step in from its slot's left edge.
            // SetParent with false keeps these coordinates as a local position under the panel.
            GameObject logPrefab = Instantiate(ReportLog, new Vector3(((_reportLogWidth + _horizontalGap) * index) + (_reportLogWidth + _horizontalGap) * 0.5f, 0, 0), Quaternion.identity) as GameObject;
            logPrefab.transform.SetParent(_panel.transform, false);
            logPrefab.name = ReportMenu.prefixOfLogPrefab + index;
            Text leftText = logPrefab.transform.Find("LeftPart").GetComponent<Text>();
            leftText.text = string.Empty;
            for (int answerIndex = 1; answerIndex <= ReportMenu.numberOfLogsInOnePrefab; answerIndex++)
            {
                Text answerText = logPrefab.transform.Find("Answer" + answerIndex).GetComponent<Text>();
                // Maps prefab i, row r (1 to 4) to record i * 4 + r - 1. For example, prefab 2,
                // row 3 reads record 10, which is shown as number 11.
                int indexInList = index * ReportMenu.numberOfLogsInOnePrefab + answerIndex - 1;
                // The last prefab may be only partly filled. Rows past the end of the list are not
                // written.
                if(_report.recordList.Count <= indexInList)
                {
                    break;
                }
                try
                {
                    leftText.text += ((index * ReportMenu.numberOfLogsInOnePrefab) + answerIndex).ToString() + ") " + _report.recordList[indexInList].exercises + "\r\n";
                    // A correct result gets a green "= " before the answer, and a wrong one gets a
                    // red "≠ ".
                    if (_report.recordList[indexInList].result == true)
                    {
                        answerText.text = "= ";
                        answerText.color = Color.green;
                    }
                    else
                    {
                        answerText.text = "≠ ";
                        answerText.color = Color.red;
                    }
                    answerText.text += _report.recordList[indexInList].answer;
                }
                catch (System.Exception e)
                {
                    // Any failure on a row is logged, and the loop moves on to the next row.
                    Debug.Log(e.Message);
                }
            }
        }
    }
    #endregion
    #region public functions
    public Color textColorNormal;
    public Color textColorHover;
    public Image stars;
    public Text totalExpressions;
    public Text countOfRightAnswers;
    public Text countOfWrongAnswers;
    public Button nextLevel;

    public void OnInitialize()
    {
        
        _report = GameController.GetInstance().reportController;
        // Star counts 0 to 5 each set a sprite: 0 means try again, and 1 or more means next level.
        // Any other count leaves both the sprite and the previous choice in place.
        int numberOfStars = _report.GetNumberOfStars();
        switch (numberOfStars)
        {
            case 0:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStarsGray);
                nextLevelFunctionality = NextLevelButtonFunctionality.tryAgain;
                break;
            case 1:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStars1);
                nextLevelFunctionality = NextLevelButtonFunctionality.nextLevel;
                break;
            case 2:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStars2);
                nextLevelFunctionality = NextLevelButtonFunctionality.nextLevel;
                break;
            case 3:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStars3);
                nextLevelFunctionality = NextLevelButtonFunctionality.nextLevel;
                break;
            case 4:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStars4);
                nextLevelFunctionality = NextLevelButtonFunctionality.nextLevel;
                break;
            case 5:
                stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.levelButtonStars5);
                nextLevelFunctionality = NextLevelButtonFunctionality.nextLevel;
                break;
        }
        // Survival rounds always offer try again, whatever the star count.
        if(GameController.GetInstance().IsInSurvival())
        {
            nextLevelFunctionality = NextLevelButtonFunctionality.tryAgain;
        }
      
        countOfRightAnswers.text = _report.GetCountOfRightAnswers().ToString();
        countOfWrongAnswers.text = _report.GetCountOfWrongAnswers().ToString();
        totalExpressions.text = _report.GetCountOfTotalExercises().ToString();
        // Ceiling division: 10 records give 10 / 4 = 2, and since 8 < 10 the count rises to 3.
        _numberOfPrefabs = _report.recordList.Count / ReportMenu.numberOfLogsInOnePrefab;
        if(_numberOfPrefabs * ReportMenu.numberOfLogsInOnePrefab < _report.recordList.Count)
        {
            _numberOfPrefabs++;
        }
        switch (nextLevelFunctionality)
        {
            case NextLevelButtonFunctionality.nextLevel:
                nextLevel.transform.Find("Text").GetComponent<Text>().text = "NEXT LEVEL";
                break;
            default:
                nextLevel.transform.Find("Text").GetComponent<Text>().text = "TRY AGAIN";
                break;
        }
        // Create runs last because it needs the prefab count computed above.
        Create();
    }
    public void OnLeaving()
    {
        DestroyAllButtons();
    }
    private void DestroyAllButtons()
    {
        // Looks up Log0, Log1 and so on by name, and stops at the first one not found.
        for(int index = 0; index < _numberOfPrefabs; index++)
        {
            string prefabName = prefixOfLogPrefab + index.ToString();
            GameObject prefab = GameObject.Find(prefabName);
            if (prefab == null) { break; }
            Destroy(prefab.gameObject);
        }
    }

    public void OnButtonClick(int buttonID)
    {
        GameObject advert = GameObject.Find(ObjectName.ObjectName.admobAdvertisments);
        switch (buttonID)
        {
            case (int)ButtonsID.nextLevel:
                // Try again reloads the game scene directly. Next level first asks the advert
                // object to run its ShowInterstitial method through SendMessage, then opens the
                // levels menu.
                if(nextLevelFunctionality == NextLevelButtonFunctionality.tryAgain)
                {
                    SceneManager.LoadSceneAsync("TrainBrain");
                    GameController.GetInstance().OnPlay();
                    break;
                }
                if (nextLevelFunctionality == NextLevelButtonFunctionality.nextLevel)
                {
                    advert.SendMessage("ShowInterstitial");
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsMenu);
                }
                break;
            case (int)ButtonsID.settings:
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenu);
                break;
            case (int)ButtonsID.ok:
                // OK also triggers the interstitial before returning to the main menu; settings
                // does not.
                advert.SendMessage("ShowInterstitial");
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.mainMenu);
                break;
            default:
                break;
        }
    }

    public void OnButtonPointerEnter(Text text)
    {
        text.color = textColorHover;

    }
    public void OnButtonPointerExit(Text text)
    {
        text.color = textColorNormal;
    }

    #endregion
}
