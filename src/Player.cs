// plays Unity's part for Assets/Scripts, building the levels in code in place of scene files
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Replaced by each Build, so after a level change they point at that level's objects; the main
    /// loop reads masses and fields for every status line.
    /// </summary>
    public static GameManager manager;
    public static Freezable[] masses;
    public static InputField[] fields;
    public static GameObject hint;

    public static void Main()
    {
        // Level1 puts its goals at x = 3 and leads to Level2, whose goals are at x = -3 and which
        // leads back to Level1.
        SceneManager.scenes["Level1"] = delegate { Build(3, "Level2"); };
        SceneManager.scenes["Level2"] = delegate { Build(-3, "Level1"); };
        hint = new GameObject();
        hint.AddComponent<Permanent>();
        hint.AddComponent<TextBlinker>();
        SceneManager.LoadScene("Level1");
        // One frame runs before any input, so every script gets its Start call before the first
        // command.
        Engine.Frame();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            // At most three parts, so a delay text keeps its spaces; any line not starting with
            // mouse, such as up, counts as releasing the button.
            string[] words = line.Split(' ', 3);
            Input.mouseButton = words[0] == "mouse";
            if (Input.mouseButton)
            {
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            }
            if (words[0] == "key")
            {
                // Parsed case-insensitively, so key space gives Space; Engine.Frame clears it
                // after one frame.
                Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
            }
            if (words[0] == "delay")
            {
                // A missing text becomes empty; a FormatException from rereading the fields is
                // printed as a line of its own and play goes on.
                fields[int.Parse(words[1])].text = words.Length > 2 ? words[2] : "";
                try
                {
                    manager.UpdateLaunchDelays();
                }
                catch (FormatException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            // Every command advances one frame; wait n advances n frames instead.
            for (int i = words[0] == "wait" ? int.Parse(words[1]) : 1; i > 0; i--)
            {
                Engine.Frame();
            }
            // The status line holds the scene name, a star while the hint shows, then each mass's
            // position and aim to one decimal and its field text while that field is active.
            string screen = SceneManager.current + (hint.activeSelf ? " *" : "");
            for (int i = 0; i < 2; i++)
            {
                Vector3 at = masses[i].transform.position;
                Vector2 aim = masses[i].LaunchVector;
                screen += $" | {at.x:0.0} {at.y:0.0} aim {aim.x:0.0} {aim.y:0.0}" + (fields[i].gameObject.activeSelf ? " " + fields[i].text : "");
            }
            Console.WriteLine(screen);
        }
    }

    /// <summary>
    /// AddComponent sends Awake at once, before Set fills in the private fields; Start only runs on
    /// the next frame, after they are set.
    /// </summary>
    static void Build(float goalX, string nextScene)
    {
        manager = new GameObject().AddComponent<GameManager>();
        GameObject[] bodies = new GameObject[2];
        GameObject[] goals = new GameObject[2];
        masses = new Freezable[2];
        fields = new InputField[2];
        for (int i = 0; i < 2; i++)
        {
            bodies[i] = new GameObject();
            bodies[i].transform.position = new Vector3(0, 3 * i, 0);
            Rigidbody2D body = bodies[i].AddComponent<Rigidbody2D>();
            body.constraints = RigidbodyConstraints2D.FreezeAll;
            body.mass = 0.02f;
            body.drag = 1;
            bodies[i].AddComponent<Collider2D>();
            bodies[i].AddComponent<LineRenderer>();
            fields[i] = new GameObject().AddComponent<InputField>();
            masses[i] = bodies[i].AddComponent<Freezable>();
            Set(masses[i], "time", 1f);
            Set(masses[i], "textBox", fields[i].gameObject);
            goals[i] = new GameObject();
            goals[i].transform.position = new Vector3(goalX, 3 * i, 0);
            goals[i].AddComponent<Collider2D>().isTrigger = true;
            goals[i].AddComponent<VictoryChecker>();
        }
        Set(manager, "physicsObjects", bodies);
        Set(manager, "victoryObjects", goals);
        Set(manager, "nextScene", nextScene);
    }

    static void Set(object script, string name, object value)
    {
        script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
