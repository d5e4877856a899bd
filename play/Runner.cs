using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    /// <summary>Loads the start scene and runs script commands, one a line.</summary>
    public static class Runner
    {
        static Vector3? mouseWorld;

        public static void Start(int seed)
        {
            // Reset comes first so the run starts from no objects and time 0. The one frame after
            // the load gives the scene's behaviours their Start.
            Engine.Reset();
            mouseWorld = null;
            UnityEngine.Random.InitState(seed);
            Scenes.Register();
            SceneManager.LoadNow(Scenes.StartScene);
            Frames(1);
        }

        public static void Run(string script)
        {
            // Trim also drops a trailing carriage return, so scripts with CRLF line ends work.
            foreach (string raw in script.Split('\n'))
            {
                if (Application.quit) return;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Command(line);
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Application.quit; i++)
            {
                // The mouse is held in world units and projected again every frame, so it stays on
                // the same world point when the camera moves.
                if (mouseWorld.HasValue && Camera.main != null) Input.mousePosition = Camera.main.WorldToScreenPoint(mouseWorld.Value);
                Engine.Step();
            }
        }

        public static void Command(string line)
        {
            string[] w = line.Split(' ', 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "frames": Frames(int.Parse(arg)); break;
                // A frame is 0.02 s at timeScale 1, so "seconds 1.5" runs 75 frames.
                case "seconds": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / 0.02f)); break;
                case "down": Input.Set(Key(arg), true); break;
                case "up": Input.Set(Key(arg), false); break;
                case "press": Input.Tap(Key(arg)); break;
                case "mouse":
                    string[] xy = arg.Split(' ');
                    mouseWorld = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                    if (Camera.main != null) Input.mousePosition = Camera.main.WorldToScreenPoint(mouseWorld.Value);
                    // Moving the mouse clears the object it was over.
                    EventSystem.pointerOver = null;
                    break;
                case "hover": Pointer(arg, (IPointerEnterHandler h, PointerEventData e) => h.OnPointerEnter(e)); break;
                case "leave":
                    Pointer(arg, (IPointerExitHandler h, PointerEventData e) => h.OnPointerExit(e));
                    EventSystem.pointerOver = null;
                    break;
                case "click": Click(arg, PointerEventData.InputButton.Left); break;
                case "rclick": Click(arg, PointerEventData.InputButton.Right); break;
                case "type":
                    string[] pt = arg.Split(' ', 2);
                    InputField field = Find(pt[0])?.GetComponent<InputField>();
                    if (field == null) break;
                    field.text = pt.Length > 1 ? pt[1] : "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "dump": Dump.Print(arg); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }

        /// <summary>
        /// Names must match KeyCode members exactly; Enum.Parse throws on any other.
        /// </summary>
        static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name);

        static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) Console.WriteLine("no active object at " + path);
            return go;
        }

        static void Pointer<T>(string path, Action<T, PointerEventData> send, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            GameObject go = Find(path);
            if (go == null) return;
            EventSystem.pointerOver = go;
            var data = new PointerEventData { button = button, position = Input.mousePosition };
            foreach (T h in go.GetComponents<T>()) Engine.Guard(() => send(h, data));
        }

        static void Click(string path, PointerEventData.InputButton button)
        {
            // The mouse button is tapped before the pointer-down handlers run. Only a left click
            // also invokes a Button's onClick.
            Input.Tap(button == PointerEventData.InputButton.Left ? KeyCode.Mouse0 : KeyCode.Mouse1);
            Pointer(path, (IPointerDownHandler h, PointerEventData e) => h.OnPointerDown(e), button);
            if (button == PointerEventData.InputButton.Left) Find(path)?.GetComponent<Button>()?.onClick.Invoke();
        }
    }
}
