// The start: plays the engine's part and no more. It lays out the scene, passes the typed
// commands on to the live scripts, runs frames and prints the open screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Screen roots in the order they are made: Home at 0, Game at 1, then one per SceneName in
    /// enum order. Show lists the active ones in this order.
    /// </summary>
    public static readonly List<GameObject> Screens = new List<GameObject>();
    /// <summary>
    /// Every object made through Child, including Managers and every part. wait sends Update to the
    /// active ones, and Show searches them for Text.
    /// </summary>
    private static readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Components that commands can reach. Run and Script both take the first of a type, so a
    /// second script of the same type is never chosen.
    /// </summary>
    private static readonly List<Component> scripts = new List<Component>();
    /// <summary>
    /// Wire fills only the array fields named here, each with this many parts; any other array
    /// field is left unset.
    /// </summary>
    private static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        { "Tran_Theme", 5 }, { "Array_ThemeImg", 4 }, { "Array_UnlockTip", 4 }, { "Marks", 5 }
    };

    /// <summary>
    /// Prints the first view, then runs each typed line and prints its answer until input ends.
    /// </summary>
    public static void Main()
    {
        Layout();
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    // Home and Game shown, every SceneName a screen of its own, hidden; the managers start last.
    public static void Layout()
    {
        Screens.Clear();
        objects.Clear();
        scripts.Clear();
        GameObject home = AddScreen("Home", typeof(HomeScene));
        GameObject gold = Child("Gold", home);
        gold.AddComponent<Text>();
        scripts.Add(gold.AddComponent<ShowData>());
        AddScreen("Game", typeof(GameScene));
        // Each SceneName gets the class named after it plus Scene if the game has one, else a
        // plain SceneCtrl; Daily gives DailyScene. Select keeps enum order, so entry (int)name is
        // that name's screen, which SceneManager's indexing relies on.
        SceneCtrl[] scenes = Enum.GetNames(typeof(SceneManager.SceneName))
            .Select(n => AddScreen(n, typeof(SceneCtrl).Assembly.GetType(n + "Scene") ?? typeof(SceneCtrl)).GetComponent<SceneCtrl>()).ToArray();
        GameObject managers = Child("Managers", null);
        managers.SetActive(false);
        foreach (Type t in new[] { typeof(SceneManager), typeof(ChapterScene), typeof(TimerManager), typeof(GameManager) })
        {
            scripts.Add(managers.AddComponent(t));
        }
        managers.GetComponent<SceneManager>().Scenes = scenes;
        // Home wakes before Game, whose Awake builds the saved level.
        home.SetActive(true);
        Screens[1].SetActive(true);
        managers.SetActive(true);
    }

    /// <summary>
    /// First throws when no script of that type was added.
    /// </summary>
    public static T Script<T>() where T : Component
    {
        return scripts.OfType<T>().First();
    }

    public static string Run(string line)
    {
        // A command is either wait N, or a script's type name followed by a method name and its
        // arguments; because the line is split on spaces, no argument can hold a space.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Show();
        try
        {
            if (words[0] == "wait")
            {
                // Runs N frames, each sending Update to every object whose own flag is on, even
                // one under a hidden screen. With deltaTime 1, wait 3 advances timers by three
                // seconds.
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    foreach (GameObject go in objects.Where(o => o.activeSelf).ToList()) go.SendMessage("Update");
                }
                return Show();
            }
            Component script = scripts.FirstOrDefault(s => s.GetType().Name == words[0]);
            // The method is matched by name and argument count alone. SceneManager OpenScene
            // Success is three words, so it needs a public instance OpenScene with one parameter.
            MethodInfo method = script == null || words.Length < 2 ? null : script.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == words[1] && !m.IsStatic && m.GetParameters().Length == words.Length - 2);
            if (method == null) return "unknown command: " + line + "\n";
            // Enum arguments are parsed by name, such as Success. The others go through ChangeType
            // with the invariant culture, so true becomes a bool and 3 an int.
            object[] args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
                ? Enum.Parse(p.ParameterType, words[i + 2])
                : Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(script, args);
        }
        catch (Exception e)
        {
            // Invoke wraps whatever the method throws, so the innermost exception gives the
            // message. A bad enum name fails before the call and lands here too.
            return "error: " + e.GetBaseException().Message + "\n";
        }
        return Show();
    }

    // Each open screen, with the text of each active Text on it.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject screen in Screens.Where(s => s.activeSelf))
        {
            IEnumerable<string> texts = objects.Where(o => ShownRoot(o) == screen && o.GetComponent<Text>() != null)
                .Select(o => o.GetComponent<Text>().text).Where(t => t != string.Empty);
            sb.AppendLine("[" + screen.name + "] " + string.Join(" | ", texts));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Climbs from the object while each step is active and gives the root only if the whole chain
    /// is shown, so Text under a hidden part is not printed.
    /// </summary>
    private static GameObject ShownRoot(GameObject o)
    {
        while (o.activeSelf && o.transform.parent != null) o = o.transform.parent.gameObject;
        return o.activeSelf ? o : null;
    }

    /// <summary>
    /// The screen is hidden before its script is added, so the script wakes only at its first open.
    /// The CanvasGroup goes on first so Wire can hand it to CG.
    /// </summary>
    private static GameObject AddScreen(string name, Type type)
    {
        GameObject screen = Child(name, null);
        screen.SetActive(false);
        screen.AddComponent<CanvasGroup>();
        scripts.Add(screen.AddComponent(type));
        Wire(scripts.Last(), screen);
        Screens.Add(screen);
        return screen;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        objects.Add(go);
        return go;
    }

    // Every public field a scene would fill: its CanvasGroup, sprites, and a child object for each part.
    private static void Wire(Component script, GameObject owner)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            int length;
            if (f.Name == "CG")
            {
                f.SetValue(script, owner.GetComponent<CanvasGroup>());
            }
            else if (f.FieldType.IsArray && arrayLengths.TryGetValue(f.Name, out length))
            {
                Array parts = Array.CreateInstance(f.FieldType.GetElementType(), length);
                // Parts are named after the field plus the index, so Marks gets Marks0 to Marks4.
                for (int i = 0; i < length; i++) parts.SetValue(Part(f.FieldType.GetElementType(), f.Name + i, owner, i), i);
                f.SetValue(script, parts);
            }
            else if (!f.FieldType.IsArray && Part(f.FieldType, f.Name, owner, 0) is object part)
            {
                f.SetValue(script, part);
            }
        }
    }

    private static object Part(Type type, string name, GameObject owner, int index)
    {
        // A sprite is named after the field. Any type that is neither GameObject nor Component
        // gives null, so the field keeps its value.
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
        // videoTip sits under its own VideoTipBar object rather than straight under the owner.
        GameObject go = Child(name, name == "videoTip" ? Child("VideoTipBar", owner) : owner);
        // x is the array index, so Marks2 sits at x 2; single parts sit at 0.
        go.transform.position = new Vector3(index, 0f);
        if (name == "rateUS" || name == "GoldTipObj") go.AddComponent<CanvasGroup>();
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        // The part's own object is active, so its new component wakes here, before the Wire below
        // fills the component's fields.
        Component part = go.AddComponent(type);
        // Scripts become reachable by commands and are wired in turn; plain components such as
        // Text are not.
        if (part is MonoBehaviour)
        {
            scripts.Add(part);
            Wire(part, go);
        }
        return part;
    }
}
