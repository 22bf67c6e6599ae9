/*
 * Plays the whole game through the statically imported TestGame helpers, which launch it, click,
 * drag, wait and read scene objects, then asserts on the menus shown, texts, resource names, the
 * saved profile and the lists the stub engine fills. Each test calls Launch first, sometimes with
 * a callback that saves a profile at the path it is given, and then acts only through Player,
 * Engine and the controllers reached through Game. Sounds are checked through Engine.Played, where
 * the stub AudioSource adds "music: " for looping clips and "sound: " otherwise. Picture and
 * material checks compare resource paths, because the stub's Resources.Load names each placeholder
 * after the path it was loaded from.
 */
using System.Linq;
using Example;
using Exercise;
using GameControl;
using Level;
using Menu;
using UnityEngine;
using Xunit;
using static TrainBrain.Tests.TestGame;

namespace TrainBrain.Tests
{
    // One test for each job of the game, played through the example's scene and input.
    public class GameTests
    {
        [Fact]
        public void StartShowsTheMainMenuWithDefaultProfileAndMenuMusic()
        {
            Launch();
            Assert.Equal(MenuNavigator.MenuTypes.mainMenu, CurrentMenu);
            Assert.NotNull(Player.Find("MainMenu/play"));
            Assert.Null(Player.Find("ToolBarMenu"));
            // A fresh profile starts on easy, level 1, with 3 hints; later tests build their
            // expected counts on these, such as 4 hints after a five-star level or 2 after one
            // hint is used.
            Assert.Equal((int)LevelComplexity.easy, Game.profileManager.GetCurrentLevelComplexity());
            Assert.Equal(1, Game.levelManager.GetCurrentLevel());
            Assert.Equal(3, Game.prompterManager.GetNumberOfHints());
            Assert.True(Played("music: Audio/Musics/MenuMusic"));
        }

        [Fact]
        public void StartReadsTheSavedProfile()
        {
            // The profile is saved with level number 4, normal complexity and 7 hints; the toolbar
            // then reads Level-5 and 7, so the level shown is one above the saved number, as
            // Button1 saving 2 and showing Level-3 confirms below.
            Launch(path => new Profile.Profile { currentComplexity = (int)LevelComplexity.normal, currentLevelNumber = 4, numberOfHintsAvailable = 7 }.Save(path));
            Player.Click("MainMenu/play");
            Assert.Equal("Level-5", Text("ToolBarMenu/cloud/cloudText"));
            Assert.Equal("7", Text("ToolBarMenu/hint"));
        }

        [Fact]
        public void PlayShowsTheLevelFortyBirdsAndAnExerciseWithUnknowns()
        {
            Launch();
            Player.Click("MainMenu/play");
            Assert.Equal("Level-1", Text("ToolBarMenu/cloud/cloudText"));
            Assert.Equal("3", Text("ToolBarMenu/hint"));
            Assert.Equal("Menu/Levels/LevelsStarsGray", Picture("ToolBarMenu/cloud/stars"));
            Assert.Null(Player.Find("ToolBarMenu/finish"));
            // A level starts with 40 birds; the right-answer test expects 39 after one is used,
            // and the survival test expects 40 again.
            Assert.Equal(40, Birds().Count);
            Assert.All(Birds(), b => Assert.StartsWith("Materials/", b.GetComponent<MeshRenderer>().material.name));
            WaitForExercise();
            // An unknown shows as an active ExerciseObject whose material was loaded from
            // Materials/Spear/UnknownOperation.
            Assert.Contains(Engine.SceneObjects, o => o.activeInHierarchy && o.name.StartsWith("ExerciseObject")
                && o.GetComponent<MeshRenderer>().material.name == "Materials/Spear/UnknownOperation");
            Assert.True(Played("music: Audio/Musics/Background"));
        }

