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
        public static readonly List<string> Log = new List<string>();

        public static string DataPath { get; private set; }

        public static void Launch(Action<string> writeProfile = null)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "TrainBrainTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            writeProfile?.Invoke(Path.Combine(DataPath, "Profile.xml"));
            SetStatic(typeof(GameController), "_controller", null);
            SetStatic(typeof(MenuNavigator), "_navigator", null);
            SetStatic(typeof(MenuNavigator), "currentMenuType", MenuNavigator.MenuTypes.mainMenu);
            SetStatic(typeof(Globals), "_objectFactory", null);
            SetStatic(typeof(ExerciseController), "_model", new ExerciseModel());
            SetStatic(typeof(TableController), "_model", new TableModel());
            Engine.Reset();
            Log.Clear();
            Engine.Log = Log.Add;
            Player.Launch();
        }

        private static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }

        public static GameController Game
        {
            get { return GameController.GetInstance(); }
        }

        public static ExerciseModel Exercise
        {
            get { return (ExerciseModel)Game.exerciseController.GetModel(); }
        }

        public static string Text(string path)
        {
            GameObject obj = Player.Find(path);
            return obj.GetComponentInChildren<TextMesh>()?.text ?? obj.GetComponentInChildren<UnityEngine.UI.Text>().text;
        }

        public static MenuNavigator.MenuTypes Menu
        {
            get { return MenuNavigator.GetInstance().CurrentMenuType; }
        }

        // Waits until the exercise has dropped in and birds can be dragged onto it.
        public static void WaitForExercise()
        {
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
            foreach (PrompterPair pair in Exercise.PrompterPairs.ToList())
            {
                Player.Drag("TableObject" + pair.SourceIndex, "ExerciseObject" + pair.DestinationIndex);
                Player.Wait(1.5f);
            }
        }
    }
}
