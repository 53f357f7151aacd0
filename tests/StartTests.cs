/*
 * Drives the game from a fresh install through its menu into the first map, then checks the shown
 * scene, the HUD text and the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartShowsTheMenuAndOpensAGameSceneWithItsHud()
    {
        Play.NewInstall();
        string menu = string.Join("\n", Play.Do("show"));
        Assert.Contains("scene 0", menu);
        Assert.Contains("pnlMain/btnSinglePlayer/Text: Single Player", menu);

        // The name typed into the input field is expected to reappear as the text of the HUD
        // settings button.
        string game = string.Join("\n", Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1",
            "click btnPlay", "wait 5", "show"));
        Assert.Contains("scene 1 Map1, panel pnlHud", game);
        Assert.Contains("pnlHud/btnSettings/Text: Ann", game);
        Assert.Equal(1, Application.loadedLevel);
        Play.NoExceptions();
    }
}