        [Fact]
        public void RightAnswerTurnsGreenIsLoggedAndTheUsedBirdLeaves()
        {
            Launch();
            Player.Click("MainMenu/play");
            WaitForExercise();
            AnswerRight();
            Assert.Equal("=", Text("EqualSign"));
            // The stub's Color == compares each component exactly, so the text must be given
            // Color.green itself, not a close value.
            Assert.Equal(Color.green, Player.Find("Answer").GetComponentInChildren<TextMesh>().color);
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
            Assert.True(Game.reportController.recordList.Single().result);
            Assert.Equal(39, Birds().Count);
            WaitForExercise();
            Assert.Single(CurrentExercise.PrompterPairs);
        }

        [Fact]
        public void WrongAnswerShowsNotEqualInRed()
        {
            Launch();
            Player.Click("MainMenu/play");
            WaitForExercise();
            // Drags a bird other than the right one onto the first pair's destination;
            // DestinationIndex picks the ExerciseObject by the number appended to its name.
            Player.Drag(WrongBird(), "ExerciseObject" + CurrentExercise.PrompterPairs[0].DestinationIndex);
            Player.Wait(1.5f);
            Assert.Equal("≠", Text("EqualSign"));
            Assert.Equal(Color.red, Player.Find("Answer").GetComponentInChildren<TextMesh>().color);
            Assert.Equal(1, Game.reportController.GetCountOfWrongAnswers());
            Assert.True(Played("sound: Audio/Sounds/NegativeEmotion"));
        }

        [Fact]
        public void InSurvivalTheUsedBirdsGrowBack()
        {
            Launch();
            Player.Click("MainMenu/survival");
            Player.Click("SurvivalMenu/buttonPlay");
            WaitForExercise();
            AnswerRight();
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
            // Level play leaves 39 birds after one right answer, but survival keeps the count at
            // 40.
            Assert.Equal(40, Birds().Count);
        }

        [Fact]
        public void EntertainmentBuildsTheWholeExpressionAndChecksItAsBirdsDrop()
        {
            Launch();
            Play("entertiment", "Button0");
            // In entertainment every operand and operation node starts unknown, so the whole
            // expression is built by dropping birds.
            Assert.All(CurrentExercise.ExerciseNodes.Where(n => n.Type == ObjectName.Constant.ExerciseNodeType.operand || n.Type == ObjectName.Constant.ExerciseNodeType.operation),
                n => Assert.False(n.Isknown));
            PrompterPair[] pairs = CurrentExercise.PrompterPairs.ToArray();
            for (int i = 0; i < pairs.Length; i++)
            {
                // Checked before each drop and expected to be 0 each time, so no exercise is
                // counted until the last pair is dropped; after the loop exactly one right answer
                // is counted.
                Assert.Equal(0, Game.reportController.GetCountOfTotalExercises());
                // Each pair names the TableObject to drag and the ExerciseObject slot to drop it
                // on by their indices.
                Player.Drag("TableObject" + pairs[i].SourceIndex, "ExerciseObject" + pairs[i].DestinationIndex);
                Player.Wait(1.5f);
            }
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
            Assert.Equal(Color.green, Player.Find("EqualSign").GetComponentInChildren<TextMesh>().color);
            WaitForExercise();
            Assert.Equal(CurrentExercise.ExerciseNodes.Count - 2, Engine.SceneObjects.Count(o => o.name.StartsWith("ExerciseObject")));
        }

        [Fact]
        public void SurvivalFinishOpensTheReport()
        {
            Launch();
            Player.Click("MainMenu/survival");
            Player.Click("SurvivalMenu/buttonPlay");
            WaitForExercise();
            Assert.NotNull(Player.Find("ToolBarMenu/finish"));
            // Survival shows a finish button in place of the level cloud.
            Assert.Null(Player.Find("ToolBarMenu/cloud"));
            AnswerRight();
            Player.Click("ToolBarMenu/finish");
            Assert.Equal(MenuNavigator.MenuTypes.reportMenu, CurrentMenu);
            Assert.Equal("1", Text("ReportMenu/countOfRightAnswers"));
            Assert.Equal("0", Text("ReportMenu/countOfWrongAnswers"));
            Assert.Equal("1", Text("ReportMenu/totalExpressions"));
            // One right answer out of one exercise gives the five-star picture, and a survival
            // report offers TRY AGAIN on the nextLevel button rather than NEXT LEVEL.
            Assert.Equal("Menu/Levels/LevelsStars5", Picture("ReportMenu/stars"));
            // The first log row's answer text starts with the equals sign of a right answer.
            Assert.StartsWith("= ", Text("ReportMenu/LogPanel/Log0/Answer1"));
            Assert.Equal("TRY AGAIN", Text("ReportMenu/nextLevel"));
        }

