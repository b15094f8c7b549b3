// The start: stands in for the Unity scene and player. It builds the scene that the scripts
// expect, runs frames of 1/30 s of game time and reads commands, one a line, from its input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

/// <summary>
/// Main builds the scene, then hands each input line to Execute; commands that pass time call
/// PlayerLoop.RunFrame, and Click and Show reach clips through Roots and Descendants.
/// </summary>
public static class Program
{
    // Methods
    public static void Main()
    {
        Build();
        string line;
        // Ends at end of input, on quit, or once a script has called Application.Quit.
        while ((line = Console.ReadLine()) != null && Execute(line))
        {
        }
    }

    public static void Build()
    {
        // Makes float.Parse and the F2 formats use a dot on any machine, so "wait 0.5" parses and
        // output reads the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears the scene list, pending coroutines, frame counter, mouse state and quit flag, so
        // the next frame is frame 0 again.
        PlayerLoop.Reset();
        // ScreenUtils.center and Camera.ScreenPointToRay read this size; a centred clip sits at
        // (512, 384).
        Screen.width = 1024;
        Screen.height = 768;
        // Each frame, components get Start, Update and OnGUI in object creation order, so the
        // camera's components run first; Camera.main also finds this object.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        TimeManager clock = camera.AddComponent<TimeManager>();
        clock.introSound = new AudioClip { name = "intro" };
        clock.fadeSound = new AudioClip { name = "fade" };
        clock.changeTimeSound = new AudioClip { name = "changeTime" };
        clock.toggleOnSound = new AudioClip { name = "toggleOn" };
        clock.toggleOffSound = new AudioClip { name = "toggleOff" };
        camera.AddComponent<TransitionManager>().blackTexture = new Texture2D(1, 1) { name = "black" };
        camera.AddComponent<UniSWFWaterMarkLogo>().m_SplashLogo = new Texture2D(128, 64) { name = "logo" };
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<MenuSystem>();
        menu.AddComponent<MenuMain>();
        clock.colorBgObject = new GameObject("ColorBg");
        clock.colorBgObject.AddComponent<Renderer>();
        GameObject trail = new GameObject("Trail");
        // TrailRenderer is a Renderer, so this object's renderer property returns the trail and
        // Show prints its state.
        trail.AddComponent<TrailManager>().trail = trail.AddComponent<TrailRenderer>();
        FadeUniForm form = new GameObject("Form").AddComponent<FadeUniForm>();
        form.formExitResponse = UniForm.OK;
        form.onFormClosed = response => Console.WriteLine("form closed: " + response);
        GameObject node = new GameObject("Node1");
        // Show prints this object as position (4.00, 1.00, 10.00) rotation (0.00, 30.00, 0.00).
        node.transform.position = new Vector3(4f, 1f, 10f);
        node.transform.rotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
        new GameObject("Preloader").AddComponent<PreloaderMenu>();
        // Frame 0 at time 0 runs Start on every component before the first command is read.
        PlayerLoop.RunFrame();
    }

    /// Runs one command; false once the run has ended.
    public static bool Execute(string line)
    {
        // Dropping empty entries sends a blank line to the null case and makes extra spaces
        // harmless.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become frames at 30 a second, so "wait 0.5" gives 15; the loop stops
                // early if a script quits.
                for (int i = (int)Math.Round(float.Parse(words[1]) * 30f); i > 0 && Application.isPlaying; i--)
                {
                    PlayerLoop.RunFrame();
                }
                break;
            case "click":
                Click(words[1]);
                break;
            case "mouse":
                // Sets the pointer and left button without running a frame, so scripts see it on
                // the next one; any word but "down" releases the button.
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                Input.mouseButtons[0] = words[3] == "down";
                break;
            case "key":
                // The key is held for exactly one frame, so GetKeyDown is true once; names match
                // ignoring case, as in "escape".
                Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
                PlayerLoop.RunFrame();
                Input.keyDown = KeyCode.None;
                break;
            case "send":
                // Words after the method name become floats and go to every component of the first
                // object with that name, which must exist.
                GameObject.Find(words[1]).SendMessage(words[2], words.Skip(3).Select(n => (object)float.Parse(n)).ToArray());
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return Application.isPlaying;
    }

