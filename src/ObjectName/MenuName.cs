/*
 * Menu identifiers as static strings, one per menu or message box. They are static fields rather
 * than const, so any code can reassign them at runtime. The message box entries cover the hint,
 * internet check, interstitial and try-later prompts.
 */
using UnityEngine;

namespace ObjectName
{
    public class MenuName
    {
        public static string mainMenu = "MainMenu";
        public static string toolBarMenu = "ToolBarMenu";
        public static string settingsMenu = "SettingsMenu";
        public static string pauseMenu = "PauseMenu";
        public static string levelsMenu = "LevelsMenu";
        public static string survivalMenu = "SurvivalMenu";
        public static string settingsMenuPopup = "SettingsMenuPopup";
        public static string levelsComplexity = "LevelsComplexity";
        public static string reportMenu = "ReportMenu";
        public static string getHintMessageBoxMenu = "GetHintMessageBoxMenu";
        public static string checkInternetMessageBoxMenu = "CheckInternetMessageBoxMenu";
        public static string getInterstitialMessageBoxMenu = "GetInterstitialHintMessageBoxMenu";
        public static string tryLaterMessageBoxMenu = "TryLaterMessageBoxMenu";
    }
}
