// Example host: plays the game on the stand-in engine from typed input, one line a frame.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Scenes must be registered first, because Host.Load looks a scene's builder up by name;
        // Run then resets the clock and input and builds the menu.
        Scenes.Register();
        Host.Run("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each typed line is one batch: its words set input, then its frames run;
            // "Horizontal=1 frames=10 show" holds the axis for ten frames, 0.2 s at time scale 1,
            // then prints the scene.
            int frames = 1;
            bool show = false;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = word.Split('=');
                switch (parts[0])
                {
                    case "Escape":
                    case "T":
                        Host.Press(Enum.Parse<KeyCode>(word));
                        break;
                    case "Jump":
                    case "Hero":
                        // Pressed keys and buttons are cleared after every frame, so a press
                        // counts only in the batch's first frame.
                        Host.Press(word);
                        break;
                    case "Horizontal":
                    case "Vertical":
                        // Axes are not cleared per frame, so a held axis stays until a later
                        // "Horizontal=0".
                        Host.Axis(parts[0], float.Parse(parts[1]));
                        break;
                    case "mouse":
                        string[] xy = parts[1].Split(',');
                        Host.Mouse(float.Parse(xy[0]), float.Parse(xy[1]));
                        break;
                    case "click":
                        // The click acts at once, before this line's frames run.
                        Click(parts[1]);
                        break;
                    case "frames":
                        frames = int.Parse(parts[1]);
                        break;
                    case "show":
                        show = true;
                        break;
                    default:
                        Console.WriteLine("unknown word: " + word);
                        break;
                }
            }
            // With frames=0 no frame runs, and the presses stay queued for the next one.
            Host.Frames(frames);
            if (show)
            {
                Show();
            }
        }
    }

    /// <summary>
    /// "start" goes to the first SceneMan found; any other word is parsed as an integer for
    /// SelectHeroType, so "click=3" passes Gunner's value.
    /// </summary>
    private static void Click(string button)
    {
        GameMasterObject gm = GameMasterObject.Instance;
        SceneMan[] menus = Object.FindObjectsOfType<SceneMan>();
        if (button == "start" && menus.Length > 0)
        {
            menus[0].StartScene();
        }
        else if (button != "start" && gm != null)
        {
            gm.SelectHeroType(int.Parse(button));
        }
        else
        {
            Console.WriteLine("no button " + button + " on screen");
        }
    }

    private static void Show()
    {
        Console.WriteLine("time " + Time.time.ToString("F2") + ", time scale " + Time.timeScale);
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            Console.WriteLine("  " + t.name + " " + t.position);
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  " + text.name + " text: " + text.text);
        }
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
        {
            Console.WriteLine("  " + slider.name + " slider: " + slider.value + " of " + slider.maxValue);
        }
    }
}
