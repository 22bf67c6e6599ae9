/*
 * Lazily created singleton that controls which menu is visible. Initialize finds each menu
 * GameObject by name, hides them all, and opens the main menu on the first call or the toolbar
 * menu on later calls. SwitchToMenu sends OnLeaving to the current menu, hides every menu,
 * activates the requested one and sends it OnInitialize, remembering one previous menu type for
 * MenuTypes.previousMenu. BackByMenuTree maps the current menu type through a fixed table to the
 * menu that Escape opens. Menus are plain GameObjects reached by SendMessage, so each is expected
 * to answer OnLeaving and OnInitialize.
 */
using System;
using UnityEngine;


namespace Menu
{
    public class MenuNavigator
    {
        public enum MenuTypes
        {
            previousMenu,
            mainMenu,
            toolBarMenu,
            settingsMenu,
            pauseMenu,
            levelsMenu,
            survivalMenu,
            settingsMenuPopup,
            levelsComplexity,
            reportMenu,
            getHintMessageBoxMenu,
            checkInternetMessageBoxMenu,
            getInterstitialHintMessageBoxMenu,
            tryLaterMessageBoxMenu

        }

        /// <summary>
        /// Being static, the instance and everything it holds outlive scene loads, which is what
        /// lets _isInitialized tell a first Initialize from a later one.
        /// </summary>
        private static MenuNavigator _navigator;

        private GameObject _mainMenu;
        private GameObject _toolBarMenu;
        private GameObject _settingsMenu;
        private GameObject _pauseMenu;
        private GameObject _levelsMenu;
        private GameObject _survivalMenu;
        private GameObject _settingsMenuPopup;
        private GameObject _levelsComplexity;
        private GameObject _reportMenu;
        private GameObject _getHintMessageBoxMenu;
        private GameObject _checkInternetMessageBoxMenu;
        private GameObject _getInterstitialHintMessageBoxMenu;
        private GameObject _tryLaterMessageBoxMenu;

        private Matrix4x4 _originalMatrix = new Matrix4x4();
        /// <summary>
        /// This field is static and public, so it is the same value that CurrentMenuType exposes,
        /// and code outside the class can read or write it without the instance.
        /// </summary>
        static public MenuTypes currentMenuType = MenuTypes.mainMenu;
        private bool _isInitialized = false;

        private GameObject _currentMenu = null;
        /// <summary>
        /// Indexed by (int)currentMenuType, so entry k is where Escape leads from the k-th
        /// MenuTypes value, and the table must keep one entry per enum member in the same order.
        /// For example, toolBarMenu leads to pauseMenu and levelsMenu leads to levelsComplexity,
        /// while mainMenu and reportMenu map to themselves, so Escape does nothing there.
        /// </summary>
        private MenuTypes[] _backMenuTree = new MenuTypes[]{MenuTypes.previousMenu,
                                                            MenuTypes.mainMenu,
                                                            MenuTypes.pauseMenu,
                                                            MenuTypes.mainMenu,
                                                            MenuTypes.toolBarMenu,
                                                            MenuTypes.levelsComplexity,
                                                            MenuTypes.mainMenu,
                                                            MenuTypes.toolBarMenu,
                                                            MenuTypes.mainMenu,
                                                            MenuTypes.reportMenu,
                                                            MenuTypes.toolBarMenu,
                                                            MenuTypes.toolBarMenu,
                                                            MenuTypes.toolBarMenu,
                                                            MenuTypes.toolBarMenu};

        public Matrix4x4 OriginalMatrix
        {
            set { this._originalMatrix = value; }
            get { return this._originalMatrix; }
        }

        /// <summary>
        /// Only one step is kept. Switching to previousMenu does not update it, so two previousMenu
        /// switches in a row both land on the same menu.
        /// </summary>
        private MenuTypes _previousMenuType = MenuTypes.mainMenu;

        public MenuTypes CurrentMenuType
        {
            get { return currentMenuType; }
            set { currentMenuType = value; }
        }

        public static MenuNavigator GetInstance()
        {
            if (_navigator == null)
            {
                _navigator = new MenuNavigator();
            }

            return _navigator;
        }

        public void Initialize()
        {
            // GameObject.Find returns only active objects, so each menu must be active in the
            // scene when this runs. Any menu not found stays null and is skipped by HideMenus and
            // SwitchToMenu.
            _mainMenu = GameObject.Find(ObjectName.MenuName.mainMenu);
            _toolBarMenu = GameObject.Find(ObjectName.MenuName.toolBarMenu);
            _settingsMenu = GameObject.Find(ObjectName.MenuName.settingsMenu);
            _pauseMenu = GameObject.Find(ObjectName.MenuName.pauseMenu);
            _levelsComplexity = GameObject.Find(ObjectName.MenuName.levelsComplexity);
            _settingsMenuPopup = GameObject.Find(ObjectName.MenuName.settingsMenuPopup);
            _survivalMenu = GameObject.Find(ObjectName.MenuName.survivalMenu);
            _levelsMenu = GameObject.Find(ObjectName.MenuName.levelsMenu);
            _reportMenu = GameObject.Find(ObjectName.MenuName.reportMenu);
            _getHintMessageBoxMenu = GameObject.Find(ObjectName.MenuName.getHintMessageBoxMenu);
            _checkInternetMessageBoxMenu = GameObject.Find(ObjectName.MenuName.checkInternetMessageBoxMenu);
            _getInterstitialHintMessageBoxMenu = GameObject.Find(ObjectName.MenuName.getInterstitialMessageBoxMenu);
            _tryLaterMessageBoxMenu = GameObject.Find(ObjectName.MenuName.tryLaterMessageBoxMenu);


            HideMenus();
            // After the first call the flag stays set, so a later Initialize, such as one from a
            // newly loaded scene, opens the toolbar menu instead of the main menu.
            if (_isInitialized == true)
            {
                SwitchToMenu(MenuTypes.toolBarMenu);
            }
            else
            {
                SwitchToMenu(MenuTypes.mainMenu);
                _isInitialized = true;
            }
        }

