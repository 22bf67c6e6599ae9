// Builds the TrainBrain scene: the objects under the names the game's scripts look up, with the
// components and public fields the scripts use.
using System;
using Exercise;
using GameControl;
using Menu;
using ObjectName;
using Table;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Player.Launch registers Build under Name and then loads that name, so Build is what fills
    /// the scene the game starts in; every object the game's scripts look up by name comes from
    /// here.
    /// </summary>
    public static class Scene
    {
        public const string Name = "TrainBrain";
        /// <summary>
        /// Menu writes these two into each menu's textColorNormal and textColorHover, and Label
        /// uses Normal; new Color(r, g, b) sets alpha to 1, so a hovered text shows as red 1, green
        /// 0.8, blue 0, alpha 1.
        /// </summary>
        private static readonly Color Normal = new Color(1, 1, 1);
        private static readonly Color Hover = new Color(1, 0.8f, 0);

        public static void Build()
        {
            GameObject gameView = new GameObject(ObjectName.ObjectName.gameView);
            // The Ads call further down builds a second object under this same name, which stays
            // in the scene.
            gameView.AddComponent<GameView>().unityAdvertiseMent = Prefab(Ads<UnityAdManager>(ObjectName.ObjectName.unityAdvertisements));
            // Player.Drag projects world positions through Camera.main; the camera sits 10 units
            // back on z, so the birds and labels, all built at z = 0, lie in front of it.
            new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

            // Both views receive a bird template through Prefab rather than a live object; the
            // table's template is named "TableObject".
            new GameObject(ObjectName.ObjectName.tableView).AddComponent<TableView>().TableObject = Prefab(Bird("TableObject"));
            new GameObject(ObjectName.ObjectName.exerciseView).AddComponent<ExerciseView>().ExersiceObject = Prefab(Bird(Constant.exerciseObject));
            // Besides the template, a live bird named Constant.exerciseObject stands in the scene,
            // at y = -20, well below the labels at y = 4.32.
            Bird(Constant.exerciseObject).transform.position = new Vector3(0, -20, 0);
            GameObject equalSign = Label(ObjectName.ObjectName.equalSign, new Vector3(4.93f, 4.32f, 0));
            // Only the equal sign carries PrompterView; the answer label, 2.25 units to its right
            // (7.18 - 4.93), has just its text.
            equalSign.AddComponent<PrompterView>();
            Label(ObjectName.ObjectName.answer, new Vector3(7.18f, 4.32f, 0));

            new GameObject(Constant.directionalLight).AddComponent<Hand>();
            new GameObject(Constant.handView).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Hand");
            GameObject plane = new GameObject("BackgroundPlane");
            plane.AddComponent<SpriteRenderer>();
            // The SpriteRenderer is added first, so it is already on the object when PlaneView is
            // added; planes holds one sprite per name in ResourceName.backgroundPlanes, in the
            // same order.
            plane.AddComponent<PlaneView>().planes = Array.ConvertAll(ResourceName.backgroundPlanes, Resources.Load<Sprite>);
            // An empty object: AudioController.BindAudioSources finds it by this name and adds its
            // AudioSource components to it; without it that method returns without binding
            // anything.
            new GameObject(ObjectName.ObjectName.audioSourceName);
            Ads<AdmobAdManager>(ObjectName.ObjectName.admobAdvertisments);
            Ads<UnityAdManager>(ObjectName.ObjectName.unityAdvertisements);

            new GameObject("MenuView").AddComponent<MenuView>();
            Menus();
        }

        private static void Menus()
        {
            MainMenu main = Menu<MainMenu>(MenuName.mainMenu);
            // With no ids given, Buttons makes one button for every member of MainMenu.ButtonsID.
            Buttons<MainMenu.ButtonsID>(main, main.OnButtonClick);

            ToolBarMenu toolBar = Menu<ToolBarMenu>(MenuName.toolBarMenu);
            Buttons<ButtonsID>(toolBar, toolBar.OnButtonClick);
            toolBar.cloud = Child("cloud", toolBar.transform);
            toolBar.cloudText = Child("cloudText", toolBar.cloud.transform).AddComponent<Text>();
            toolBar.stars = Child("stars", toolBar.cloud.transform).AddComponent<Image>();
            // These lookups find children that Buttons made just before, so "finish" and "hint"
            // must be members of the tool bar's ButtonsID, and "hint/Text" is the label child
            // every button gets; a missing one makes Find return null and the next member access
            // throw.
            toolBar.finishButton = toolBar.transform.Find("finish").gameObject;
            toolBar.hintText = toolBar.transform.Find("hint/Text").GetComponent<Text>();

            SettingsMenu settings = Menu<SettingsMenu>(MenuName.settingsMenu);
            Buttons<SettingsMenu.ButtonsID>(settings, settings.OnButtonClick);
            // The sliders go onto the "sounds" and "music" button objects themselves, so each
            // carries both a Button and a Slider and gains a "Handle" child beside its "Text".
            settings.soundSlider = Slider(settings.transform.Find("sounds"), settings.OnSoundChange);
            settings.musicSlider = Slider(settings.transform.Find("music"), settings.OnMusicChange);

            SettingsMenuPopup popup = Menu<SettingsMenuPopup>(MenuName.settingsMenuPopup);
            Buttons<SettingsMenuPopup.ButtonsID>(popup, popup.OnButtonClick);
            popup.soundSlider = Slider(popup.transform.Find("sounds"), popup.OnSoundChange);
            popup.musicSlider = Slider(popup.transform.Find("music"), popup.OnMusicChange);

            PauseMenu pause = Menu<PauseMenu>(MenuName.pauseMenu);
            Buttons<PauseMenu.ButtonsID>(pause, pause.OnButtonClick);

            LevelsComplexity complexity = Menu<LevelsComplexity>(MenuName.levelsComplexity);
            Buttons<LevelsComplexity.ButtonsID>(complexity, complexity.OnButtonClick);

            LevelsMenu levels = Menu<LevelsMenu>(MenuName.levelsMenu);
            // The levels menu's buttons call OnToolBarButtonCliked rather than an OnButtonClick.
            Buttons<LevelsMenu.ButtonsID>(levels, levels.OnToolBarButtonCliked);
            Child("LevelsBackGround", levels.transform).AddComponent<Image>();
            Child("ScrollPanel", levels.transform, typeof(RectTransform));
            // A template for one level's button: a Button with a "Text" child and three image
            // children, which Prefab turns into LevelsButton.
            GameObject levelButton = new GameObject("LevelsButton", typeof(RectTransform));
            levelButton.AddComponent<Button>();
            Child("Text", levelButton.transform).AddComponent<Text>();
            foreach (string image in new[] { "ImageBirds", "ImageCloud", "ImageStars" })
            {
                Child(image, levelButton.transform).AddComponent<Image>();
            }
            levels.LevelsButton = Prefab(levelButton);

            SurvivalMenu survival = Menu<SurvivalMenu>(MenuName.survivalMenu);
            Buttons<SurvivalMenu.ButtonsID>(survival, survival.OnButtonClick);
            // Looks a button up by its enum member's name, the name Buttons gave it, so each id
            // below must be a member Buttons already created.
            Func<SurvivalMenu.ButtonsID, Button> button = id => survival.transform.Find(id.ToString()).GetComponent<Button>();
            survival.operandRange_1_9 = button(SurvivalMenu.ButtonsID.button_1_9);
            survival.operandRange_10_90 = button(SurvivalMenu.ButtonsID.button_10_90);
            survival.operandRange_1_99 = button(SurvivalMenu.ButtonsID.button_1_99);
            survival.operationPlus = button(SurvivalMenu.ButtonsID.buttonPlus);
            survival.operationMinus = button(SurvivalMenu.ButtonsID.buttonMinus);
            survival.operationMultiply = button(SurvivalMenu.ButtonsID.buttonMultiplication);
            survival.operationDivide = button(SurvivalMenu.ButtonsID.buttonDivison);
            survival.oneUnknown = button(SurvivalMenu.ButtonsID.buttonOneUnknown);
            survival.twoUnknowns = button(SurvivalMenu.ButtonsID.buttonTwoUnknowns);
            survival.threeUnknowns = button(SurvivalMenu.ButtonsID.buttonThreeUnknowns);

            ReportMenu report = Menu<ReportMenu>(MenuName.reportMenu);
            Buttons<ReportMenu.ButtonsID>(report, report.OnButtonClick);
            report.nextLevel = report.transform.Find("nextLevel").GetComponent<Button>();
            report.stars = Child("stars", report.transform).AddComponent<Image>();
            report.totalExpressions = Child("totalExpressions", report.transform).AddComponent<Text>();
            report.countOfRightAnswers = Child("countOfRightAnswers", report.transform).AddComponent<Text>();
            report.countOfWrongAnswers = Child("countOfWrongAnswers", report.transform).AddComponent<Text>();
            Child("LogPanel", report.transform, typeof(RectTransform));
            // A template for one line of the report log: a left part and four answer texts.
            GameObject log = new GameObject("ReportLog", typeof(RectTransform));
            foreach (string part in new[] { "LeftPart", "Answer1", "Answer2", "Answer3", "Answer4" })
            {
                Child(part, log.transform).AddComponent<Text>();
            }
            report.ReportLog = Prefab(log);

            GetHintMessageBoxMenu rewarded = Menu<GetHintMessageBoxMenu>(MenuName.getHintMessageBoxMenu);
            // The hint and interstitial boxes share the GetHintMessageBoxMenu script and differ in
            // their yes button, yesRewarded in one and yesInterstitial in the other, each beside a
            // no button.
            Buttons(rewarded, rewarded.OnButtonClick, GetHintMessageBoxMenu.ButtonsID.yesRewarded, GetHintMessageBoxMenu.ButtonsID.no);
            GetHintMessageBoxMenu interstitial = Menu<GetHintMessageBoxMenu>(MenuName.getInterstitialMessageBoxMenu);
            Buttons(interstitial, interstitial.OnButtonClick, GetHintMessageBoxMenu.ButtonsID.yesInterstitial, GetHintMessageBoxMenu.ButtonsID.no);
            // Both message boxes use the CheckInternetMessageBoxMenu script with a single ok
            // button and differ only by menu name.
            foreach (string name in new[] { MenuName.checkInternetMessageBoxMenu, MenuName.tryLaterMessageBoxMenu })
            {
                CheckInternetMessageBoxMenu box = Menu<CheckInternetMessageBoxMenu>(name);
                Buttons(box, box.OnButtonClick, CheckInternetMessageBoxMenu.ButtonsID.ok);
            }
        }

        // Every menu script has the text colours for a pointer off and over its buttons.
        private static T Menu<T>(string name) where T : MonoBehaviour
        {
            T menu = new GameObject(name, typeof(RectTransform)).AddComponent<T>();
            // GetField looks the field up at run time and, with no binding flags, finds only
            // public ones; a menu script without such a field gives null, and the ?. skips
            // SetValue instead of throwing.
            typeof(T).GetField("textColorNormal")?.SetValue(menu, Normal);
            typeof(T).GetField("textColorHover")?.SetValue(menu, Hover);
            return menu;
        }

        // A button for each of the ids, or each member of the menu's ButtonsID when none are given,
        // named after it, calling onClick(id).
        private static void Buttons<T>(MonoBehaviour menu, Action<int> onClick, params T[] ids) where T : struct, Enum
        {
            // Enum.GetValues lists members in order of their values; when ids are given only those
            // are made, so the box given yesRewarded and no gets exactly two buttons.
            foreach (T id in ids.Length == 0 ? Enum.GetValues<T>() : ids)
            {
                // Each button is named after id.ToString() and passes the member's integer value,
                // so for a member with value 3 a click calls onClick(3).
                Button(id.ToString(), menu.transform, Convert.ToInt32(id), onClick);
            }
        }

        private static void Button(string name, Transform parent, int id, Action<int> onClick)
        {
            GameObject button = Child(name, parent, typeof(RectTransform));
            button.AddComponent<Image>();
            // The lambda captures this call's own id, so each button reports its own number.
            button.AddComponent<Button>().onClick.AddListener(() => onClick(id));
            // The text shows the button's own name, which is what Show prints for it and what
            // Player.Hover hands to the menu as the button's Text.
            Child("Text", button.transform).AddComponent<Text>().text = name;
        }

        private static Slider Slider(Transform parent, Action onChange)
        {
            Slider slider = parent.gameObject.AddComponent<Slider>();
            // The handle is a child of the slider's own object, built with a RectTransform because
            // handleRect is cast to one.
            slider.handleRect = (RectTransform)Child("Handle", parent, typeof(RectTransform)).transform;
            slider.handleRect.gameObject.AddComponent<Image>();
            // The new value is dropped, so onChange gets no argument; Player.Slider setting value
            // reaches onChange through this listener.
            slider.onValueChanged.AddListener(value => onChange());
            return slider;
        }

        private static GameObject Child(string name, Transform parent, params Type[] components)
        {
            GameObject child = new GameObject(name, components);
            // With worldPositionStays false the child keeps its local position, rotation and
            // scale, so it starts at its parent's origin and takes on the parent's scale, such as
            // a bird's 2.
            child.transform.SetParent(parent, false);
            return child;
        }

        // A bird: a mesh with its number or sign in a text child, two units wide.
        private static GameObject Bird(string name)
        {
            GameObject bird = new GameObject(name);
            // x and y are doubled and z left at 1; the text child inherits this scale.
            bird.transform.localScale = new Vector3(2, 2, 1);
            bird.AddComponent<MeshRenderer>();
            // Every bird, template or live, gets DragAndDrop; Player.Drag presses the mouse on the
            // bird object itself.
            bird.AddComponent<DragAndDrop>();
            Child("Text", bird.transform).AddComponent<TextMesh>();
            return bird;
        }

        private static GameObject Label(string name, Vector3 position)
        {
            GameObject label = new GameObject(name);
            label.transform.position = position;
            // The label object carries only its position; its text sits in a "Text" child coloured
            // Normal.
            Child("Text", label.transform).AddComponent<TextMesh>().color = Normal;
            return label;
        }

        private static GameObject Ads<T>(string name) where T : MonoBehaviour
        {
            GameObject ads = new GameObject(name);
            ads.AddComponent<T>();
            return ads;
        }

        private static GameObject Prefab(GameObject obj)
        {
            // A field given a prefab holds whatever Engine.MakePrefab returns for the built
            // object.
            return Engine.MakePrefab(obj);
        }
    }
}
