/*
 * Shared helpers let tests drive the whole game through Engine and Player. Launch resets static
 * state and starts the game; the other helpers read the current game, wait on it and act on its
 * menus and birds. The game keeps its state in static fields and one environment variable, so the
 * assembly attribute turns off parallel test runs, and each test calls Launch before using the
 * other helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using Exercise;
using GameControl;
using Items;
using Menu;
using Table;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrainBrain.Tests
{
    // Starts the game as a new process would: fresh singletons, a fresh engine and an empty profile
    // folder, then the example's launch.
    public static class TestGame
    {
        /// <summary>
        /// Collects the engine's log lines for the current launch; Launch clears it and points
        /// Engine.Log at it.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        public static string DataPath { get; private set; }

        public static void Launch(Action<string> writeProfile = null, bool online = true)
        {
            // Each launch gets its own folder under the temp path, so no profile from an earlier
            // test is found.
            DataPath = Path.Combine(Path.GetTempPath(), "TrainBrainTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            // writeProfile receives the Profile.xml path before the game starts, so a test can
            // place a profile for the game to load; passing null leaves the folder empty.
            writeProfile?.Invoke(Path.Combine(DataPath, "Profile.xml"));
            // Static instances and models are replaced before Player.Launch, so the new game
            // starts from new objects rather than an earlier test's.
            SetStatic(typeof(GameController), "_controller", null);
            SetStatic(typeof(MenuNavigator), "_navigator", null);
            SetStatic(typeof(MenuNavigator), "currentMenuType", MenuNavigator.MenuTypes.mainMenu);
            SetStatic(typeof(Globals), "_instance", null);
            SetStatic(typeof(ExerciseController), "_model", new ExerciseModel());
            SetStatic(typeof(TableController), "_model", new TableModel());
            Engine.Reset();
            Log.Clear();
            // The log hook is set after Engine.Reset. Passing online as false makes the network
            // report as not reachable.
            Engine.Log = Log.Add;
            Engine.Reachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            Player.Launch();
        }

        private static void SetStatic(Type type, string field, object value)
        {
            // Looks up public or non-public static fields. A wrong name makes GetField return
            // null, and the SetValue call then throws.
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }

        public static GameController Game
        {
            // Fetched on every access, so it follows the controller that the latest Launch
            // created.
            get { return GameController.GetInstance(); }
        }

        public static ExerciseModel CurrentExercise
        {
            get { return (ExerciseModel)Game.exerciseController.GetModel(); }
        }

        public static string Text(string path)
        {
            GameObject obj = Player.Find(path);
            // Uses a TextMesh's text when the object has one, otherwise a UI Text's.
            return obj.GetComponentInChildren<TextMesh>()?.text ?? obj.GetComponentInChildren<UnityEngine.UI.Text>().text;
        }

        public static MenuNavigator.MenuTypes CurrentMenu
        {
            get { return MenuNavigator.GetInstance().CurrentMenuType; }
        }

        // Waits until the exercise has dropped in and birds can be dragged onto it.
        public static void WaitForExercise()
        {
            // Steps the engine at most 1800 times, until drag-and-drop is on, the first exercise
            // object exists and the exercise view is not animating. Hitting the cap does not fail
            // the test; that is left to the caller's asserts. Because of the && order,
            // ExerciseView is only looked up once ExerciseObject0 exists.
            for (int i = 0; i < 60 * 30 && !(Globals.GetInstance().DragAndDropEnabled && GameObject.Find("ExerciseObject0") != null && !ExerciseViewBusy()); i++)
            {
                Engine.Step();
            }
            Player.Wait(0.1f);
        }

        private static bool ExerciseViewBusy()
        {
            return GameObject.Find("ExerciseView").GetComponent<ExerciseView>().AnimateAllStarted;
        }

        // Drags the birds that ExerciseModel's prompter pairs name onto their unknowns.
        public static void AnswerRight()
        {
            // Iterates a copy of the pairs, so the loop is unaffected if a drag changes the
            // model's list. The wait after each drag gives the bird time to land.
            foreach (PrompterPair pair in CurrentExercise.PrompterPairs.ToList())
            {
                Player.Drag("TableObject" + pair.SourceIndex, "ExerciseObject" + pair.DestinationIndex);
                Player.Wait(1.5f);
            }
        }

        // The table's birds that a player can drag now.
        public static List<GameObject> Birds()
        {
            return Engine.SceneObjects.Where(o => o.activeInHierarchy && o.name.StartsWith("TableObject") && o.GetComponent<DragAndDrop>() != null).ToList();
        }

        // A bird of the table that is not the right one for the first unknown.
        public static string WrongBird()
        {
            PrompterPair pair = CurrentExercise.PrompterPairs[0];
            GameObject right = GameObject.Find("TableObject" + pair.SourceIndex);
            string rightValue = right.GetComponentInChildren<TextMesh>().text;
            // The wrong bird must match the right one in whether its material name contains Spear,
            // and must show a different value. First throws if no bird qualifies.
            return Birds().First(b => b != right && b.GetComponent<MeshRenderer>().material.name.Contains("Spear") == right.GetComponent<MeshRenderer>().material.name.Contains("Spear")
                && b.GetComponentInChildren<TextMesh>().text != rightValue).name;
        }

        public static void Play(string complexity, string levelButton)
        {
            Player.Click("MainMenu/levels");
            Player.Click("LevelsComplexity/" + complexity);
            Player.Click(levelButton);
            WaitForExercise();
        }

        // Answers right until the report comes.
        public static void PlayToReport()
        {
            // Gives up after 50 exercises if the report menu has not come.
            for (int i = 0; i < 50 && CurrentMenu != MenuNavigator.MenuTypes.reportMenu; i++)
            {
                AnswerRight();
                WaitForExercise();
            }
        }

        public static Profile.Profile SavedProfile()
        {
            // Reads the profile file from disk, so it shows what the game saved rather than what
            // it holds in memory.
            return Profile.Profile.Load(Path.Combine(DataPath, "Profile.xml"));
        }

        public static bool Played(string clip)
        {
            return Engine.Played.Contains(clip);
        }

        public static string Picture(string path)
        {
            // Returns the name of the sprite that overrides the Image's own sprite.
            return Player.Find(path).GetComponent<UnityEngine.UI.Image>().overrideSprite.name;
        }
    }
}
