using System;
using System.Globalization;
using System.IO;
using System.Text;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for the program and the tests: starts the engine at a scene, and plays the
/// typed commands of a user's keyboard, pad and mouse.
/// </summary>
public static class HostGame
{
    /// <summary>
    /// A fresh start, as when the program is launched: no objects, no Steam client, PlayerPrefs read
    /// from dataDir (a new temporary folder when null).
    /// </summary>
    public static void Start(string scene = "MainMenu", string dataDir = null, int seed = 1)
    {
        Engine.Reset();
        if (Client.Instance != null)
        {
            Client.Instance.Dispose();
        }
        if (dataDir == null)
        {
            dataDir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        }
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.LoadFirst(scene);
    }

    /// <summary>
    /// Runs the command lines in order and returns what `screen` printed. Lines after quit, or after
    /// the game called Application.Quit, are ignored.
    /// </summary>
    public static string Do(string commandLines)
    {
        StringBuilder screen = new StringBuilder();
        foreach (string line in commandLines.Split('\n'))
        {
            if (Engine.QuitRequested)
            {
                break;
            }
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // A scene that the last frame loaded is on screen, its first frame run, before the user
            // acts on it, as at the start.
            while (Engine.SceneLoadFrame == Engine.FrameCount)
            {
                Engine.Frame();
            }
            try
            {
                Command(words, screen);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine("cannot read: " + line.Trim());
            }
        }
        return screen.ToString();
    }

    static void Command(string[] words, StringBuilder screen)
    {
        switch (words[0])
        {
            case "press":
                // The button is down for one frame, and that frame runs now, so `press Submit`
                // takes effect before the next command.
                Input.Press(words[1]);
                Engine.Frame();
                break;
            case "hold":
                Input.Hold(words[1]);
                break;
            case "release":
                Input.Release(words[1]);
                break;
            case "axis":
                Input.SetAxis(words[1], Number(words[2]));
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "click":
                Click(words[1]);
                break;
            case "type":
                Text field = Find<Text>(words[1]);
                if (field != null)
                {
                    field.text = words.Length > 2 ? words[2] : string.Empty;
                }
                break;
            case "slide":
                Slider slider = Find<Slider>(words[1]);
                if (slider != null)
                {
                    slider.value = Number(words[2]);
                }
                break;
            case "screen":
                Screen(screen);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.Error.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A mouse click: the event system selects the button and invokes its onClick in the frame
    /// that runs now, after that frame's Start. A button that is not interactable ignores it.
    /// </summary>
    static void Click(string name)
    {
        Button button = Find<Button>(name);
        if (button == null)
        {
            return;
        }
        if (!button.interactable)
        {
            Console.Error.WriteLine(name + " is not interactable");
            return;
        }
        Selectable.Click(button);
        Engine.Frame();
    }

    /// <summary>
    /// The active component of type T on an object named name.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
        {
            if (c.gameObject.name == name)
            {
                return c;
            }
        }
        Console.Error.WriteLine("no active " + typeof(T).Name + " named " + name);
        return null;
    }

    /// <summary>
    /// What the screen shows: the scene, every active Text and TextMesh that shows something
    /// (object name: text, and where a TextMesh is), the sliders' values, the selected button if
    /// shown and the music playing, with its volume.
    /// </summary>
    static void Screen(StringBuilder screen)
    {
        screen.Append("scene: ").Append(SceneManager.GetActiveScene().name).Append('\n');
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Show(screen, t.gameObject.name, t.text);
        }
        foreach (Slider s in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            Show(screen, s.gameObject.name, s.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // A TextMesh is in the play area (x -4.5..4.5, y -4.5..4.25): where it is shows too.
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            Vector3 p = t.transform.position;
            Show(screen, t.gameObject.name, string.IsNullOrEmpty(t.text) ? t.text
                : string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.0}, {2:0.0})", t.text, p.x, p.y));
        }
        if (Selectable.current != null && Selectable.current.isActiveAndEnabled)
        {
            screen.Append("selected: ").Append(Selectable.current.gameObject.name).Append('\n');
        }
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (source.isPlaying && source.loop)
            {
                screen.Append("music: ").Append(source.clip.name).Append(" at ")
                    .Append(source.volume.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
            }
        }
    }

    static void Show(StringBuilder screen, string name, string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            screen.Append(name).Append(": ").Append(text.Replace("\n", " / ")).Append('\n');
        }
    }
}
