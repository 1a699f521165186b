/*
 * Drives the game end to end by feeding Program.Main a script of commands through a swapped
 * standard input and reading back the lines it prints. After Main returns, Engine still holds the
 * last scene's objects, so a test can inspect them or run more frames with Wait, which prints
 * nothing. The constructor gives each test its own prefs file in the temp folder, so a saved level
 * does not leak between tests, while two Play calls in one test share it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the start's scenes and commands, each test with its own saved prefs.
/// </summary>
public class GameTests
{
    // Each shot lands in the middle of a gap between the needles that the level starts with.
    const string FourShots = "Start, wait 0.7, Shoot, wait 2.57, Shoot, wait 2.57, Shoot, wait 2.57, Shoot";
    const string FiveShots = FourShots + ", wait 2.57, Shoot";
    const string WinLevel1 = FiveShots + ", wait 2.5";
    /// <summary>
    /// Four shots 1.5 seconds apart; its tests set the saved level to 24 first.
    /// </summary>
    const string WinLevel24 = "Start, wait 0.4, Shoot, wait 1.5, Shoot, wait 1.5, Shoot, wait 1.5, Shoot, wait 1.5";

    public GameTests()
    {
        // xUnit builds a new instance for each test, so each test gets a new GUID and a file of
        // its own.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    }

    static string[] Play(string commands)
    {
        var output = new StringWriter();
        // Turning ", " into newlines gives Main one command a line.
        Console.SetIn(new StringReader(commands.Replace(", ", "\n")));
        Console.SetOut(output);
        Program.Main();
        // RemoveEmptyEntries drops the empty piece after the final newline, so Last() is the last
        // printed line.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    static void Wait(float seconds)
    {
        // One frame of 1/60 s for each whole or part frame in seconds × 60; Wait(1) runs 60
        // frames.
        for (int i = 0; i < seconds * 60; i++) Engine.Frame(1 / 60f);
    }

    /// <summary>
    /// Read anew on each use, so it follows the Main scene built last.
    /// </summary>
    static Transform Disc { get { return GameManager.Instance.center.transform; } }

    /// <summary>
    /// Asserts the needle sits 3.05 world units from the disc's centre (305 canvas units at the
    /// canvas's 0.01 scale) and returns its direction in degrees, between -180 and 180 as Atan2
    /// gives.
    /// </summary>
    static double Angle(Transform needle)
    {
        Vector3 d = needle.position - Disc.position;
        Assert.Equal(3.05, Math.Sqrt(d.x * d.x + d.y * d.y), 3);
        return Math.Atan2(d.y, d.x) * 180 / Math.PI;
    }

    [Fact]
    public void StartOpensMainAtTheSavedLevel()
    {
        var screen = Play("Start, wait 0.01").Last();
        Assert.StartsWith("Main | level 1 | balls 5 4 3 | needles 14", screen);
        Assert.EndsWith("Playing | panel hidden", screen);
        for (int i = 1; i < 14; i++)
        {
            // Adding 360 before % 360 turns a step across Atan2's ±180 seam into a positive one:
            // from 170 to -164.3 gives 25.7, which is 360/14.
            Assert.Equal(360 / 14.0, (Angle(Disc.GetChild(i)) - Angle(Disc.GetChild(i - 1)) + 360) % 360, 2);
        }
    }

    [Fact]
    public void SettingsSlidesTheButtonsAndShowsMusic()
    {
        var lines = Play("Settings, wait 0.25, Settings, wait 0.3, Settings, wait 0.6");
        // Each command prints one screen line, and a refused click prints its message first, so
        // index 2 is the refusal and index 3 the screen after it.
        Assert.Equal("Start | Start x=-53 locked | Exit x=-53 locked | Settings x=-53 locked | Music shown alpha 0.53 On", lines[1]);
        Assert.Equal("Settings takes no clicks now", lines[2]);
        Assert.Equal("Start | Start x=-100 on | Exit x=-100 on | Settings x=-100 on | Music shown alpha 1.00 On", lines[4]);
        Assert.Contains("Music hidden", lines[5]);
        Assert.StartsWith("Start | Start x=0 on | Exit x=0 on | Settings x=0 on | Music hidden", lines[6]);
    }

    [Fact]
    public void ExitQuits()
    {
        // Once quitting is set, Main stops reading, so the Settings command never runs.
        Assert.Equal(new[] { "quit" }, Play("Exit, Settings"));
    }

    [Fact]
    public void MusicTurnsTheSoundOffAndOn()
    {
        Assert.EndsWith("Off", Play("Settings, wait 0.6, Music").Last());
        Assert.Equal(0, SoundManager.Instance.GetComponent<AudioSource>().volume);
        var lines = Play("Settings, wait 0.6, Music, Music");
        Assert.Equal(new[] { "sound plays at volume 1" }, lines.Where(l => l.StartsWith("sound")));
        Assert.EndsWith("On", lines.Last());
        Assert.Equal(1, SoundManager.Instance.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TheDiscTurnsAtItsSpeedInTheLevelsDirection()
    {
        Assert.Contains("angle 10.0", Play("Start, wait 1").Last());
        // Boot clears Engine's objects on each Play while the prefs file stays, so the second run
        // opens level 4.
        PlayerPrefs.SetInt("Level", 4);
        Assert.Contains("angle -10.0", Play("Start, wait 1").Last());
    }

    [Fact]
    public void ShotsCountDownFlyUpAndStickToTheTurningDisc()
    {
        var lines = Play("Start, wait 0.7, Shoot, wait 1, Shoot, wait 1, Shoot, wait 0.1");
        Assert.Equal(3, lines.Count(l => l == "sound plays at volume 1"));
        Assert.Contains("balls 2 1 - | needles 16", lines.Last());
        // The first direct child of the canvas named Needle, the shot that the asserts below
        // expect to rise and then hang from the disc.
        var needle = Disc.parent.Find("Needle");
        float low = needle.position.y;
        Wait(0.4f);
        Assert.True(needle.position.y > low);
        Assert.Same(Disc, needle.parent);
        // The needle's angle minus the disc's turn is its place on the disc; it staying equal a
        // second later shows that it turns with the disc.
        double landed = Angle(needle) - Disc.eulerAngles.z;
        Wait(1);
        Assert.Equal(landed, Angle(needle) - Disc.eulerAngles.z, 3);
    }

    [Fact]
    public void ShotsAreIgnoredWithNoneLeftOrOnceTheLevelHasEnded()
    {
        var lines = Play(FiveShots + ", wait 0.5, Shoot");
        Assert.Equal(5, lines.Count(l => l.StartsWith("sound")));
        Assert.Contains("balls - - - | needles 19", lines.Last());
        lines = Play("Start, wait 0.7, Shoot, Shoot, wait 0.5, Shoot");
        Assert.Equal(2, lines.Count(l => l.StartsWith("sound")));
        Assert.Contains("balls 3 2 1 | needles 16", lines.Last());
        Assert.Contains("Lost", lines.Last());
    }

    [Fact]
    public void AShotThatTouchesANeedleLosesAndReplaysTheLevel()
    {
        var lines = Play("Start, wait 0.7, Shoot, Shoot, wait 0.5, wait 0.3, wait 1");
        Assert.Contains("Lost", lines);
        // The last three lines are the screens after the waits of 0.5, 0.3 and 1 seconds: lost,
        // still lost, then level 1 built afresh.
        Assert.EndsWith("| Lost | panel hidden", lines[^3]);
        Assert.Equal(lines[^3], lines[^2]);
        Assert.StartsWith("Main | level 1 | balls 5 4 3 | needles 14", lines.Last());
        // The last shot touches a needle after the shot before it has waited a second on the disc.
        Assert.Contains("Lost", Play(FourShots + ", wait 1.25, Shoot, wait 1"));
    }

    [Fact]
    public void PlacingEveryShotWinsAndLoadsTheNextLevel()
    {
        var lines = Play(WinLevel1);
        Assert.Contains("Win", lines);
        Assert.StartsWith("Main | level 2 | balls 5 4 3 | needles 15", lines.Last());
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void WinningLevel24ShowsTheFinalPanel()
    {
        PlayerPrefs.SetInt("Level", 24);
        var lines = Play(WinLevel24 + ", wait 1, wait 1, Exit");
        // The screens after the two one-second waits match, and Exit then prints quit.
        Assert.EndsWith("needles 28 | angle 62.5 | Win | panel shown", lines[^3]);
        Assert.Equal(lines[^3], lines[^2]);
        Assert.Equal("quit", lines.Last());
        Assert.All(GameObject.Find("Panel").GetComponent<TipPanel>().image, i => Assert.Equal(1, i.transform.localScale.y));
        Assert.StartsWith("Main | level 1 | balls 5 4 3 | needles 14", Play(WinLevel24 + ", wait 1, Restart, wait 0.1").Last());
    }

    [Fact]
    public void RightClickLogsTheNextLevelsData()
    {
        var lines = Play("Start, right, right");
        // Screen lines hold no colon, so only the logged lines are left.
        Assert.Equal(new[] { "1:14:5", "2:15:5" }, lines.Where(l => l.Contains(':')));
    }

    [Fact]
    public void TheSavedLevelOutlivesTheProgram()
    {
        Play(WinLevel1);
        Assert.StartsWith("Main | level 2", Play("Start").Last());
    }
}
