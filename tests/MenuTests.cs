/*
 * Covers the main menu and the program's outer interfaces: the first-launch guide, the native
 * bridge, analytics log lines and mistyped commands.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
    [Fact]
    public void MainMenuShowsBestScoreAndTheGuideOnTheFirstLaunchOnly()
    {
        string first = Run("show");
        Assert.Contains("ui Canvas/BestScore: 最好成绩:0", first);
        Assert.Contains("ui Canvas/Guide", first);
        Assert.DoesNotContain("Guide", Run("click MainUI.hideGuide", "show"));
        // The hidden guide stays away after a restart, so the choice is kept in the saved values.
        Restart();
        Assert.DoesNotContain("Guide", Run("show"));
    }

    [Fact]
    public void NativeBridgeRegistersWithTheActivityAndTakesItsMessages()
    {
        Assert.Equal("IOSInterfaces", AndroidJavaObject.currentActivity.registeredName);
        Run("native setDb 100");
        Assert.Contains("this.db:0.25", Log);
    }

    [Fact]
    public void AnalyticsStartsAndReportsLevelsPauseResumeAndQuit()
    {
        // Analytics calls leave traces only in the log, so each expected line is searched for
        // there.
        Run("gui StartLevel", "gui FinishLevel", "pause", "resume", "quit");
        foreach (string line in new[] { "StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY XiaoMi", "StartWithAppKeyAndChannelId app key App Store",
            "SetLogEnabled True", "GA.StartLevel your level name", "GA.FinishLevel your level name", "onPause", "onResume", "onKillProcess" })
        {
            Assert.Contains(line, Log);
        }
    }

    [Fact]
    public void MistypedCommandsAreAnsweredAndTheProgramGoesOn()
    {
        // Each of the four bad commands prints one answer line, and the menu still shows
        // afterwards.
        Assert.Equal(4, Run("jump", "click MainUI.fly", "native noSuchMessage 1", "gui NoSuchButton").Trim().Split('\n').Length);
        Assert.Contains("最好成绩:0", Run("show"));
    }
}
