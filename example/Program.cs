// The host's part: builds the two scenes in code, runs frames on the engine stand-in in stubs/ and
// turns typed lines (shared/GAME.md) into input, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Names the colours the screen prints. BuildFinalScene skips the first two keys, white and
    /// red, and makes one piece prefab from each of the other three, so a white or red piece on
    /// screen comes from its material being changed at run time.
    /// </summary>
    static readonly Dictionary<Color, string> Colours = new Dictionary<Color, string>
    {
        [Color.white] = "white", [Color.red] = "red", [new Color(0, 0, 1)] = "blue", [new Color(0, 1, 0)] = "green", [new Color(1, 1, 0)] = "yellow",
    };
    /// <summary>
    /// The only names a button command may send, to both the Camera object and LevelGeneration; any
    /// other word makes the command unknown.
    /// </summary>
    static readonly string[] Buttons = { "UpPressed", "DownPressed", "RightPressed", "LeftPressed", "NothingPressed", "Home", "SkipBtn", "ToSkip" };
    /// <summary>
    /// The piece the pointer is over, kept between commands so Hover sends exit and enter only when
    /// it changes.
    /// </summary>
    static GameObject hovered;

    /// <summary>
    /// Prints the first screen, then one screen for each typed line until input ends.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>
    /// A new run: registers the scenes, loads scene 0 and returns the first screen.
    /// </summary>
    public static string Start()
    {
        // Invariant culture makes Vector3 and slider values print with a dot, and lets typed
        // numbers such as 0.02 parse the same way on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset empties saved prefs too, and the scenes are added again in this order, so
        // FinalScene is build index 0 and Menu is 1.
        Engine.Reset();
        SceneManager.AddScene("FinalScene", BuildFinalScene);
        SceneManager.AddScene("Menu", BuildMenu);
        // LoadScene only takes effect at the end of the frame; Step then runs the new scene's
        // first frame, so its objects have started before the screen is read.
        Step(() => SceneManager.LoadScene(0));
        return Screen();
    }

    /// <summary>
    /// Runs one typed command and returns the screen after it.
    /// </summary>
    public static string Run(string line)
    {
        // The second word is the argument, read in several ways at once because each case needs a
        // different one.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string word = words.ElementAtOrDefault(1);
        bool number = float.TryParse(word, out float value);
        // An integer picks the piece at that place in the order Screen numbers them; an index out
        // of range gives null, and the command then falls to unknown.
        GameObject piece = int.TryParse(word, out int index) ? Pieces().ElementAtOrDefault(index)?.gameObject : null;
        GameObject zone = GameObject.Find(word), level = GameObject.Find("LevelGeneration"), ground = GameObject.Find("Ground");
        // fall takes either the live top, found by its End tag, or a numbered piece, and hands its
        // collider to the ground.
        Collider fallen = (word == "top" ? GameObject.FindWithTag("End") : piece)?.GetComponent<Collider>();
        // An empty line has no first word and ends in default.
        switch (words.FirstOrDefault())
        {
            case "wait" when number:
                Frames(value);
                break;
            // The key is held only for the one frame Step runs, which is the frame GetKeyDown
            // reports it; Step clears it afterwards.
            case "key" when Enum.TryParse(word, out KeyCode key):
                Input.held.Add(key);
                Step(null);
                break;
            // For example, axis Vertical 1 1 holds the axis at 1 for 50 frames, then removes it so
            // GetAxis reads 0 again.
            case "axis" when (word == "Vertical" || word == "Horizontal") && float.TryParse(words.ElementAtOrDefault(2), out float axis)
                && float.TryParse(words.ElementAtOrDefault(3), out float seconds):
                Input.axes[word] = axis;
                Frames(seconds);
                Input.axes.Remove(word);
                break;
            // hover with no argument moves the pointer off every piece; a word that is not a piece
            // index is unknown.
            case "hover" when word == null || piece != null:
                Step(() => Hover(piece));
                break;
            case "click" when piece != null:
                Step(() =>
                {
                    // Entering first gives the piece the hover a real pointer would give before
                    // the press.
                    Hover(piece);
                    piece.SendMessage("OnMouseDown");
                });
                break;
            case "enter" when zone?.GetComponent<IPointerEnterHandler>() != null:
                // Handlers get null event data.
                Step(() => zone.GetComponent<IPointerEnterHandler>().OnPointerEnter(null));
                break;
            case "leave" when zone?.GetComponent<IPointerExitHandler>() != null:
                Step(() => zone.GetComponent<IPointerExitHandler>().OnPointerExit(null));
                break;
            case "button" when Buttons.Contains(word):
                Step(() =>
                {
                    // Each object ignores a name it has no method for, so one list serves both
                    // scenes.
                    GameObject.Find("Camera")?.SendMessage(word);
                    level?.SendMessage(word);
                });
                break;
            case "slider" when number && level != null:
                // Sets the value, then calls SetModuleSize as a UI slider would on change.
                Step(() =>
                {
                    level.GetComponent<LevelGeneration>().slider.value = value;
                    level.SendMessage("SetModuleSize");
                });
                break;
            case "fall" when ground != null && fallen != null:
                Step(() => ground.SendMessage("OnTriggerEnter", fallen));
                break;
            default:
                // Unknown commands run no frame and print no screen.
                return "unknown: " + line;
        }
        return Screen();
    }

    static void Hover(GameObject piece)
    {
        // A repeated hover on the same piece sends nothing; a destroyed piece gets no OnMouseExit,
        // as SendMessage skips inactive objects.
        if (hovered == piece)
            return;
        hovered?.SendMessage("OnMouseExit");
        hovered = piece;
        piece?.SendMessage("OnMouseEnter");
    }

    /// <summary>
    /// A frame, after which held keys go up; when it loads a scene, the new scene's first frame runs
    /// too, as the player sees it.
    /// </summary>
    static void Step(Action input)
    {
        // Held keys are cleared only after the frame, so every key lasts exactly one frame; a
        // scene load costs a second frame here.
        bool loaded = Engine.Frame(input);
        Input.held.Clear();
        if (loaded)
            Engine.Frame(null);
    }

    static void Frames(float seconds)
    {
        // Rounds seconds to 0.02 s frames, at least one: wait 0.1 runs 5 frames and wait 0.01
        // still runs 1. A load inside adds an extra frame.
        for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0; i--)
            Step(null);
    }

    static TetrisPiece[] Pieces()
    {
        // Only pieces in the live scene: prefabs and destroyed pieces are left out, so numbers
        // shift down when a piece goes.
        return Object.FindObjectsOfType<TetrisPiece>();
    }

    static string Screen()
    {
        // Each line is a kind word followed by values, in the order scene, texts, sliders, camera
        // and centre, pieces, top, particles; the tests match on this layout.
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // Only texts of active objects print, so a hidden UI's texts vanish from the screen.
        foreach (Text text in Object.FindObjectsOfType<Text>())
            screen.AppendLine("text " + text.text);
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
            screen.AppendLine("slider " + slider.value);
        foreach (string name in new[] { "Camera", "RotationCenter" })
        {
            Transform shown = GameObject.Find(name)?.transform;
            if (shown != null)
                screen.AppendLine($"{name} {shown.position} {shown.rotation.eulerAngles}");
        }
        TetrisPiece[] pieces = Pieces();
        for (int i = 0; i < pieces.Length; i++)
        {
            // material is the renderer's own copy, made from sharedMaterial on first read, so this
            // prints the colour the piece has now.
            Color colour = pieces[i].GetComponentInChildren<Renderer>().material.color;
            // A colour missing from Colours prints as its raw record text.
            screen.AppendLine($"piece {i} {pieces[i].transform.position} {pieces[i].transform.rotation.eulerAngles} {Colours.GetValueOrDefault(colour, colour.ToString())}");
        }
        GameObject top = GameObject.FindWithTag("End");
        if (top != null)
            screen.AppendLine("top " + top.transform.position);
        // Counts live DestroySelf objects, the particle copies.
        return screen.Append("particles " + Object.FindObjectsOfType<DestroySelf>().Length).ToString();
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // Makes a named object, parents it when asked and returns the new component for the
        // builders to fill in.
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject.AddComponent<T>();
    }

    static LevelGeneration Level(GameObject ui)
    {
        // In the menu ui is null, so the slider and its text sit at the root.
        LevelGeneration level = Add<LevelGeneration>("LevelGeneration");
        level.slider = Add<Slider>("Slider", ui);
        level.sliderText = Add<Text>("SliderText", ui);
        return level;
    }

    static GameObject Piece(Color colour, GameObject particles)
    {
        // Builds a piece prefab: a collider on the piece, its colour on a child renderer's shared
        // material, and the prefab flag, so only Instantiate's copies, which start unflagged, take
        // part in the scene.
        TetrisPiece piece = Add<TetrisPiece>("Piece");
        piece.particleS = particles;
        piece.gameObject.AddComponent<Collider>();
        Add<Renderer>("Shape", piece.gameObject).sharedMaterial = new Material { color = colour };
        piece.gameObject.prefab = true;
        return piece.gameObject;
    }

    static void BuildFinalScene()
    {
        // Builds the round: piece and top prefabs, the UI that LevelGeneration and GameManager
        // fill, the game-over UI and ground, and the camera with its rotation centre and hover
        // zones.
        DestroySelf particles = Add<DestroySelf>("Particles");
        particles.destroyTime = 1;
        particles.gameObject.prefab = true;
        GameObject[] pieces = Colours.Keys.Skip(2).Select(colour => Piece(colour, particles.gameObject)).ToArray();
        GameObject top = Add<Collider>("Top").gameObject;
        // The End tag lets FindWithTag and the fall command find the live copy; the prefab itself
        // is inactive and never found.
        top.tag = "End";
        top.prefab = true;

        GameObject defaultUI = new GameObject("DefaultUI");
        LevelGeneration level = Level(defaultUI);
        level.bottomOffset = 0.5f;
        level.topOffset = 1;
        level.offset = 2;
        level.modules = pieces;
        level.top = top;
        GameManager manager = Add<GameManager>("GameManager");
        manager.levelGeneration = level;
        manager.clickCoolDownTime = 0.5f;
        manager.scoreText = Add<Text>("Score", defaultUI);
        manager.highScore = Add<Text>("HighScore", defaultUI);

        GameObject gameOverUI = new GameObject("GameOverUI");
        new GameObject("Title").transform.parent = gameOverUI.transform;
        Add<Text>("FinalScore", gameOverUI);
        // Starts hidden, so its texts neither print nor get messages until something shows it.
        gameOverUI.SetActive(false);
        EndGame ground = Add<EndGame>("Ground");
        ground.gameObject.AddComponent<Collider>();
        ground.defaultUI = defaultUI;
        ground.gameOverUI = gameOverUI;

        // Every turn and move zone drives this one centre.
        GameObject rotationCenter = new GameObject("RotationCenter");
        CameraMovement camera = Add<CameraMovement>("Camera");
        camera.gameObject.AddComponent<CameraShake>();
        // Height 3 is the base for the camera positions the tests expect.
        camera.transform.position = new Vector3(0, 3, -10);
        foreach (bool left in new[] { true, false })
        {
            // Named so the enter and leave commands can find each zone.
            CameraRotation turn = Add<CameraRotation>(left ? "TurnLeft" : "TurnRight");
            turn.left = left;
            turn.rotationCenter = rotationCenter;
        }
        foreach (bool down in new[] { false, true })
        {
            CameraUpDown move = Add<CameraUpDown>(down ? "MoveDown" : "MoveUp");
            move.down = down;
            move.motionCenter = rotationCenter;
        }
        Add<Adcontrol>("Ad");
    }

    static void BuildMenu()
    {
        // The menu needs only the size slider and a camera named Camera, so that button commands
        // reach it.
        Level(null);
        CinematicCamera camera = Add<CinematicCamera>("Camera");
        camera.upSpeed = 0.5f;
        camera.sideSpeed = 10;
    }
}
