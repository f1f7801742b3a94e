/*
 * Tests stage mode: the level menu, which levels open, failing, winning and how best times are
 * kept. A level opens once the level before it has a time saved through LevelsHelper. The clock
 * counts frames of 1/60 s, so screens and saved times can be predicted from frame counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests : Harness
{
    [Fact]
    public void StageMenuListsNineLevelsWithLockedOnesGrayAndQuits()
    {
        string screen = Run("click MainUI.stageMode", "show");
        for (int level = 1; level <= 9; level++)
        {
            // On a fresh start every level after the first is locked and drawn in 0.5 gray; the
            // first level has no color suffix.
            string gray = level > 1 ? " RGBA(0.500, 0.500, 0.500, 1.000)" : "";
            Assert.Contains($"ui Canvas/Level{level}/Title: 关卡 {level}{gray}\n", screen);
            Assert.Contains($"ui Canvas/Level{level}/BestTime: 最佳成绩:0.000{gray}\n", screen);
        }
        Assert.Contains("scene main", Run("click StageModeUIController.quit", "show"));
    }

    [Fact]
    public void OnlyAnOpenLevelStartsWithItsTableAndFinish()
    {
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 2");
        // Level 2 is locked, so asking for it leaves the stage menu showing.
        Assert.Contains("scene stage_mode_menu", Run("show"));
        string screen = Run("click StageModeUIController.levelGo 1", "frames 30", "show");
        Assert.Contains("ui Canvas/GameDes: 闯关模式 - 关卡 1", screen);
        // Thirty frames at 1/60 s put the clock at 0.5.
        Assert.Contains("ui Canvas/Time: 0.5", screen);
        Assert.DoesNotContain("Canvas/Score", screen);

        // Saving a time for level 1 opens level 2, which then shows without gray.
        LevelsHelper.setLevelTime(1, 12.5f);
        screen = Run("click UIController.quit", "click MainUI.stageMode", "show");
        Assert.Contains("ui Canvas/Level1/BestTime: 最佳成绩:12.500\n", screen);
        Assert.Contains("ui Canvas/Level2/Title: 关卡 2\n", screen);
        Assert.Contains("闯关模式 - 关卡 2", Run("click StageModeUIController.levelGo 2", "show"));
        // Level 2 has 400 steps and its own table keyed at 20, 80, 120 and 200.
        Assert.Equal(400, GameModeData.instance.maxSteps);
        Assert.Equal(new[] { 20, 80, 120, 200 }, GameModeData.instance.obs.Keys.Cast<int>().OrderBy(k => k));
    }

    [Fact]
    public void FailingInStageModeOffersNoReliveAndNoScore()
    {
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 1");
        Walk(3);
        // Failing in stage mode shows the fail dialog with no score and no relive.
        string screen = Run("frames 600", "show");
        Assert.Contains("ui Canvas/Fail\n", screen);
        Assert.DoesNotContain("Relive", screen);
        Assert.DoesNotContain("Fail/Score", screen);
    }

    [Fact]
    public void WinningShowsTheTimeAndOpensTheNextLevel()
    {
        Run("click MainUI.stageMode");
        Object.FindObjectOfType<StageModeUIController>().levelGo(1);
        // With maxSteps set to 0 before the first frame, one gap crossing and 300 frames, five
        // seconds, are expected to win the level.
        GameModeData.instance.maxSteps = 0;
        Run("frames 1");
        Walk(3);
        CrossGap();
        Run("frames 300");
        float time = GameController.instance.time;
        Assert.Contains("PlayOneShot onWin", Log);
        // The win dialog prints the time with three decimals, and that time is saved as level 1's
        // best.
        Assert.Contains("ui Canvas/Win/Time: " + time.ToString("F3"), Run("show"));
        Assert.Equal(time, LevelsHelper.getLevelTime(1));
        string screen = Run("click UIController.goStageModeMenu", "show");
        Assert.Contains("ui Canvas/Level1/BestTime: 最佳成绩:" + time.ToString("F3") + "\n", screen);
        // After the win, level 2 shows without gray.
        Assert.Contains("ui Canvas/Level2/Title: 关卡 2\n", screen);
    }

    [Fact]
    public void ALevelKeepsItsBestTime()
    {
        // After 59 frames the clock is just under one second. A saved 0.5 is better and stays,
        // while a saved 9 is worse and is replaced by the current time.
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 1", "frames 59");
        LevelsHelper.setLevelTime(1, 0.5f);
        GameController.instance.win();
        Assert.Equal(0.5f, LevelsHelper.getLevelTime(1));
        LevelsHelper.setLevelTime(1, 9);
        GameController.instance.win();
        Assert.Equal(GameController.instance.time, LevelsHelper.getLevelTime(1));
    }
}
