// The start: registers the scenes, loads a level (9, the main menu, when none is given), runs its first frame
// and reads commands from standard input, one a line, until its end or Application.Quit. After each command
// it prints the new Host.Events lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Turns text commands into calls on the Host frame loop: each line is split into words and
// dispatched on its first word. The count of Host.Events is taken before the command and that many
// entries are skipped after it, so only the lines the command added are echoed. Setting the
// invariant culture first makes float.Parse read "1.5" with a dot on every machine, and makes show
// print dots too.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Host.Load(args.Length > 0 ? int.Parse(args[0]) : 9);
Host.Frame();
string line;
// The Quit check comes before ReadLine, so once a command has logged Quit no further line is read.
while (!Host.Events.Contains("Quit") && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int seen = Host.Events.Count;
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "frames":
                // With no count one frame runs; a zero or negative count runs none.
                for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0; n--)
                    Host.Frame();
                break;
            case "key":
                // The key is matched by enum member name, with case; an unknown name throws
                // ArgumentException, which the catch below reports.
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                Host.Frame();
                break;
            case "click":
                Host.Click(float.Parse(words[1]), float.Parse(words[2]));
                Host.Frame();
                Host.Frame();
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                break;
            case "damage":
                Find(words[1]).GetComponent<Health>().Damage(float.Parse(words[2]));
                break;
            case "show":
                foreach (var drawn in Host.Drawn)
                    Console.WriteLine(drawn);
                Console.WriteLine($"level {Application.loadedLevel} {Application.loadedLevelName}, time {Time.time:0.##}, " +
                    $"health {GameController.playerHealth:0.#}, score {GameController.Score}");
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + ": frames [N], key NAME, click X Y, move NAME X Y Z, damage NAME AMOUNT, show");
                break;
        }
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException)
    {
        // Only parse errors, missing words and unknown keys or object names land here: words[1]
        // past the end throws IndexOutOfRangeException, and Find throws ArgumentException; any
        // other exception still ends the program.
        Console.WriteLine("bad command: " + e.Message);
    }
    foreach (var e in Host.Events.Skip(seen))
        Console.WriteLine(e);
}

static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