    /// Every stage and every form's clip, with the name of the object that holds it.
    public static IEnumerable<(string owner, DisplayObject root)> Roots()
    {
        // Scene order, then component order, decides which clip Click finds first and the order in
        // which Show prints.
        foreach (GameObject gameObject in PlayerLoop.objects)
        {
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component is MovieClipOverlayCameraBehaviour overlay)
                {
                    yield return ("stage " + gameObject.name, overlay.stage);
                }
                else if (component is InteractiveMovieClipBehaviour form)
                {
                    yield return ("form " + gameObject.name, form.movieClip);
                }
            }
        }
    }

    public static IEnumerable<DisplayObject> Descendants(DisplayObject clip)
    {
        // Depth first, each clip before its children; a clip that is not a container yields only
        // itself.
        return new[] { clip }.Concat((clip as DisplayObjectContainer)?.children.SelectMany(Descendants) ?? Enumerable.Empty<DisplayObject>());
    }

    /// Pointer down, up and click, only where the clip and every clip above it take mouse input.
    private static void Click(string name)
    {
        DisplayObject clip = Roots().SelectMany(r => Descendants(r.root)).FirstOrDefault(c => c.name == name);
        if (clip == null)
        {
            Console.WriteLine("no clip " + name);
            return;
        }
        // Any clip on the way to the root with mouseEnabled false drops the click with no output.
        for (DisplayObject above = clip; above != null; above = above.parent)
        {
            if (!above.mouseEnabled)
            {
                return;
            }
        }
        // Only the clip's own listeners hear these; nothing is passed on to its parents.
        foreach (string type in new[] { MouseEvent.MOUSE_DOWN, MouseEvent.MOUSE_UP, MouseEvent.CLICK })
        {
            clip.dispatchEvent(new CEvent(type));
        }
    }

    private static void Show()
    {
        Console.WriteLine("time " + Time.time.ToString("F2"));
        foreach (var (owner, root) in Roots())
        {
            Console.WriteLine(owner);
            // A stage's own line is skipped and its children print at depth 1, while a form's clip
            // prints itself at depth 1.
            Print(root, root is Stage ? 0 : 1);
        }
        foreach (GameObject gameObject in PlayerLoop.objects)
        {
            Transform transform = gameObject.transform;
            Renderer renderer = gameObject.renderer;
            UniForm form = gameObject.GetComponent<UniForm>();
            string line = "object " + gameObject.name + " position " + transform.position + " rotation " + transform.rotation.eulerAngles;
            line += transform.parent == null ? "" : " parent " + transform.parent.gameObject.name;
            // A tint that was never set prints as RGBA(0.000, 0.000, 0.000, 0.000), the default
            // Color that Material.GetColor falls back to.
            line += renderer == null ? "" : " renderer " + (renderer.enabled ? "on" : "off") + " _TintColor " + renderer.material.GetColor("_TintColor");
            line += form == null ? "" : " formState " + form.formState;
            Console.WriteLine(line);
        }
        // This lists what the last frame drew in OnGUI, since RunFrame empties the list after
        // LateUpdate.
        foreach (var (texture, rect, color) in PlayerLoop.drawn)
        {
            Console.WriteLine("drawn " + texture.name + " " + rect + " " + color);
        }
    }

    private static void Print(DisplayObject clip, int depth)
    {
        if (depth > 0)
        {
            MovieClip movieClip = clip as MovieClip;
            // For a TextField the null MovieClip makes the lifted comparison false, so only
            // multi-frame clips show a frame.
            Console.WriteLine(new string(' ', depth * 2) + (clip.name ?? "movieClip") + " alpha " + clip.alpha.ToString("F2")
                + (movieClip?.totalFrames > 1 ? " frame " + movieClip.currentFrame : "")
                + (clip is TextField field ? " text \"" + field.text + "\"" : "")
                + (clip.mouseEnabled ? "" : " no input"));
        }
        foreach (DisplayObject child in (clip as DisplayObjectContainer)?.children ?? new List<DisplayObject>())
        {
            Print(child, depth + 1);
        }
    }
}
