// Stand-in for Unity's engine: the player loop, with typed commands in place of keyboard, mouse and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal const float Step = 0.02f;
        // The start's scene builders, by the names the scripts load.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> Destroyed = new List<GameObject>();
        internal static readonly HashSet<string> Keys = new HashSet<string>();
        internal static TextWriter Out = Console.Out;
        internal static string NextScene;
        internal static bool Quit;

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static Vector2 pointer = new Vector2(float.NaN, float.NaN);
        static GameObject hovered;

        // Makes the object a prefab: out of the scene, copied into it by Instantiate.
        public static void Prefab(GameObject gameObject) => Roots.Remove(gameObject);

        // Every object of the scene, in scene order.
        public static List<GameObject> Objects() => Roots.ToList().SelectMany(Tree).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject root) => new[] { root }.Concat(root.transform.children.SelectMany(child => Tree(child.gameObject)));

        // Runs the loaded scene command by command until the input ends or the game quits.
        public static void Run(TextReader input, TextWriter output)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Out = output;
            Quit = false;
            LoadScene();
            string line;
            while (!Quit && (line = input.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2);
                var rest = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "key":
                        Keys.Add(rest);
                        Frame(false);
                        break;
                    case "move":
                    case "click":
                        var xy = rest.Split(' ');
                        pointer = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
                        Frame(words[0] == "click");
                        break;
                    case "wait":
                        // Each frame counts as Step, 0.02 seconds, rather than Unity's measured
                        // frame time. For example, wait 1 runs Math.Round(1 / 0.02) = 50 frames.
                        for (var frames = Math.Round(double.Parse(rest) / Step); frames > 0 && !Quit; frames--)
                        {
                            Frame(false);
                        }
                        break;
                    case "send":
                        Frame(false, rest.Split(' ', 2));
                        break;
                    case "show":
                        Show(rest);
                        break;
                    case "":
                        break;
                    default:
                        output.WriteLine($"unknown command: {line}");
                        break;
                }
            }
        }

        // Calls the public method on every component that has it, as a UI button's On Click does.
        static void Send(string[] call)
        {
            foreach (var component in Components())
            {
                var method = component.GetType().GetMethod(call[0], BindingFlags.Instance | BindingFlags.Public);
                var arguments = method?.GetParameters().Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, call[1]) : Convert.ChangeType(call[1], p.ParameterType));
                method?.Invoke(component, arguments?.ToArray());
            }
        }

        static void Show(string prefix)
        {
            foreach (var o in Objects().Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)))
            {
                var p = o.transform.position;
                var line = $"{o.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})";
                if ((o.GetComponent<SpriteRenderer>()?.color ?? o.GetComponent<Image>()?.color) is Color c)
                {
                    line += $" color ({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})";
                }
                if (o.GetComponent<Text>() is Text text)
                {
                    line += $" text \"{text.text.Replace("\n", "\\n")}\"";
                }
                Out.WriteLine(line);
            }
        }

        static List<Component> Components() => Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        // One frame: Start, then the mouse and a sent call, Update, collisions, the frame's Destroys, then a scene load.
        static void Frame(bool click, string[] call = null)
        {
            var active = Objects().Where(o => o.activeInHierarchy).ToList();
            var components = active.SelectMany(o => o.components).ToList();
            foreach (var component in components.Where(c => !c.started).ToList())
            {
                component.started = true;
                Call(component, "Start");
            }
            // Only the first active collider in scene order counts as under the pointer, whereas
            // Unity sends mouse events to the nearest collider hit.
            var under = active.FirstOrDefault(o => o.GetComponent<BoxCollider2D>() is BoxCollider2D box && Overlap(o.transform.position, box.size, pointer, new Vector2(0, 0)));
            if (under != hovered)
            {
                if (active.Contains(hovered))
                {
                    Message(hovered, "OnMouseExit");
                }
                hovered = under;
                if (under != null)
                {
                    Message(under, "OnMouseEnter");
                }
            }
            if (click && under != null)
            {
                Message(under, "OnMouseDown");
            }
            if (call != null)
            {
                Send(call);
            }
            foreach (var component in components.Where(c => c.gameObject.activeInHierarchy))
            {
                Call(component, "Update");
            }
            Collide();
            foreach (var gameObject in Destroyed)
            {
                if (gameObject.transform.parent == null)
                {
                    Roots.Remove(gameObject);
                }
                else
                {
                    gameObject.transform.parent.children.Remove(gameObject.transform);
                }
            }
            Destroyed.Clear();
            Keys.Clear();
            LoadScene();
        }

        // Each pair of colliders that begins to overlap gets OnCollisionEnter2D, once for that overlap.
        static void Collide()
        {
            // Any two active box colliders collide here. Unity also needs a Rigidbody2D on one of
            // them and sends OnCollisionStay2D and OnCollisionExit2D, which this stub never does.
            var boxes = Objects().Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null)
                .Select(o => (gameObject: o, position: (Vector2)o.transform.position, o.GetComponent<BoxCollider2D>().size)).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (var i = 0; i < boxes.Count; i++)
            {
                for (var j = i + 1; j < boxes.Count; j++)
                {
                    if (Overlap(boxes[i].position, boxes[i].size, boxes[j].position, boxes[j].size))
                    {
                        now.Add((boxes[i].gameObject, boxes[j].gameObject));
                    }
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair) && !touching.Contains((pair.Item2, pair.Item1))))
            {
                Message(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                Message(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
            touching = now;
        }

        // Boxes centred on their positions; touching edges do not count.
        static bool Overlap(Vector2 p, Vector2 s, Vector2 q, Vector2 t)
        {
            return Math.Abs(p.x - q.x) < (s.x + t.x) / 2 && Math.Abs(p.y - q.y) < (s.y + t.y) / 2;
        }

        static void LoadScene()
        {
            if (NextScene == null)
            {
                return;
            }
            var scene = NextScene;
            NextScene = null;
            // Clearing the roots drops the old scene without OnDestroy, whereas Unity calls it on
            // each object it unloads.
            Roots.Clear();
            touching.Clear();
            hovered = null;
            Scenes[scene]();
            Out.WriteLine($"[scene] {scene}");
            Awake(Objects());
        }

        internal static void Awake(IEnumerable<GameObject> objects)
        {
            // Objects that are inactive at load or instantiation never get Awake, whereas Unity
            // sends it when such an object is first activated.
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy).ToList())
            {
                Message(gameObject, "Awake");
            }
        }

        static void Message(GameObject gameObject, string name, params object[] arguments)
        {
            foreach (var component in gameObject.components.ToList())
            {
                Call(component, name, arguments);
            }
        }

        static void Call(Component component, string name, params object[] arguments)
        {
            var key = (component.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(component, arguments);
        }
    }
}
