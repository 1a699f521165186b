// The start: does the engine's part for the game. It builds the game's two scenes in code, as
// loading them would, and runs the frames from commands typed on standard input, one a line:
// a button's name clicks it, "right" presses the right mouse button, "wait S" runs S seconds.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 1 / 60f;

    static StartUI menu;
    static GameObject disc, panel;
    static GameObject[] balls;
    static Text level;

    public static void Main()
    {
        Engine.Boot(("Start", BuildStart), ("Main", BuildMain));
        for (string line; !Engine.quitting && (line = Console.ReadLine()) != null;)
        {
            Play(line.Trim());
            Console.WriteLine(Engine.quitting ? "quit" : Screen());
        }
    }

    static void Play(string command)
    {
        int frames = 1;
        if (command.StartsWith("wait "))
        {
            frames = Math.Max(1, (int)Math.Round(float.Parse(command.Substring(5), CultureInfo.InvariantCulture) / Frame));
        }
        else if (command != "right")
        {
            Click(command);
        }
        for (int i = 0; i < frames && !Engine.quitting; i++)
        {
            Engine.Frame(Frame, command == "right" && i == 0 ? 1 : -1);
        }
    }

    /// <summary>
    /// Clicks a button as the event system does: only one that shows and takes clicks.
    /// </summary>
    static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no button " + name + " on screen");
        else if (!button.enabled) Console.WriteLine(name + " takes no clicks now");
        else button.onClick();
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    static string Screen()
    {
        if (Application.loadedLevel == 0)
        {
            var music = menu.musicBtn;
            return "Start | " + string.Join(" | ", menu.button.Select(b => b.name + " x=" + Math.Round(b.transform.position.x)
                + (b.GetComponent<Button>().enabled ? " on" : " locked")))
                + " | Music " + (music.activeSelf ? "shown" : "hidden") + " alpha " + music.GetComponent<Image>().color.a.ToString("0.00", CultureInfo.InvariantCulture)
                + " " + music.transform.Find("Image").GetComponent<Image>().sprite.name;
        }
        return "Main | level " + level.text
            + " | balls " + string.Join(" ", balls.Select(b => b.activeSelf ? b.GetComponentInChildren<Text>().text : "-"))
            + " | needles " + disc.transform.childCount
            + " | angle " + disc.transform.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture)
            + " | " + GameManager.Instance.state + " | panel " + (panel.activeSelf ? "shown" : "hidden");
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        var o = new GameObject(name, true);
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Button MakeButton(string name, Transform parent, Action onClick, float x = 0, float y = 0)
    {
        var button = Make(name, parent, x, y).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    /// <summary>
    /// Scene 0: the menu, on a canvas of screen units.
    /// </summary>
    static void BuildStart()
    {
        var canvas = new GameObject("Canvas", true).AddComponent<Canvas>().transform;
        menu = Make("StartUI", canvas).AddComponent<StartUI>();
        // button 0 Start, 1 Exit, 2 Settings, as StartUI names them.
        menu.button = new[]
        {
            MakeButton("Start", canvas, menu.StartClick, 0, 100).gameObject,
            MakeButton("Exit", canvas, menu.ExitClick, 0, -100).gameObject,
            MakeButton("Settings", canvas, menu.SetClick, 0, 0).gameObject,
        };
        var musicBtn = Make("Music", canvas, 150, 0).AddComponent<MusicBtn>();
        musicBtn.On = new Sprite { name = "On" };
        musicBtn.Off = new Sprite { name = "Off" };
        musicBtn.gameObject.AddComponent<Image>();
        musicBtn.gameObject.AddComponent<Button>().onClick = musicBtn.MusicBtnClick;
        Make("Image", musicBtn.transform).AddComponent<Image>().sprite = musicBtn.On;
        menu.musicBtn = musicBtn.gameObject;
        menu.musicBtn.SetActive(false);
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    /// <summary>
    /// Scene 1: the disc and the player's needles, on a canvas of 100 units to a world unit. The
    /// disc's centre sits 305 units above the ball, which is at world height 1, so shots stick on
    /// the circle of the needles that the level starts with.
    /// </summary>
    static void BuildMain()
    {
        var canvas = new GameObject("Canvas", true).AddComponent<Canvas>();
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);

        // The needle prefab stays out of play under an inactive holder; only its copies touch.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var needle = Make("Needle", prefabs.transform);
        needle.tag = "Needle";
        // Two needles touch when they are less than 3 degrees apart on the disc.
        needle.AddComponent<CircleCollider2D>().radius = 8;
        needle.AddComponent<RoundBall>();

        var info = new GameObject("LevelInfo").AddComponent<LevelInfo>();
        disc = Make("Disc", canvas.transform, 0, 405);
        disc.AddComponent<Center>().info = info;

        panel = Make("Panel", canvas.transform);
        var tipPanel = panel.AddComponent<TipPanel>();
        tipPanel.image = Enumerable.Range(0, 4).Select(i => Make("Image" + i, panel.transform, 0, 100 * i - 150)).ToArray();
        MakeButton("Restart", panel.transform, tipPanel.RestartOnClick, -100, -250);
        MakeButton("Exit", panel.transform, tipPanel.ExitOnClick, 100, -250);
        panel.SetActive(false);

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.center = disc.GetComponent<Center>();
        manager.levelInfo = level = Make("Level", canvas.transform, 0, 700).AddComponent<Text>();
        manager.needle = needle;
        manager.info = info;
        manager.tip = panel;

        var click = Make("ClickButton", canvas.transform).AddComponent<ClickButton>();
        click.canvas = canvas;
        click.Center = disc;
        click.roundBall = Make("RoundBall", canvas.transform, 0, 100);
        click.needle = needle;
        click.firstBall = Make("FirstBall", canvas.transform, 0, -200);
        balls = click.balls = Enumerable.Range(0, 3).Select(i => Make("Ball" + i, canvas.transform, 0, -250 - 50 * i)).ToArray();
        foreach (var ball in balls)
        {
            ball.AddComponent<Ball>();
            Make("Text", ball.transform).AddComponent<Text>();
        }
        MakeButton("Shoot", canvas.transform, click.BtnClick);
    }
}