        [Fact]
        public void RunningTheTableOutEndsTheLevelAndSavesItsStars()
        {
            Launch();
            Play("entertiment", "Button0");
            PlayToReport();
            Assert.Equal(MenuNavigator.MenuTypes.reportMenu, CurrentMenu);
            Assert.Equal("Menu/Levels/LevelsStars5", Picture("ReportMenu/stars"));
            // The five stars are saved at index 0 of the entertainment stars, matching Button0,
            // and the hint count rises from the default 3 to 4.
            Assert.Equal(5, SavedProfile().numberOfStarsInEntertainmentLevels[0]);
            Assert.Equal(4, SavedProfile().numberOfHintsAvailable);
            Assert.Equal("NEXT LEVEL", Text("ReportMenu/nextLevel"));
        }

        [Fact]
        public void ReportNextLevelOpensTheLevelsWithAnAdAndSettingsComesBack()
        {
            Launch();
            Play("entertiment", "Button0");
            PlayToReport();
            Player.Click("ReportMenu/settings");
            Assert.Equal(MenuNavigator.MenuTypes.settingsMenu, CurrentMenu);
            Player.Click("SettingsMenu/goBack");
            Assert.Equal(MenuNavigator.MenuTypes.reportMenu, CurrentMenu);
            Player.Click("ReportMenu/nextLevel");
            Assert.Equal(MenuNavigator.MenuTypes.levelsMenu, CurrentMenu);
            // Advertisement.Show logs only "[ads] rewarded ad" lines, so this interstitial line
            // comes from other ad code the game calls.
            Assert.Contains("[ads] interstitial shown", Log);
            Assert.Equal("Menu/Levels/LevelsStars5", Picture("Button0/ImageStars"));
        }

        [Fact]
        public void ReportTryAgainRestartsAndOkGoesToTheMainMenuWithAnAd()
        {
            Launch();
            Player.Click("MainMenu/survival");
            Player.Click("SurvivalMenu/buttonPlay");
            Player.Click("ToolBarMenu/finish");
            // Finishing before any answer gives the gray stars; the nextLevel button then restarts
            // survival with a full table of 40 birds.
            Assert.Equal("Menu/Levels/LevelsStarsGray", Picture("ReportMenu/stars"));
            Player.Click("ReportMenu/nextLevel");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            Assert.Equal(40, Birds().Count);
            Player.Click("ToolBarMenu/finish");
            Player.Click("ReportMenu/ok");
            Assert.Equal(MenuNavigator.MenuTypes.mainMenu, CurrentMenu);
            Assert.Contains("[ads] interstitial shown", Log);
        }

        [Fact]
        public void ChoosingALevelShowsItsButtonsAndSavesAndStartsIt()
        {
            Launch();
            Player.Click("MainMenu/levels");
            Player.Click("LevelsComplexity/easy");
            Assert.Equal("1", Text("Button0"));
            Assert.Equal("2", Text("Button27"));
            // Compared exactly under the stub's Color ==, with the components written as byte
            // values over 255.
            Assert.Equal(new Color(30f / 255, 63f / 255, 76f / 255), Player.Find("Button0/Text").GetComponent<UnityEngine.UI.Text>().color);
            Assert.Equal("Menu/Levels/LevelsBirdsPlusMinus", Picture("Button0/ImageBirds"));
            Assert.Equal("Menu/Levels/LevelsBirdsMulDiv", Picture("Button9/ImageBirds"));
            Assert.Equal("Menu/Levels/LevelsStarsGray", Picture("Button0/ImageStars"));
            Player.Click("Button1");
            Assert.Equal("Level-3", Text("ToolBarMenu/cloud/cloudText"));
            Assert.Equal(2, SavedProfile().currentLevelNumber);
            Assert.Equal((int)LevelComplexity.easy, SavedProfile().currentComplexity);
        }