        public void UpdateToolbar()
        {
            if (_toolBarMenu != null && _toolBarMenu.activeSelf == true)
            {
                _toolBarMenu.SendMessage("UpdateNumberOfHints");
            }
        }

        public void SwitchToMenu(MenuTypes menuType)
        {
            GameObject nextMenu = null;
            // A Unity object that has been destroyed, as after a scene load, tests false here, so
            // OnLeaving is not sent to a menu from an unloaded scene.
            if (_currentMenu)
            {
                // This runs before HideMenus, while the current menu is still active. LevelsMenu
                // depends on that to find and destroy its buttons by name.
                _currentMenu.SendMessage("OnLeaving");
            }

            HideMenus();

            // A normal switch records the menu being left. A previousMenu request is replaced by
            // that recorded type and does not overwrite it.
            if (menuType != MenuTypes.previousMenu)
            {
                _previousMenuType = currentMenuType;
            }
            else
            {
                menuType = _previousMenuType;
            }

            switch (menuType)
            {
                case MenuTypes.mainMenu:
                    nextMenu = _mainMenu;
                    break;

                case MenuTypes.toolBarMenu:
                    nextMenu = _toolBarMenu;
                    break;
                case MenuTypes.settingsMenu:
                    nextMenu = _settingsMenu;
                    break;
                case MenuTypes.pauseMenu:
                    nextMenu = _pauseMenu;
                    break;
                case MenuTypes.levelsMenu:
                    nextMenu = _levelsMenu;
                    break;
                case MenuTypes.survivalMenu:
                    nextMenu = _survivalMenu;
                    break;
                case MenuTypes.settingsMenuPopup:
                    nextMenu = _settingsMenuPopup;
                    break;
                case MenuTypes.levelsComplexity:
                    nextMenu = _levelsComplexity;
                    break;
                case MenuTypes.reportMenu:
                    nextMenu = _reportMenu;
                    break;
                case MenuTypes.getHintMessageBoxMenu:
                    nextMenu = _getHintMessageBoxMenu;
                    break;
                case MenuTypes.getInterstitialHintMessageBoxMenu:
                    nextMenu = _getInterstitialHintMessageBoxMenu;
                    break;
                case MenuTypes.checkInternetMessageBoxMenu:
                    nextMenu = _checkInternetMessageBoxMenu;
                    break;
                case MenuTypes.tryLaterMessageBoxMenu:
                    nextMenu = _tryLaterMessageBoxMenu;
                    break;
                default:
                    break;
            }

            // If no object matches, every menu stays hidden and _currentMenu keeps the old object,
            // but currentMenuType still changes to the requested type.
            if (nextMenu)
            {
                // Activation comes before OnInitialize because handlers such as
                // LevelsMenu.OnInitialize call GameObject.Find on the menu's children, which fails
                // on inactive objects.
                nextMenu.SetActive(true);
                nextMenu.SendMessage("OnInitialize");
                _currentMenu = nextMenu;
            }
            currentMenuType = menuType;
        }

        private void HideMenus()
        {
            if (_mainMenu)
            {
                _mainMenu.SetActive(false);
            }
            if (_toolBarMenu)
            {
                _toolBarMenu.SetActive(false);
            }
            if (_settingsMenu)
            {
                _settingsMenu.SetActive(false);
            }
            if (_pauseMenu)
            {
                _pauseMenu.SetActive(false);
            }
            if (_levelsComplexity)
            {
                _levelsComplexity.SetActive(false);
            }
            if (_settingsMenuPopup)
            {
                _settingsMenuPopup.SetActive(false);
            }
            if (_survivalMenu)
            {
                _survivalMenu.SetActive(false);
            }
            if (_levelsMenu)
            {
                _levelsMenu.SetActive(false);
            }
            if (_reportMenu)
            {
                _reportMenu.SetActive(false);
            }
            if (_getHintMessageBoxMenu)
            {
                _getHintMessageBoxMenu.SetActive(false);
            }
            if (_checkInternetMessageBoxMenu)
            {
                _checkInternetMessageBoxMenu.SetActive(false);
            }
            if (_getInterstitialHintMessageBoxMenu)
            {
                _getInterstitialHintMessageBoxMenu.SetActive(false);
            }
            if (_tryLaterMessageBoxMenu)
            {
                _tryLaterMessageBoxMenu.SetActive(false);
            }
        }

        public void BackByMenuTree()
        {
            try
            {
                // A current type beyond the table's end throws here, and the exception is only
                // logged, leaving the menu unchanged.
                MenuTypes nextMenu = _backMenuTree[(int)currentMenuType];
                // Types that map to themselves are skipped, so Escape does not reload the same
                // menu.
                if (nextMenu != currentMenuType)
                {
                    SwitchToMenu(nextMenu);
                }

            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
    }
}
