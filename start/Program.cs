// The start: stands in for the engine's player and the scene files that are not written. It builds a scene
// in code, runs its frames and reads commands from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var runner = new Runner();
            Scenes.Load(args.Length > 0 ? args[0] : "game", runner);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                runner.Execute(line);
            }
            return 0;
        }
    }

    /// <summary>Runs frames and the typed commands against the scene that is loaded.</summary>
    public class Runner
    {
        public const float FrameStep = 1f / 60f;
        /// <summary>Lines a sample scene adds to 'show': the state it drives.</summary>
        public Func<IEnumerable<string>> ShowState;

        public void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.QuitRequested; i++)
            {
                Engine.RunFrame();
            }
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            Console.WriteLine("> " + line.Trim());
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    Click(rest);
                    break;
                case "tap":
                    Input.SetMouseButton(0, true);
                    Frames(1);
                    Input.SetMouseButton(0, false);
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(rest, out key))
                    {
                        Console.WriteLine("no key " + rest);
                        return;
                    }
                    Input.SetKey(key, true);
                    Frames(1);
                    Input.SetKey(key, false);
                    Frames(1);
                    break;
                case "type":
                    string[] typed = rest.Split(' ', 2);
                    InputField field = Active<InputField>(typed[0]).FirstOrDefault();
                    if (field == null)
                    {
                        Console.WriteLine("no input field " + typed[0]);
                        return;
                    }
                    field.text = typed.Length > 1 ? typed[1] : "";
                    break;
                case "slide":
                    string[] slid = rest.Split(' ');
                    Slider slider = Active<Slider>(slid[0]).FirstOrDefault();
                    if (slider == null)
                    {
                        Console.WriteLine("no slider " + slid[0]);
                        return;
                    }
                    slider.value = float.Parse(slid[1], CultureInfo.InvariantCulture);
                    break;
                case "wait":
                    Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameStep));
                    break;
                case "show":
                    foreach (string shown in Show())
                    {
                        Console.WriteLine(shown);
                    }
                    break;
                case "quit":
                    Engine.QuitRequested = true;
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0] + " (click, tap, key, type, slide, wait, show, quit)");
                    break;
            }
        }

        void Click(string rest)
        {
            string[] parts = rest.Split(' ');
            int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            List<Button> buttons = Active<Button>(parts[0]).ToList();
            if (index >= buttons.Count)
            {
                Console.WriteLine("no button " + rest);
            }
            else if (!buttons[index].Press())
            {
                Console.WriteLine(Path(buttons[index].transform) + " is not interactable");
            }
        }

        public static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }

        static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (Transform child in t)
            {
                foreach (Transform below in Walk(child))
                {
                    yield return below;
                }
            }
        }

        /// <summary>Active components of a type whose object path ends with the given one ("(Clone)" aside), in hierarchy order.</summary>
        public static IEnumerable<T> Active<T>(string path) where T : Behaviour
        {
            path = path.Replace("(Clone)", "");
            foreach (GameObject root in Engine.Roots)
            {
                foreach (Transform t in Walk(root.transform))
                {
                    string p = Path(t).Replace("(Clone)", "");
                    T c = t.GetComponent<T>();
                    if (c != null && c.isActiveAndEnabled && (p == path || p.EndsWith("/" + path)))
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>Each active Text, Image, InputField and Slider under a Canvas, then the state a sample scene drives.</summary>
        public IEnumerable<string> Show()
        {
            foreach (GameObject root in Engine.Roots.Where(r => r.activeInHierarchy && r.GetComponent<Canvas>() != null))
            {
                foreach (Transform t in Walk(root.transform).Where(t => t.gameObject.activeInHierarchy))
                {
                    Text text = t.GetComponent<Text>();
                    Image image = t.GetComponent<Image>();
                    Slider slider = t.GetComponent<Slider>();
                    InputField field = t.GetComponent<InputField>();
                    if (text != null && text.enabled)
                    {
                        yield return Path(t) + ": " + text.text;
                    }
                    if (image != null && image.enabled)
                    {
                        yield return Path(t) + ": [" + (image.sprite == null ? "" : image.sprite.name) + "]";
                    }
                    if (field != null && field.enabled)
                    {
                        yield return Path(t) + ": '" + field.text + "'";
                    }
                    if (slider != null && slider.enabled)
                    {
                        yield return Path(t) + ": " + slider.value.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            if (ShowState != null)
            {
                foreach (string line in ShowState())
                {
                    yield return line;
                }
            }
        }
    }
}