        [Fact]
        public void SurvivalChoicesAreShownSavedAndPlayed()
        {
            Launch();
            Player.Click("MainMenu/survival");
            Assert.Equal("Menu/Survival/1-9-selected", Picture("SurvivalMenu/button_1_9"));
            Assert.Equal("Menu/Survival/10-90", Picture("SurvivalMenu/button_10_90"));
            Player.Click("SurvivalMenu/button_10_90");
            Player.Click("SurvivalMenu/buttonMultiplication");
            Player.Click("SurvivalMenu/buttonThreeUnknowns");
            Assert.Equal("Menu/Survival/10-90-selected", Picture("SurvivalMenu/button_10_90"));
            Assert.Equal("Menu/Survival/OneSymbol-selected", Picture("SurvivalMenu/buttonMultiplication"));
            Assert.Equal("Menu/Survival/1-99-selected", Picture("SurvivalMenu/buttonThreeUnknowns"));
            Player.Click("SurvivalMenu/buttonPlay");
            // The 10-90 range is saved as 3, multiplication as 7 and three unknowns as 3, and the
            // next exercise then carries 3 prompter pairs.
            Assert.Equal(3, SavedProfile().selectedOperandRangeInSurvival);
            Assert.Equal(7, SavedProfile().selectedOperationRangeInSurvival);
            Assert.Equal(3, SavedProfile().numberOfUnknownsInSurvival);
            WaitForExercise();
            Assert.Equal(3, CurrentExercise.PrompterPairs.Count);
            AnswerRight();
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
        }

        [Fact]
        public void PauseStopsTimeAndResumesRestartsOrLeaves()
        {
            Launch();
            Player.Click("MainMenu/play");
            Player.Click("ToolBarMenu/pause");
            Assert.Equal(GameController.GameStates.paused, Game.State);
            // The stub's Time.time grows only by each frame's length times timeScale, so the same
            // value after two seconds of waiting shows that the game's scaled clock stopped while
            // paused.
            float time = Time.time;
            Player.Wait(2);
            Assert.Equal(time, Time.time);
            Player.Click("PauseMenu/resumeLevel");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            Player.Wait(1);
            Assert.True(Time.time > time);
            Player.Click("ToolBarMenu/pause");
            Player.Click("PauseMenu/restartLevel");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            Assert.Equal(GameController.GameStates.started, Game.State);
            Player.Click("ToolBarMenu/pause");
            Player.Click("PauseMenu/mainMenu");
            Assert.Equal(MenuNavigator.MenuTypes.mainMenu, CurrentMenu);
        }

        [Fact]
        public void SettingsTurnMusicAndSoundOffAndOn()
        {
            Launch();
            Player.Click("MainMenu/settings");
            Assert.Equal("Menu/SettingsPopup/SettingsMenuOnMusic", Picture("SettingsMenu/music/Handle"));
            Player.Slider("SettingsMenu/music", 1);
            Assert.Equal("Menu/SettingsPopup/SettingsMenuOffMusic", Picture("SettingsMenu/music/Handle"));
            Assert.False(Game.audioController.GetMusicOnOff());
            // Cleared so that the music check below sees only what started after the music slider
            // went back to 0.
            Engine.Played.Clear();
            Player.Slider("SettingsMenu/music", 0);
            Assert.True(Played("music: Audio/Musics/MenuMusic"));
            Player.Slider("SettingsMenu/sounds", 1);
            Assert.Equal("Menu/SettingsPopup/SettingsMenuOffSound", Picture("SettingsMenu/sounds/Handle"));
            Player.Click("SettingsMenu/goBack");
            Assert.Equal(MenuNavigator.MenuTypes.mainMenu, CurrentMenu);
            Player.Click("MainMenu/play");
            Player.Click("ToolBarMenu/settings");
            Assert.Equal(MenuNavigator.MenuTypes.settingsMenuPopup, CurrentMenu);
            Player.Click("SettingsMenuPopup/goBack");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            WaitForExercise();
            AnswerRight();
            // With sounds off, no entry with the sound prefix may appear from the clear onward,
            // the answer included.
            Assert.DoesNotContain(Engine.Played, p => p.StartsWith("sound: "));
        }

