// The start: does the Unity player's part. It loads the scene, runs the engine loop and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TouchScript;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads options, sets up the host and scene, then passes each line typed on standard input to
/// Player.Do until "quit" or end of input, printing any non-empty answer. Player turns a command's
/// words into button clicks, gestures on board tiles, simulated touches and mouse drags, control
/// edits, key presses, or a text dump of the screen. After each command that acts, it runs Pause
/// seconds of game time so the game can respond. Board, Tile, Holds and Show all read the tile
/// array of whichever grid the current level type selects.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "MinesweeperUniverse");
        string levelsUrl = null;
        SystemLanguage language = SystemLanguage.English;
        // Options come in name-value pairs, so the index steps by two: "--seed 5 --data x" reads
        // pairs (0,1) and (2,3).
        for (int i = 0; i < args.Length; i += 2)
        {
            // An odd count leaves the last name without a value, so the run exits with code 2, the
            // same as for an unknown option.
            if (i + 1 == args.Length)
            {
                Console.Error.WriteLine("option " + args[i] + " needs a value");
                return 2;
            }
            switch (args[i])
            {
                // A value that isn't a number throws out of Main, because only the command loop
                // below catches errors.
                case "--seed": UnityEngine.Random.InitState(int.Parse(args[i + 1])); break;
                case "--data": data = args[i + 1]; break;
                case "--levels-url": levelsUrl = args[i + 1]; break;
                // The value must name a SystemLanguage member as spelled in the enum, such as
                // "German".
                case "--language": language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]); break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        // Set before Launch, so it is already in place when the scene is built and its first
        // frames run.
        Host.Language = language;
        Launch(data, levelsUrl);

        string line;
        // ReadLine gives null at end of input, which ends the session like "quit"; both paths
        // reach Host.Quit.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            // A failing command prints its message and the loop goes on, so "tap 99 0" prints
            // "error: no tile 99 0" and the session continues.
            try
            {
                string answer = Player.Do(line);
                if (answer.Length > 0)
                    Console.WriteLine(answer);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>The player's start: the phone's data folder, the scene loaded, its first second of frames.</summary>
    public static void Launch(string data, string levelsUrl = null)
    {
        // CreateDirectory does nothing when the folder already exists, so a later run reuses the
        // same data.
        Directory.CreateDirectory(data);
        Host.DataPath = data;
        Scene.Build(levelsUrl);
        // One second of game time lets the scene's start-up frames pass before the first command
        // is read.
        Host.Run(1f);
    }
}

/// <summary>The player's hand and eyes: one typed command at a time.</summary>
public static class Player
{
    // How long the player takes between two commands, in game time.
    private const float Pause = 0.15f;

