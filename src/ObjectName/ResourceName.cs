/*
 * Resource paths, relative to a Resources folder and written with forward slashes, for materials, menu
 * images, audio and backgrounds, plus counts of the bird and background sets. Parallel arrays
 * share one index, so a random bird index picks the same color in the plain and spear sets.
 */
using UnityEngine;
namespace ObjectName
{
    public class ResourceName
    {
        public ResourceName()
        {
        }

        /// <summary>
        /// Equals the length of birdMaterials and birdSpearMaterials; TableView draws a random
        /// index below it.
        /// </summary>
        public const int numberOfBirds = 5;
        /// <summary>
        /// Equals the length of backgroundMaterials and backgroundPlanes.
        /// </summary>
        public const int numberOfBackground = 6;

        /// <summary>
        /// Spear materials for operator pieces, in the same color order as birdMaterials: blue,
        /// gray, green, red, yellow. Adding a color means adding it to both arrays and raising
        /// numberOfBirds.
        /// </summary>
        public static string[] birdSpearMaterials = {
            "Materials/Spear/birdBlueSpear",
            "Materials/Spear/birdGraySpear",
            "Materials/Spear/birdGreenSpear",
            "Materials/Spear/birdRedSpear",
            "Materials/Spear/birdYellowSpear"
        };

        /// <summary>
        /// Plain materials for operand pieces; TableView loads an entry with Resources.Load and
        /// assigns it to the piece's MeshRenderer.
        /// </summary>
        public static string[] birdMaterials = {
            "Materials/birdBlue",
            "Materials/birdGray",
            "Materials/birdGreen",
            "Materials/birdRed",
            "Materials/birdYellow"
        };

        public static string unknownOperation = "Materials/Spear/UnknownOperation";
        public static string unknownOperand = "Materials/Egg/UnknownOperand";
        public static string brokenEgg = "Materials/Egg/BrokenEgg";

        /// <summary>
        /// On and off images come in pairs, one pair for music and one for sound.
        /// </summary>
        public static string settingMusicOn = "Menu/SettingsPopup/SettingsMenuOnMusic";
        public static string settingMusicOff = "Menu/SettingsPopup/SettingsMenuOffMusic";
        public static string settingSoundOn = "Menu/SettingsPopup/SettingsMenuOnSound";
        public static string settingSoundOff = "Menu/SettingsPopup/SettingsMenuOffSound";

        /// <summary>
        /// Menu backgrounds, one for each graded LevelComplexity value other than survival.
        /// </summary>
        public static string easyBackground = "Menu/Levels/EasyBackground";
        public static string normalBackground = "Menu/Levels/NormalBackground";
        public static string entertainmentBackground = "Menu/Levels/EntertainmentBackground";
        public static string hardBackground = "Menu/Levels/HardBackground";


        public static string levelButtonBirdsPlusMinus = "Menu/Levels/LevelsBirdsPlusMinus";
        public static string levelButtonBirdsMulDiv = "Menu/Levels/LevelsBirdsMulDiv";
        public static string levelButtonBirdsPlusMinusMulDiv = "Menu/Levels/LevelsBirdsMulDivPlusMinus";
        public static string levelButtonCloudGray = "Menu/Levels/LevelsCloudGray";
        public static string levelButtonCloudWhite = "Menu/Levels/LevelsCloudWhite";
        /// <summary>
        /// Star images run from 1 to 5, with a separate gray variant.
        /// </summary>
        public static string levelButtonStars1 = "Menu/Levels/LevelsStars1";
        public static string levelButtonStars2 = "Menu/Levels/LevelsStars2";
        public static string levelButtonStars3 = "Menu/Levels/LevelsStars3";
        public static string levelButtonStars4 = "Menu/Levels/LevelsStars4";
        public static string levelButtonStars5 = "Menu/Levels/LevelsStars5";
        public static string levelButtonStarsGray = "Menu/Levels/LevelsStarsGray";

        /// <summary>
        /// Each survival option comes as a selected and a normal image path.
        /// </summary>
        public static string operandRangeSelected1_9 = "Menu/Survival/1-9-selected";
        public static string operandRangeNormal1_9 = "Menu/Survival/1-9";
        public static string operandRangeSelected10_90 = "Menu/Survival/10-90-selected";
        public static string operandRangeNormal10_90 = "Menu/Survival/10-90";
        public static string operandRangeSelected1_99 = "Menu/Survival/1-99-selected";
        public static string operandRangeNormal1_99 = "Menu/Survival/1-99";
        public static string oneSymbolSelected = "Menu/Survival/OneSymbol-selected";
        public static string oneSymbolNormal = "Menu/Survival/OneSymbol";

        /// <summary>
        /// Two music tracks: index 0 is Background and index 1 is MenuMusic.
        /// </summary>
        public static string[] backgroungMusics =
        {
            "Audio/Musics/Background",
            "Audio/Musics/MenuMusic"
        };

        /// <summary>
        /// Single-entry arrays, matching Constant.numberOfaudioClips of 1.
        /// </summary>
        public static string[] positiveSounds =
        {
            "Audio/Sounds/PositiveEmotion",
        };

        public static string[] negativeSounds =
        {
            "Audio/Sounds/NegativeEmotion",
        };

        public static string dragSound = "Audio/Sounds/Drag";
        public static string dropOnTheEggSound = "Audio/Sounds/DropOnTheEgg";
        public static string dropOnTheLeafSound = "Audio/Sounds/DropOnTheLeaf";
        public static string exerciseIsReadySound = "Audio/Sounds/ExerciseIsReady";

        /// <summary>
        /// Each background comes as a material and an image path at the same index, six of each,
        /// matching numberOfBackground.
        /// </summary>
        public static string[] backgroundMaterials =
        {
            "Materials/BackgroundPlane" ,
            "Materials/BackgroundPlane_1",
            "Materials/BackgroundPlane_2",
            "Materials/BackgroundPlane_3",
            "Materials/BackgroundPlane_4",
            "Materials/BackgroundPlane_5"
        };

        public static string[] backgroundPlanes =
        {
            "Images/BackgroundPlane" ,
            "Images/BackgroundPlane_1",
            "Images/BackgroundPlane_2",
            "Images/BackgroundPlane_3",
            "Images/BackgroundPlane_4",
            "Images/BackgroundPlane_5"
        };
    }
}