        [Fact]
        public void HintTakesTheDroppedBirdsBackAndAnswersRight()
        {
            Launch();
            Play("hard", "Button0");
            Player.Drag(WrongBird(), "ExerciseObject" + CurrentExercise.PrompterPairs[0].DestinationIndex);
            Player.Wait(1.5f);
            Player.Click("ToolBarMenu/hint");
            // Using a hint takes one of the 3 default hints, shown and saved as 2; after 20 s the
            // exercise counts as right with no wrong answer, even though a wrong bird was dropped
            // first.
            Assert.Equal("2", Text("ToolBarMenu/hint"));
            Assert.Equal(2, SavedProfile().numberOfHintsAvailable);
            Player.Wait(20);
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
            Assert.Equal(0, Game.reportController.GetCountOfWrongAnswers());
        }

        [Fact]
        public void HintWithNoneLeftOffersARewardedAdThatGivesTheHint()
        {
            // A profile saved with its field defaults; the hint button then opens a message box
            // instead of giving a hint.
            Launch(path => new Profile.Profile().Save(path));
            Player.Click("MainMenu/play");
            WaitForExercise();
            Player.Click("ToolBarMenu/hint");
            Assert.Equal(MenuNavigator.MenuTypes.getHintMessageBoxMenu, CurrentMenu);
            Player.Click("GetHintMessageBoxMenu/yesRewarded");
            // The stub ad finishes at once when it is initialized and online, so the rewarded hint
            // is granted and answers the exercise within the 15 s below.
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            Player.Wait(15);
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
        }

        [Fact]
        public void HintWithNoneLeftOfflineOffersTheLoadedFullScreenAd()
        {
            Launch(path => new Profile.Profile().Save(path));
            Player.Click("MainMenu/play");
            WaitForExercise();
            // Switches reachability during play; the 0.1 s wait runs frames before the hint is
            // asked for.
            Player.Command("online off");
            Player.Wait(0.1f);
            Player.Click("ToolBarMenu/hint");
            Assert.Equal(MenuNavigator.MenuTypes.getInterstitialHintMessageBoxMenu, CurrentMenu);
            Player.Click("GetInterstitialHintMessageBoxMenu/yesInterstitial");
            Assert.Contains("[ads] interstitial shown", Log);
            Player.Wait(15);
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
        }

        [Fact]
        public void HintWithNoneLeftAndNoAdAsksForTheNetworkOrToTryLater()
        {
            // The stub's Advertisement becomes initialized only through an Initialize call made
            // while online, so after online on an ad is still not ready unless Initialize runs
            // again; the test expects the try-later box there.
            Launch(path => new Profile.Profile().Save(path), online: false);
            Player.Click("MainMenu/play");
            WaitForExercise();
            Player.Click("ToolBarMenu/hint");
            Assert.Equal(MenuNavigator.MenuTypes.checkInternetMessageBoxMenu, CurrentMenu);
            Player.Click("CheckInternetMessageBoxMenu/ok");
            Player.Command("online on");
            Player.Wait(0.1f);
            Player.Click("ToolBarMenu/hint");
            Assert.Equal(MenuNavigator.MenuTypes.tryLaterMessageBoxMenu, CurrentMenu);
            Player.Click("TryLaterMessageBoxMenu/ok");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
            // Neither box gives a hint, so no exercise has been counted.
            Assert.Equal(0, Game.reportController.GetCountOfTotalExercises());
        }

