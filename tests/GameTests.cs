using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test is a new run of the host, with the scenes that example/ builds and its typed commands.
public class GameTests
{
    static string Run(params string[] lines) => lines.Select(Program.Run).Last();

    [Fact]
    public void RoundStartBuildsTheSavedSizeOnePieceAFrameUnderTheTop()
    {
        string screen = Program.Start();
        Assert.Contains("piece 0 (0, 1.5, 0)", screen);
        Assert.DoesNotContain("top", screen);
        Assert.Contains("top (0, 2.5, 0)", Run("wait 0.02"));
        PlayerPrefs.SetInt("moduleCount", 3);
        PlayerPrefs.SetInt("highscore3", 40);
        Assert.DoesNotContain("piece 1", Run("key R"));
        Assert.Contains("piece 1 (0, 3.5, 0)", Run("wait 0.02"));
        screen = Run("wait 0.04");
        Assert.Equal(3, Regex.Matches(screen, @"piece \d \(0, [\d.]+, 0\) \((-?(0|90|180|360)(, )?){3}\) (blue|green|yellow)").Count);
        Assert.Contains("piece 2 (0, 5.5, 0)", screen);
        Assert.Contains("top (0, 6.5, 0)", screen);
        Assert.Contains("text 3\n", screen);
        Assert.Contains("slider 3\n", screen);
        Assert.Contains("text 最佳得分: 40\n", screen);
    }
}
