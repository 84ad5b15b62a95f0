// The start: plays the engine's part for the game's scripts on the stand-ins in stubs/. It builds
// scene 1 (single mode with its main menu) and scene 2 (battle mode), opens one, and turns typed
// commands into the player's taps and the balls' landings. After each command it prints what
// changed on screen, beside what the stand-ins printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    static GameObject edge;
    static Dictionary<object, string> before;

    public static void Main(string[] args)
    {
        Engine.scenes[1] = BuildSingle;
        Engine.scenes[2] = BuildBattle;
        Engine.loaded = index =>
        {
            Console.WriteLine("Scene " + index + " opened");
            before = State();
        };
        Engine.Load(args.Contains("2") ? 2 : 1);
        Step();
        Report();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                e = e.InnerException ?? e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Report();
        }
    }

    static void Command(string[] words)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "tap":
                Tap(words[1], words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                break;
            case "catch":
            case "miss":
                Drop(words[0] == "catch", words.Length > 1 ? int.Parse(words[1]) : 1);
                break;
            case "wait":
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 1; i--)
                {
                    Step();
                }
                break;
            case "back":
                Engine.Press(KeyCode.Escape);
                break;
            case "away":
                Engine.Pause(true);
                Engine.Pause(false);
                break;
            case "yes":
            case "no":
                if (!MobileNativeDialog.Answer(words[0] == "yes" ? MNDialogResult.YES : MNDialogResult.NO))
                {
                    Console.WriteLine("No dialog is open");
                }
                break;
            default:
                Console.WriteLine("Commands: tap NAME [N], catch [2], miss [2], wait S, back, away, yes, no");
                return;
        }
        Step();
    }

    /// <summary>A button press: the public method on the scene's script that has it.</summary>
    static void Tap(string method, object[] args)
    {
        foreach (MonoBehaviour script in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(s => s != null))
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                m.Invoke(script, args);
                return;
            }
        }
        Console.WriteLine("No script here has " + method + " with " + args.Length + " argument(s)");
    }

    /// <summary>
    /// A released ball of the player drops through the open doors: into the player's cup nearest
    /// the doors, after which it comes back to the top with its starting tag, or past the cups into
    /// the controller's trigger, after which it leaves the screen.
    /// </summary>
    static void Drop(bool caught, int player)
    {
        GameController single = Object.FindObjectOfType<GameController>();
        GameControllerOfflineMultiplayer battle = Object.FindObjectOfType<GameControllerOfflineMultiplayer>();
        GameObject doors = single != null ? single.doorOpened : player == 1 ? battle.doorOpenedPlayer1 : battle.doorOpenedPlayer2;
        string tag = single != null ? "Ball" : "BallPlayer" + player;
        GameObject ball = Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && !o.GetComponent<Rigidbody2D>().isKinematic);
        GameObject cup = Engine.objects.Where(o => o.name.StartsWith("Cup") && (o.transform.position.y < 0) == (player == 1))
            .OrderBy(o => Math.Abs(o.transform.position.x)).FirstOrDefault();
        if (!doors.activeSelf || ball == null || (caught && cup == null))
        {
            Console.WriteLine(!doors.activeSelf ? "The doors are closed" : ball == null ? "No ball is in play" : "No cup is there");
        }
        else if (caught)
        {
            Engine.Trigger(cup, ball.GetComponent<Collider2D>());
            ball.tag = tag;
        }
        else
        {
            Engine.Trigger(single != null ? single.gameObject : battle.gameObject, ball.GetComponent<Collider2D>());
            Object.Destroy(ball);
        }
    }

    /// <summary>One frame at 60 frames a second; a cup beyond the screen's edge meets its trigger.</summary>
    static void Step()
    {
        Engine.Frame(1 / 60f);
        foreach (GameObject cup in Engine.objects.Where(o => o.name.StartsWith("Cup") && Math.Abs(o.transform.position.x) > 4.5f).ToList())
        {
            Engine.Trigger(cup, edge.GetComponent<Collider2D>());
        }
    }

    /// <summary>What the screen shows: each object shown or hidden, texts, fills and sound sources.</summary>
    static Dictionary<object, string> State()
    {
        Dictionary<object, string> state = new Dictionary<object, string>();
        foreach (GameObject o in Engine.objects)
        {
            state[o] = (o.activeSelf ? "shown " : "hidden ") + o.name;
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            AudioSource source = o.GetComponent<AudioSource>();
            if (text != null)
            {
                state[text] = o.name + ": " + text.text;
            }
            if (image != null)
            {
                state[image] = o.name + " fill " + Engine.Show(image.fillAmount);
            }
            if (source != null)
            {
                state[source] = o.name + " sound " + (source.enabled ? "on" : "off");
            }
        }
        return state;
    }

    /// <summary>Prints what changed since the last report; a new or removed object once, not its children.</summary>
    static void Report()
    {
        Dictionary<object, string> now = State();
        foreach (KeyValuePair<object, string> p in now)
        {
            GameObject o = p.Key as GameObject;
            string was;
            if (before.TryGetValue(p.Key, out was) ? was != p.Value : o != null && ParentIn(o, before))
            {
                Console.WriteLine(was == null ? "+ " + o.name : p.Value);
            }
        }
        foreach (GameObject o in before.Keys.OfType<GameObject>().Where(o => !now.ContainsKey(o) && ParentIn(o, now)))
        {
            Console.WriteLine("- " + o.name);
        }
        before = now;
    }

    static bool ParentIn(GameObject o, Dictionary<object, string> state)
    {
        return o.transform.parent == null || state.ContainsKey(o.transform.parent.gameObject);
    }

    static void BuildSingle()
    {
        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        controller.cups = Cups<CupScript>((cup, level) => cup.level = level);
        Balls("Ball (", 100, "Ball");
        GameObject extraBalls = new GameObject("extraBalls");
        foreach (GameObject ball in Balls("Ball (", 40, "Ball"))
        {
            ball.transform.parent = extraBalls.transform;
        }
        controller.extraBalls = Engine.Prefab(extraBalls);
        new GameObject("MainMenu").AddComponent<MainMenuScript>().rendTex = new RenderTexture(1024, 1024, 24);
        Shared();
        GameObject.Find("multipleBar").AddComponent<Image>();
        GameObject.Find("rewardedVideoUI").AddComponent<Animation>();
        GameObject.Find("cameraForScreenShoot").AddComponent<Camera>();
        Hide("enableRecordingButton", "disableRecordingButton", "soundOnButtonPause", "pauseUI", "gameOverUI", "rewardedVideoUI",
            "doorOpened", "canvas4share", "cameraForScreenShoot", "everyPlayOn", "everyPlayOff");
    }

    static void BuildBattle()
    {
        GameControllerOfflineMultiplayer controller = new GameObject("GameController").AddComponent<GameControllerOfflineMultiplayer>();
        controller.cups = Cups<CupScriptMultiplayer>((cup, level) =>
        {
            cup.level = level;
            cup.pointMesh = cup.GetComponent<TextMesh>();
        });
        Balls("Ball (", 76, "BallPlayer1");
        Balls("Ball1 (", 76, "BallPlayer2");
        Shared();
        Hide("doorOpenedPlayer1", "doorOpenedPlayer2", "gameOverUI");
    }

    /// <summary>What both scenes hold, and the fill of every script's empty public fields.</summary>
    static void Shared()
    {
        new GameObject("AdManager").AddComponent<AdManagerScript>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>().enabled = false;
        music.AddComponent<Music>();
        new GameObject("Fader").AddComponent<Fader>();
        edge = new GameObject("Edge");
        edge.tag = "Destroy";
        edge.AddComponent<Collider2D>();
        Fill();
        Hide("fadeImage");
    }

    /// <summary>
    /// Fills each script's empty public fields as the engine's inspector would: with the scene's
    /// own script where the field's type is one, else with an object or component named after the
    /// field (after the script and the field where another script took that name).
    /// </summary>
    static void Fill()
    {
        foreach (MonoBehaviour script in Engine.objects.Select(o => o.GetComponent<MonoBehaviour>()).Where(s => s != null).ToList())
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) != null || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                {
                    continue;
                }
                if (typeof(MonoBehaviour).IsAssignableFrom(type))
                {
                    field.SetValue(script, Object.FindObjectOfType(type));
                    continue;
                }
                GameObject o = new GameObject(GameObject.Find(field.Name) == null ? field.Name : script.GetType().Name + " " + field.Name);
                field.SetValue(script, type == typeof(GameObject) ? (object)o : o.AddComponent(type));
            }
        }
    }

    static GameObject[] Cups<T>(Action<T, int> setLevel) where T : MonoBehaviour
    {
        GameObject[] cups = new GameObject[15];
        for (int level = 0; level < cups.Length; level++)
        {
            GameObject cup = new GameObject("Cup " + level);
            cup.AddComponent<Rigidbody2D>();
            cup.AddComponent<Collider2D>();
            cup.AddComponent<AudioSource>();
            cup.AddComponent<TextMesh>();
            setLevel(cup.AddComponent<T>(), level);
            cups[level] = Engine.Prefab(cup);
        }
        return cups;
    }

    /// <summary>Balls name1) to namecount), tagged, kinematic until released and yellow.</summary>
    static List<GameObject> Balls(string name, int count, string tag)
    {
        List<GameObject> balls = new List<GameObject>();
        for (int i = 1; i <= count; i++)
        {
            GameObject ball = new GameObject(name + i + ")");
            ball.tag = tag;
            ball.AddComponent<Rigidbody2D>().isKinematic = true;
            ball.AddComponent<SpriteRenderer>().color = new Color32(255, 255, 0, 255);
            ball.AddComponent<Collider2D>();
            ball.AddComponent<AudioSource>();
            ball.AddComponent<BallScript>();
            balls.Add(ball);
        }
        return balls;
    }

    static void Hide(params string[] names)
    {
        foreach (string name in names)
        {
            GameObject.Find(name).SetActive(false);
        }
    }
}