        [Fact]
        public void EscapeGoesBackByTheMenuTree()
        {
            Launch();
            Player.Click("MainMenu/levels");
            Player.Command("key Escape");
            Assert.Equal(MenuNavigator.MenuTypes.mainMenu, CurrentMenu);
            Player.Click("MainMenu/play");
            Player.Command("key Escape");
            // In the toolbar the first Escape opens the pause menu and the second resumes play.
            Assert.Equal(MenuNavigator.MenuTypes.pauseMenu, CurrentMenu);
            Player.Command("key Escape");
            Assert.Equal(MenuNavigator.MenuTypes.toolBarMenu, CurrentMenu);
        }

        [Fact]
        public void IdleHandBlinksUntilTheNextActivity()
        {
            Launch();
            Player.Click("MainMenu/play");
            WaitForExercise();
            // After 16 s idle, 120 single frames are stepped, and the Hand must be present in some
            // frames and absent in others, which is the blink; an answer then removes it.
            Player.Wait(16);
            bool shown = false, hidden = false;
            for (int frame = 0; frame < 120; frame++)
            {
                Engine.Step();
                shown |= Player.Find("Hand") != null;
                hidden |= Player.Find("Hand") == null;
            }
            Assert.True(shown && hidden);
            AnswerRight();
            Assert.Null(Player.Find("Hand"));
        }

        [Fact]
        public void BackgroundFollowsTheLevelNumber()
        {
            Launch();
            Assert.Equal("Images/BackgroundPlane", Player.Find("BackgroundPlane").GetComponent<SpriteRenderer>().sprite.name);
            Player.Click("MainMenu/levels");
            Player.Click("LevelsComplexity/easy");
            Player.Click("Button1");
            Player.Wait(0.1f);
            // Sprite names are load paths in the stub, so the background's path shows which image
            // is in use; Button1 saves level number 2 and the _2 variant follows.
            Assert.Equal("Images/BackgroundPlane_2", Player.Find("BackgroundPlane").GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void SoundsPlayForDragDropReadyAndRight()
        {
            Launch();
            Play("easy", "Button27");
            Assert.True(Played("sound: Audio/Sounds/ExerciseIsReady"));
            AnswerRight();
            Assert.True(Played("sound: Audio/Sounds/Drag"));
            Assert.True(Played("sound: Audio/Sounds/DropOnTheEgg"));
            Assert.True(Played("sound: Audio/Sounds/PositiveEmotion"));
        }

        [Fact]
        public void BannerIsShownWithTheToolbarAndHiddenWhenItLeaves()
        {
            Launch();
            Player.Click("MainMenu/play");
            // Log.Last reads only the latest line, so the banner message must be the last thing
            // logged after each click.
            Assert.Equal("[ads] banner shown", Log.Last());
            Player.Click("ToolBarMenu/pause");
            Assert.Equal("[ads] banner hidden", Log.Last());
        }

        [Fact]
        public void HoverColoursAButtonsText()
        {
            Launch();
            Player.Command("hover MainMenu/play");
            // Hovering sets the text to (1, 0.8, 0) and leaving restores white; 0.8f must match
            // exactly under the stub's Color ==.
            Assert.Equal(new Color(1, 0.8f, 0), Player.Find("MainMenu/play/Text").GetComponent<UnityEngine.UI.Text>().color);
            Player.Command("unhover MainMenu/play");
            Assert.Equal(new Color(1, 1, 1), Player.Find("MainMenu/play/Text").GetComponent<UnityEngine.UI.Text>().color);
        }

        [Fact]
        public void ExitQuits()
        {
            Launch();
            Player.Click("MainMenu/exit");
            // Exit only raises the stub's QuitRequested flag, which is what the test reads.
            Assert.True(Engine.QuitRequested);
        }
    }
}
