/*
 * Checks the game through the same text the host prints: each test starts with Program.Start,
 * feeds typed lines through Run and asserts on substrings and patterns of the last screen. Saved
 * prefs are read and written directly to set up sizes and records and to check what a round saved.
 * Timings are counted in 0.02 s frames, so a wait of 0.1 is 5 frames. Engine state is static and
 * shared, which is why every test begins with Program.Start; xUnit runs the tests of one class one
 * at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test is a new run of the host, with the scenes that example/ builds and its typed commands.
public class GameTests
{
    /// <summary>
    /// Matches the camera line when x prints 0 and z prints -10, at any height; a shake moves the
    /// camera off this pattern.
    /// </summary>
    const string CameraAtRest = @"Camera \(0, [-\d.]+, -10\)";

    /// <summary>
    /// Runs the lines in order and keeps only the last screen; with no lines it returns an empty
    /// string.
    /// </summary>
    static string Run(params string[] lines) => lines.Aggregate("", (screen, line) => Program.Run(line));

    [Fact]
    public void RoundStartBuildsTheSavedSizeOnePieceAFrameUnderTheTop()
    {
        string screen = Program.Start();
        Assert.Contains("piece 0 (0, 1.5, 0)", screen);
        // The first screen shows piece 0 but no top yet; the top appears one frame later.
        Assert.DoesNotContain("top", screen);
        Assert.Contains("top (0, 2.5, 0)", Run("wait 0.02"));
        // Set before R, so the restarted round reads size 3 and a record of 40 for that size.
        PlayerPrefs.SetInt("moduleCount", 3);
        PlayerPrefs.SetInt("highscore3", 40);
        Assert.DoesNotContain("piece 1", Run("key R"));
        Assert.Contains("piece 1 (0, 3.5, 0)", Run("wait 0.02"));
        screen = Run("wait 0.04");
        // Three pieces at x 0 and z 0, each turned by whole quarter turns and coloured from the
        // prefabs.
        Assert.Equal(3, Regex.Matches(screen, @"piece \d \(0, [\d.]+, 0\) \((-?(0|90|180|360)(, )?){3}\) (blue|green|yellow)").Count);
        Assert.Contains("piece 2 (0, 5.5, 0)", screen);
        Assert.Contains("top (0, 6.5, 0)", screen);
        Assert.Contains("text 3\n", screen);
        Assert.Contains("slider 3\n", screen);
        Assert.Contains("text 最佳得分: 40\n", screen);
    }

    [Fact]
    public void SliderSavesTheSizeForTheNextRoundAndSizeZeroStillBuildsOnePiece()
    {
        Program.Start();
        // The text shows 5.7, but the saved size is 5.
        Assert.Contains("text 5.7\n", Run("slider 5.7"));
        Assert.Equal(5, PlayerPrefs.GetInt("moduleCount"));
        // Pieces stand 2 apart from 1.5, so the fifth is at 1.5 + 4 × 2 = 9.5.
        Assert.Contains("piece 4 (0, 9.5, 0)", Run("key R", "wait 0.2"));
        string screen = Run("slider 0", "key R", "wait 0.2");
        Assert.Contains("top (0, 2.5, 0)", screen);
        Assert.Single(Regex.Matches(screen, "piece"));
    }

    [Fact]
    public void ClickScoresShakesLeavesParticlesForASecondAndWaitsOutTheCooldown()
    {
        Program.Start();
        string screen = Run("slider 3", "key R", "wait 0.1", "click 0");
        Assert.Contains("text <b>分数:  </b>10\n", screen);
        Assert.Contains("particles 1", screen);
        // Three pieces less the clicked one leave numbers 0 and 1.
        Assert.DoesNotContain("piece 2", screen);
        Assert.DoesNotMatch(CameraAtRest, screen);
        Assert.Matches(CameraAtRest, Run("wait 0.1"));
        // Frames since the first click: 5 + 17 + 1 = 23, or 0.46 s, inside the 0.5 s cooldown, so
        // no score. The next click comes at 23 + 2 + 1 = 26 frames, 0.52 s, and counts.
        Assert.Contains("text <b>分数:  </b>10\n", Run("wait 0.34", "click 0"));
        screen = Run("wait 0.04", "click 0");
        Assert.Contains("text <b>分数:  </b>20\n", screen);
        Assert.Contains("particles 2", screen);
        // The first particles are now over 1 s old and gone; the second remain.
        Assert.Contains("particles 1", Run("wait 0.5"));
    }

    [Fact]
    public void HoveredPieceIsRedWhileClicksAreBlockedWhiteAfterAndGetsItsColourBack()
    {
        Program.Start();
        // Records piece 0's own colour right after a click starts the cooldown.
        string colour = Regex.Match(Run("slider 2", "key R", "wait 0.1", "click 1"), @"piece 0 .* (\w+)\n").Groups[1].Value;
        Assert.Matches(@"piece 0 .* red\n", Run("hover 0"));
        Assert.Matches(@"piece 0 .* white\n", Run("wait 0.5"));
        Assert.Matches($@"piece 0 .* {colour}\n", Run("hover"));
    }

    [Fact]
    public void BestScoreIsSavedPerSizeFrozenAfterGameOverAndShownNextRound()
    {
        Program.Start();
        Run("slider 2", "key R", "wait 0.1", "click 0");
        Assert.Equal(10, PlayerPrefs.GetInt("highscore2"));
        // After the top lands, a later click changes neither the final score nor the record.
        Assert.Contains("text 分数: 10\n", Run("fall top", "wait 0.5", "click 0"));
        Assert.Equal(10, PlayerPrefs.GetInt("highscore2"));
        Assert.Contains("text 最佳得分: 10\n", Run("wait 3"));
        // Records are kept per size, so size 1 has none.
        Assert.Equal(0, PlayerPrefs.GetInt("highscore1"));
        // A GameManager that starts before its LevelGeneration still reads the saved size's record.
        GameManager early = new GameObject("Early").AddComponent<GameManager>();
        // Marked as a prefab, it is never started, so the GameManager runs beside a
        // LevelGeneration that has not started.
        early.levelGeneration = new GameObject("Unstarted") { prefab = true }.AddComponent<LevelGeneration>();
        early.scoreText = new GameObject("Score").AddComponent<Text>();
        early.highScore = new GameObject("Best").AddComponent<Text>();
        Run("wait 0.02");
        Assert.Equal("最佳得分: 10", early.highScore.text);
    }

    [Fact]
    public void OnlyTheTopOnTheGroundEndsTheRoundOnceAndRestartsAfterThreeSeconds()
    {
        Program.Start();
        // A piece that is not the top landing on the ground keeps the round going, with the
        // in-play score text.
        Assert.Contains("text <b>分数:  </b>", Run("slider 2", "key R", "wait 0.1", "fall 0"));
        string screen = Run("click 0", "fall top");
        // Only the final score text prints, so the play UI is hidden.
        Assert.StartsWith("scene FinalScene\ntext 分数: 10\nCamera", screen);
        Assert.DoesNotMatch(CameraAtRest, Run("wait 0.5"));
        // Frames since the first landing: 25 + 1 + 1 + 122 = 149, or 2.98 s, and the game is still
        // over; the second landing did not restart the count. The next frame, at 3 s, starts a new
        // round.
        Assert.StartsWith("scene FinalScene\ntext 分数: 10\n", Run("click 0", "fall top", "wait 2.44"));
        Assert.Contains("text <b>分数:  </b>0\n", Run("wait 0.02"));
    }

    [Fact]
    public void RAndReturnRestartTheRound()
    {
        Program.Start();
        Assert.Contains("text <b>分数:  </b>10\n", Run("wait 0.1", "click 0"));
        Assert.Contains("text <b>分数:  </b>0\n", Run("key R"));
        Assert.Contains("text <b>分数:  </b>10\n", Run("wait 0.1", "click 0"));
        Assert.Contains("text <b>分数:  </b>0\n", Run("key Return"));
    }

    [Fact]
    public void KeyboardMovesAndTurnsTheCameraAndAboveTheTopOnlyDown()
    {
        Program.Start();
        // One second of full Vertical input lifts the camera from 3 to 4.5 without turning it;
        // Horizontal turns it by -60 degrees.
        Assert.Contains("Camera (0, 4.5, -10) (0, 0, 0)", Run("axis Vertical 1 1"));
        Assert.Contains("Camera (0, 4.5, -10) (0, -60, 0)", Run("axis Horizontal 1 1"));
        // Placed up here, the camera ignores upward input but still moves down 1.5.
        GameObject.Find("Camera").transform.position = new Vector3(0, 201, -10);
        Assert.Contains("Camera (0, 201, -10)", Run("axis Vertical 1 1"));
        Assert.Contains("Camera (0, 199.5, -10)", Run("axis Vertical -1 1"));
    }

    [Fact]
    public void CameraButtonsRepeatEveryFrameUntilNothingPressed()
    {
        Program.Start();
        Assert.Contains("Camera (0, 4.56, -10) (0, 0, 0)", Run("button UpPressed", "wait 1", "button NothingPressed"));
        // The closing wait 1 leaves the angle at 62.4, so NothingPressed stopped the turn.
        Assert.Contains("Camera (0, 4.56, -10) (0, 62.4, 0)", Run("button LeftPressed", "wait 1", "button NothingPressed", "wait 1"));
    }

    [Fact]
    public void HoverZonesEaseUpToTheirCapAndCoastToAStop()
    {
        Program.Start();
        Transform center = GameObject.Find("RotationCenter").transform;
        // After 2 s, each further frame turns the centre 1 degree and lifts it 0.1, the caps the
        // next asserts check.
        Run("enter TurnLeft", "enter MoveUp", "wait 2");
        Vector3 position = center.position, angles = center.rotation.eulerAngles;
        Run("wait 0.02");
        Assert.Equal(angles.y + 1, center.rotation.eulerAngles.y, 3);
        Assert.Equal(position.y + 0.1f, center.position.y, 3);
        angles = center.rotation.eulerAngles;
        Run("leave TurnLeft");
        // The frame that leaves still turns 0.986 degrees, easing down rather than stopping.
        Assert.Equal(angles.y + 0.986f, center.rotation.eulerAngles.y, 3);
        string stopped = Run("leave MoveUp", "wait 3");
        // Once everything has coasted to a stop, a further second changes nothing.
        Assert.Equal(stopped, Run("wait 1"));
    }

    [Fact]
    public void MenuCameraSpinsAndRises()
    {
        Program.Start();
        // ToSkip's load frame plus 50 waited frames make 1.02 s: rising 0.5 a second gives 0.51,
        // and turning 10 degrees a second gives 10.2.
        Assert.Contains("Camera (0, 0.51, 0) (0, 10.2, 0)", Run("button ToSkip", "wait 1"));
    }

    [Fact]
    public void HomeLoadsTheRound()
    {
        Program.Start();
        Assert.StartsWith("scene Menu", Run("button ToSkip"));
        Assert.StartsWith("scene FinalScene", Run("button Home"));
    }

    [Fact]
    public void SkipShowsTheToast()
    {
        Program.Start();
        // IsToSkip is static and outlives runs, so it is cleared first.
        LevelGeneration.IsToSkip = false;
        StringWriter output = new StringWriter();
        // Debug.Log writes to the console, so redirecting the console captures the toast.
        Console.SetOut(output);
        Run("button SkipBtn");
        Assert.Contains("暂无广告!!!\n", output.ToString());
        Assert.True(LevelGeneration.IsToSkip);
    }

    [Fact]
    public void ToSkipOpensTheMenuAtTheNextSizeAndWrapsAfterSeven()
    {
        Program.Start();
        // From the default size 1, ToSkip opens the menu at size 2; from size 7 it wraps to 1 and
        // saves that.
        Assert.Contains("scene Menu\ntext 2\nslider 2\n", Run("button ToSkip"));
        Assert.Contains("scene Menu\ntext 1\nslider 1\n", Run("slider 7", "button ToSkip"));
        Assert.Equal(1, PlayerPrefs.GetInt("moduleCount"));
    }
}
