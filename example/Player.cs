// Plays the engine's part: launches the scene, runs frames of 1/60 s and feeds it the player's
// input, one command at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Player
    {
        private const int DragFrames = 20;

        // Starts the game as the engine does: the scene "TrainBrain" loads and its first frame runs.
        public static void Launch()
        {
            Engine.RegisterScene(Scene.Name, Scene.Build);
            Engine.LoadScene(Scene.Name);
            Engine.Step();
        }

        // Runs one command; false for an unknown one.
        public static bool Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length == 0 ? string.Empty : words[0])
            {
                case "click": Click(words[1]); return true;
                case "slider": Slider(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); return true;
                case "hover": Hover(words[1], "OnButtonPointerEnter"); return true;
                case "unhover": Hover(words[1], "OnButtonPointerExit"); return true;
                case "drag": Drag(words[1], words[2]); return true;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Step(); return true;
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
                case "online": Engine.Reachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; return true;
                case "show": Console.Write(Show()); return true;
                default: return false;
            }
        }

        // An active object by its path of names: the first found in the scene, then its children.
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = GameObject.Find(names[0]);
            Transform child = found == null || names.Length == 1 ? found?.transform : found.transform.Find(string.Join("/", names.Skip(1)));
            return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
        }

        private static GameObject Get(string path)
        {
            return Find(path) ?? throw new ArgumentException("nothing active at " + path);
        }

        // The click's frame, and the next one, where a scene that the click loads starts.
        public static void Click(string path)
        {
            Get(path).GetComponent<Button>().onClick.Invoke();
            Engine.Step();
            Engine.Step();
        }

        public static void Slider(string path, float value)
        {
            Get(path).GetComponent<Slider>().value = value;
            Engine.Step();
        }

        // The pointer enters or leaves a button's text; the menu that holds the button hears it.
        public static void Hover(string path, string message)
        {
            Get(path.Split('/')[0]).SendMessage(message, Get(path).GetComponentInChildren<Text>());
        }

        // The mouse goes down on FROM, moves over frames to TO, and goes up; TO may be a hidden
        // place, such as an entertainment level's empty slot.
        public static void Drag(string from, string to)
        {
            Camera camera = Camera.main;
            GameObject item = Get(from);
            Vector3 start = camera.WorldToScreenPoint(item.transform.position);
            GameObject target = Find(to) ?? Engine.SceneObjects.FirstOrDefault(o => o.name == to) ?? Get(to);
            Vector3 end = camera.WorldToScreenPoint(target.transform.position);
            Engine.SetMousePosition(start);
            Engine.PressMouse(item);
            Engine.Step();
            for (int frame = 1; frame <= DragFrames; frame++)
            {
                Engine.SetMousePosition(Vector3.Lerp(start, end, (float)frame / DragFrames));
                Engine.Step();
            }
            Engine.ReleaseMouse();
            Engine.Step();
        }

        public static void Wait(float seconds)
        {
            for (float waited = 0; waited < seconds && !Engine.QuitRequested; waited += Engine.FrameTime)
            {
                Engine.Step();
            }
        }

        // The screen as text: each active object that shows a text or a picture, then the music
        // and sounds played since the last show.
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject obj in Engine.SceneObjects.Where(o => o.activeInHierarchy))
            {
                string text = obj.GetComponent<TextMesh>()?.text ?? obj.GetComponent<Text>()?.text;
                Color? color = obj.GetComponent<TextMesh>()?.color ?? obj.GetComponent<Graphic>()?.color;
                UnityEngine.Object picture = (UnityEngine.Object)obj.GetComponent<Image>()?.overrideSprite ?? obj.GetComponent<Image>()?.sprite
                    ?? (UnityEngine.Object)obj.GetComponent<SpriteRenderer>()?.sprite ?? obj.GetComponent<Renderer>()?.material;
                if (!string.IsNullOrEmpty(text) || picture != null)
                {
                    screen.Append(Path(obj.transform));
                    screen.Append(string.IsNullOrEmpty(text) ? string.Empty : " \"" + text + "\" " + color);
                    screen.Append(picture == null ? string.Empty : " [" + picture.name + "]");
                    screen.AppendLine(" at " + obj.transform.position);
                }
            }
            foreach (string played in Engine.Played)
            {
                screen.AppendLine(played);
            }
            Engine.Played.Clear();
            return screen.ToString();
        }

        private static string Path(Transform transform)
        {
            return transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
        }
    }
}