    public static string Do(string line)
    {
        // Empty entries are dropped, so "tap  3  4" reads as tap, 3, 4, and a blank line gives an
        // empty answer.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return "";
        switch (w[0])
        {
            case "click":
                // The remaining words are joined with single spaces to form the button name, so
                // names containing spaces still work.
                Click(string.Join(" ", w.Skip(1)));
                break;
            case "tap":
                // Indices are x then y; a missing word throws IndexOutOfRangeException, which Main
                // reports.
                HostGestures.Tap(Tile(int.Parse(w[1]), int.Parse(w[2])));
                break;
            case "double":
                HostGestures.DoubleTap(Tile(int.Parse(w[1]), int.Parse(w[2])));
                break;
            case "hold":
                HostGestures.LongPress(Tile(int.Parse(w[1]), int.Parse(w[2])));
                break;
            case "swipe":
                // Any word other than "left" swipes right.
                Swipe(w[1] == "left" ? -400f : 400f);
                break;
            case "pinch":
                // Any word other than "in" pinches out.
                Pinch(w[1] == "in" ? -200f : 200f);
                break;
            case "drag":
                // InvariantCulture makes "1.5" parse the same on any machine locale.
                Drag(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "slide":
                Control<Slider>(w[1]).value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "type":
                InputField field = Control<InputField>(w[1]);
                field.text = string.Join(" ", w.Skip(2));
                // Assigning text does not end the edit, so onEndEdit is invoked by hand, as when
                // the player finishes typing.
                field.onEndEdit.Invoke(field.text);
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                break;
            case "wait":
                // Returning here skips the Pause below, so wait advances exactly the given game
                // time.
                Host.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        Host.Run(Pause);
        return "";
    }

    /// <summary>Clicks the active button of that name, unless something lies over it.</summary>
    public static void Click(string name)
    {
        Button button = Control<Button>(name);
        GameObject cover;
        // The click is refused only while the button's listed cover is active in the hierarchy.
        if (Scene.Covers.TryGetValue(button.gameObject, out cover) && cover.activeInHierarchy)
            throw new ArgumentException(name + " is covered by " + cover.name);
        button.onClick.Invoke();
    }

    /// <summary>The active button, slider or input field of that name.</summary>
    private static T Control<T>(string name) where T : Selectable
    {
        // The first match across all roots wins; a control that is inactive, disabled or not
        // interactable counts as absent.
        T control = Host.Roots.SelectMany(r => r.GetComponentsInChildren<T>())
            .FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy && c.enabled && c.interactable);
        if (control == null)
            throw new ArgumentException("no " + typeof(T).Name + " " + name + " on the screen");
        return control;
    }

    /// <summary>The tile at board index x, y of the board being played.</summary>
    public static GameObject Tile(int x, int y)
    {
        Component[,] board = Board();
        // The bounds checks run first, so Holds never indexes outside the array.
        if (board == null || x < 0 || y < 0 || x >= board.GetLength(0) || y >= board.GetLength(1) || !Holds(board, x, y))
            throw new ArgumentException("no tile " + x + " " + y);
        return board[x, y].gameObject;
    }

    // A romb board's cut-off cells hold the pooled tile that a later cell took again.
    private static bool Holds(Component[,] board, int x, int y)
    {
        // For example, if cell (0,0) holds a tile whose Index is (2,0), that cell counts as empty.
        return !(board[x, y] is ElementRomb romb && (romb.Index.x != x || romb.Index.y != y));
    }

    /// <summary>The parent of the tiles in play, which pinching scales.</summary>
    private static Transform Scaled()
    {
        // This reads cell (0,0), so it needs that cell filled; Pinch checks that before calling.
        return Board()[0, 0].transform.parent.parent;
    }

    /// <summary>The board being played, its tiles by index.</summary>
    public static Component[,] Board()
    {
        // Any level type other than hex, romb or oct uses the classic grid.
        switch (global::Main.Instance.LevelType)
        {
            case "hex": return HexaGrid.Grid.Elements;
            case "romb": return RombGrid.Grid.Elements;
            case "oct": return OctaGrid.Grid.Elements;
            default: return ClassicGrid.Grid.Elements;
        }
    }

    private static void Swipe(float dx)
    {
        Vector2 start = new Vector2(540f, 960f);
        Host.SetTouches(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began });
        Host.Frame();
        // The touch ends dx along x in a single step, and deltaPosition carries the whole move.
        Host.SetTouches(new Touch { fingerId = 0, position = start + new Vector2(dx, 0f), deltaPosition = new Vector2(dx, 0f), phase = TouchPhase.Ended });
        Host.Frame();
        // Called with no touches, it clears them, so later frames see no finger.
        Host.SetTouches();
    }

    private static void Pinch(float spread)
    {
        // Each finger moves by half the spread in opposite directions: a spread of 200 takes the
        // fingers from 400 apart to 600 apart.
        Vector2 a = new Vector2(340f, 960f), b = new Vector2(740f, 960f), d = new Vector2(spread / 2f, 0f);
        Host.SetTouches(new Touch { fingerId = 0, position = a, phase = TouchPhase.Began },
            new Touch { fingerId = 1, position = b, phase = TouchPhase.Began });
        Host.Frame();
        Host.SetTouches(new Touch { fingerId = 0, position = a - d, deltaPosition = -d, phase = TouchPhase.Moved },
            new Touch { fingerId = 1, position = b + d, deltaPosition = d, phase = TouchPhase.Moved });
        Host.Frame();
        Host.SetTouches(new Touch { fingerId = 0, position = a - d, phase = TouchPhase.Ended },
            new Touch { fingerId = 1, position = b + d, phase = TouchPhase.Ended });
        Host.Frame();
        Host.SetTouches();
        // The scale gesture gets the ratio of the final to the first finger distance: 600/400 =
        // 1.5 pinching out, and 200/400 = 0.5 pinching in.
        if (Board()[0, 0] != null)
            HostGestures.Scale(Scaled().gameObject, Vector2.Distance(a - d, b + d) / Vector2.Distance(a, b));
    }

    private static void Drag(float dx, float dy)
    {
        Vector3 start = new Vector3(540f, 960f, 0f);
        Host.SetMouse(start, true);
        Host.Frame();
        // Ten equal steps with one frame each: drag 100 0 moves the mouse 10 pixels per frame,
        // then the last frame releases the button at the end point.
        for (int i = 1; i <= 10; i++)
        {
            Host.SetMouse(start + new Vector3(dx * i / 10f, dy * i / 10f, 0f), true);
            Host.Frame();
        }
        Host.SetMouse(start + new Vector3(dx, dy, 0f), false);
        Host.Frame();
    }

