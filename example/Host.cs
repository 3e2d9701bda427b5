/*
 * Drives the game without a screen, from text commands. The constructor calls Engine.ResetStatics
 * on the game's assembly, sends engine output into a private buffer, registers scenes and prefabs,
 * loads the first scene and runs one frame before printing the screen. Run parses a command line
 * and hands it to Do. Do turns it into a button click, board tap, GUI press, input-field edit or a
 * span of frames. Run then prints the screen, and TakeOutput drains whatever was written since the
 * last drain. Every frame advances by the fixed FrameTime, so timing depends only on the commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part and no more: registers the scenes and prefabs, starts a scene, runs the
/// frame loop on the game clock, turns commands into input and prints the screen.
/// </summary>
public class Host
{
    /// <summary>
    /// Fixed step for every frame; wait converts seconds to frames with it, so one second is 30
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Shared with Engine.output from the constructor on, so engine logging and PrintScreen land in
    /// one buffer in the order written.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>dataPath is Application.persistentDataPath; scene null starts at LoadingScene.</summary>
    public Host(string dataPath, string scene = null)
    {
        Engine.ResetStatics(typeof(BrideRia.Game).Assembly);
        Engine.output = output;
        Application.persistentDataPath = dataPath;
        BrideRia.Game.appCenterURL = Environment.GetEnvironmentVariable("APP_CENTER_URL");
        // Registration comes before LoadScene so the scene name, and the prefabs its builder uses,
        // can be resolved.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene ?? "LoadingScene");
        // LoadPendingScene and one frame run before the first PrintScreen, so the first screen is
        // printed after the scene's objects have had a frame.
        Engine.LoadPendingScene();
        Engine.Frame(FrameTime);
        PrintScreen();
    }

    /// <summary>What was printed since the last call.</summary>
    public string TakeOutput()
    {
        string text = output.ToString();
        // Clearing the builder means each call returns only text written after the previous call.
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Runs one command line and returns what it printed, ending with the screen.</summary>
    public string Run(string line)
    {
        // Text after '#' is a comment: "wait 2 # let tiles fall" leaves the words wait and 2, and
        // repeated spaces yield no empty words.
        int hash = line.IndexOf('#');
        var words = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line runs no frame and prints no screen, returning only pending
        // output.
        if (words.Length == 0) return TakeOutput();
        try
        {
            Do(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Only these malformed-command exceptions become a "? message" line; any other
            // exception propagates out of Run.
            output.WriteLine("? " + e.Message);
        }
        // The screen is printed after every command, including one that failed.
        PrintScreen();
        return TakeOutput();
    }

    void Do(string command, string[] args)
    {
        switch (command)
        {
            case "wait":
                // Seconds are rounded to whole frames: 0.5 / (1/30) gives 15 frames, while 0.01
                // gives 0.
                int frames = (int)Math.Round(float.Parse(args[0], CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
                // Returning skips the extra frame at the end of Do, so wait 1 runs exactly 30
                // frames.
                return;
            case "click":
                Click(args);
                break;
            case "tap":
                Tap(short.Parse(args[0]), short.Parse(args[1]));
                break;
            case "gui":
                Engine.PressGui(string.Join(" ", args));
                break;
            case "input":
                // Takes the first active object with that name that has an InputField; if there is
                // none, the ArgumentException below is reported by Run.
                var field = Engine.liveObjects.Where(o => o.name == args[0] && o.activeInHierarchy)
                    .Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null);
                if (field == null) throw new ArgumentException("no input field " + args[0]);
                // The text is rejoined with single spaces, so runs of spaces in it collapse to
                // one.
                field.text = string.Join(" ", args.Skip(1));
                break;
            default:
                throw new ArgumentException("commands: wait SECONDS, click [OBJECT] METHOD, tap ROW COL, gui LABEL, input OBJECT TEXT");
        }
        // Each command other than wait is followed by one frame so its effects show in the screen
        // printed next.
        Engine.Frame(FrameTime);
    }

    static List<Button> ActiveButtons()
    {
        return Engine.liveObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
            .Where(b => b != null && b.enabled).ToList();
    }

    /// <summary>The methods a button's click calls, leaving out its click sound.</summary>
    static IEnumerable<string> Methods(Button b)
    {
        // EfxButton listeners are left out so the click sound neither shows in the buttons line
        // nor matches a click command.
        return b.onClick.Listeners().Where(d => !(d.Target is EfxButton)).Select(d => d.Method.Name);
    }

    static string ButtonName(Button b)
    {
        // Names look like Home.OnHomeButton, or Drop.OnDropModelButton/PlayAudio for a button with
        // two handlers.
        return b.name + "." + string.Join("/", Methods(b));
    }

    /// <summary>click METHOD, or click OBJECT METHOD; OBJECT:N picks the N-th button of that name.</summary>
    void Click(string[] args)
    {
        string method = args[args.Length - 1];
        string target = args.Length > 1 ? args[0] : null;
        int nth = 1;
        if (target != null && target.Contains(':'))
        {
            // For "Replay:2 OnReplayButton", nth becomes 2 and target Replay; a non-number after
            // the colon throws FormatException, which Run reports.
            nth = int.Parse(target.Substring(target.IndexOf(':') + 1));
            target = target.Substring(0, target.IndexOf(':'));
        }
        var matches = ActiveButtons().Where(b => (target == null || b.name == target) && Methods(b).Contains(method)).ToList();
        // A lone word that matches no method falls back to a button name, as in "click Sound".
        if (matches.Count == 0 && target == null) matches = ActiveButtons().Where(b => b.name == method).ToList();
        if (matches.Count < nth) throw new ArgumentException("no active button " + string.Join(" ", args));
        try
        {
            // The Nth match in live-object order is clicked; an exception from its handler is
            // logged rather than thrown, so the screen still prints.
            matches[nth - 1].onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    static void Tap(short row, short col)
    {
        var board = UnityEngine.Object.FindObjectOfType<MTBoard>();
        var cell = board == null ? null : board.GetCell(new Coord(row, col));
        // With no board or no such cell the tap lands at the world origin; otherwise at the cell's
        // local position turned into world space.
        LeanTouch.Tap(cell == null ? Vector3.zero : board.transform.TransformPoint(cell.position));
    }

    void PrintScreen()
    {
        var board = UnityEngine.Object.FindObjectOfType<MTBoard>();
        foreach (var go in Engine.liveObjects.Where(o => o.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) output.WriteLine("{0}: {1}", go.name, text.text);
            var mesh = go.GetComponent<TextMesh>();
            if (mesh != null) output.WriteLine("{0}: {1}", go.name, mesh.text);
            var input = go.GetComponent<InputField>();
            if (input != null) output.WriteLine("{0}: [{1}]", go.name, input.text);
            // Objects under the board skip their sprite, image and animator lines because the
            // board is printed as a grid below; their text still prints.
            if (board != null && go.GetComponentInParent<MTBoard>() != null) continue;
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null) output.WriteLine("{0}: <{1}>", go.name, sprite.sprite.name);
            var image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) output.WriteLine("{0}: <{1}>", go.name, image.sprite.name);
            var animator = go.GetComponent<Animator>();
            if (animator != null && animator.state != null) output.WriteLine("{0}: ({1})", go.name, animator.state);
        }
        // A cell at (0,0) is taken as the sign that the grid exists; every cell is then read
        // without a null check.
        if (board != null && board.GetCell(new Coord(0, 0)) != null)
        {
            output.WriteLine("board:");
            // Rows go from the top down because row 0 is the bottom row.
            for (short row = (short)(board.rows - 1); row >= 0; row--)
            {
                var line = new StringBuilder();
                for (short col = 0; col < board.cols; col++)
                {
                    var tile = board.GetCell(new Coord(row, col)).tile;
                    // Each cell takes three characters: an empty one is "  ." and a tile numbered
                    // 8 is "  8".
                    line.Append(tile == null ? "  ." : tile.number.ToString().PadLeft(3));
                }
                output.WriteLine(line.ToString());
            }
        }
        var buttons = ActiveButtons().Select(ButtonName).ToList();
        // Buttons, immediate-mode GUI buttons and GUI labels come last, each line only when there
        // is something to list.
        if (buttons.Count > 0) output.WriteLine("buttons: " + string.Join("  ", buttons));
        if (Engine.guiButtons.Count > 0) output.WriteLine("gui: " + string.Join("  ", Engine.guiButtons.Select(b => "[" + b + "]")));
        foreach (var label in Engine.guiLabels) output.WriteLine("gui label: " + label);
    }
}