    /// <summary>What the player sees: screens and popups, texts, level buttons, the board.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.Append("screens:");
        foreach (GameObject screen in Scene.Screens.Where(g => g.activeInHierarchy))
            s.Append(" " + screen.name);
        s.AppendLine();
        foreach (Text text in Host.Roots.SelectMany(r => r.GetComponentsInChildren<Text>()))
            if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
                s.AppendLine(text.name + ": " + Regex.Replace(text.text, "<[^>]*>", "").Trim());
        foreach (LevelButton level in Host.Roots.SelectMany(r => r.GetComponentsInChildren<LevelButton>()))
            if (level.gameObject.activeInHierarchy)
                s.AppendLine(level.name + ": " + string.Join(" ", level.GetComponentsInChildren<Image>()
                    .Where(i => i.gameObject.activeInHierarchy && i.gameObject != level.gameObject && !i.name.EndsWith("ctive"))
                    .Select(i => i.name).Concat(new[] { new string('*', level.GetComponentsInChildren<Image>().Count(i => i.name == "Active" && i.gameObject.activeInHierarchy)) })).TrimEnd());
        // Only clips that are playing and not muted are listed, by clip name.
        string[] sounds = Host.Roots.SelectMany(r => r.GetComponentsInChildren<AudioSource>())
            .Where(a => a.isPlaying && !a.mute).Select(a => a.clip.name).ToArray();
        if (sounds.Length > 0)
            s.AppendLine("sound: " + string.Join(" ", sounds));
        GameBorder border = Host.Roots.SelectMany(r => r.GetComponentsInChildren<GameBorder>()).FirstOrDefault();
        if (border != null)
        {
            Transform camera = Camera.main.transform;
            float scale = Scaled().localScale.x;
            // Numbers are written with up to two decimals in invariant form, followed by the names
            // of the border's active children and the two sprites beside it.
            s.AppendLine(FormattableString.Invariant($"view: zoom {Camera.main.orthographicSize:0.##} at {camera.position.x:0.##},{camera.position.y:0.##} scale {scale:0.##} ")
                + string.Join(" ", border.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name))
                + " " + SpriteOf(border.transform.parent, "Background") + " " + SpriteOf(border.transform.parent, "ExtraSquare"));
        }
        Component[,] board = Board();
        // The board is printed only when cell (0,0) is filled and at least one tile is active.
        if (board != null && board.Length > 0 && board[0, 0] != null && board.Cast<Component>().Any(t => t.gameObject.activeInHierarchy))
        {
            s.AppendLine("board:");
            // Rows run from the highest y down, so the top of the board prints first; cells that
            // Holds rejects print as spaces.
            for (int y = board.GetLength(1) - 1; y >= 0; y--)
            {
                for (int x = 0; x < board.GetLength(0); x++)
                    s.Append(Holds(board, x, y) ? TileChar(board[x, y].gameObject) : ' ');
                s.AppendLine();
            }
        }
        return s.ToString().TrimEnd();
    }

    private static string SpriteOf(Transform screen, string name)
    {
        Sprite sprite = screen.Find(name).GetComponent<SpriteRenderer>().sprite;
        // A renderer with no sprite shows as "-".
        return sprite == null ? "-" : sprite.name;
    }

    /// <summary>A tile as one character, from its sprite, its coin and the flag its animator shows.</summary>
    public static char TileChar(GameObject tile)
    {
        if (!tile.activeInHierarchy)
            return ' ';
        // A coin takes precedence over a flag or the sprite, so a flagged tile with its coin
        // showing prints '$'.
        if (tile.transform.Find("Coin").gameObject.activeSelf)
            return '$';
        Animator flag = tile.GetComponent<Animator>();
        AnimatorStateInfo state = flag.GetCurrentAnimatorStateInfo(0);
        // The check covers both normal and romb flag states and ignores a disabled animator, whose
        // last state is not what is shown.
        if (flag.enabled && (state.IsName("Flag") || state.IsName("IdleFlag") || state.IsName("FlagRomb") || state.IsName("IdleFlagRomb")))
            return 'F';
        Sprite sprite = tile.GetComponent<SpriteRenderer>().sprite;
        if (sprite == null)
            return ' ';
        string name = sprite.name;
        // The sprite name's last character is the tile's character, so "Empty3" prints '3'.
        if (name.StartsWith("Empty"))
            return name[name.Length - 1];
        if (name.StartsWith("Mine"))
            return '*';
        if (name.StartsWith("Rock"))
            return 'R';
        if (name.StartsWith("Chest"))
            return 'C';
        if (name.StartsWith("Artifact"))
            return 'A';
        // Any other sprite prints as '#'.
        return '#';
    }
}
