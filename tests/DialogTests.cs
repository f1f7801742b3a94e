/*
 * Drives the fail, pause and win dialogs with the harness's commands: clicks by name, frames of
 * 1/60 s, then reads the printed screen and the log. Adding a number to the activity's ready
 * interstitials makes that ad ready, and its log line shows it was shown. A fall is reached by
 * walking at speed 3 for 600 frames, ten seconds of play.
 */
using UnityEngine;
using Xunit;

public class DialogTests : Harness
{
    /// <summary>
    /// This expects ten seconds at walking speed 3 to carry the plane into a gap. It returns the
    /// screen printed after those frames so callers can check the dialog.
    /// </summary>
    static string FallIntoTheGap()
    {
        Walk(3);
        return Run("frames 600", "show");
    }

    [Fact]
    public void ReviveComesBackOverTheLastFloorSeenUntilTheThirdDeath()
    {
        Run("click MainUI.endlessMode");
        FallIntoTheGap();
        GameObject floor = MapGeneration.instance.lastSeenFloor;
        floor.GetComponent<Floor>().generateMonster();
        GameObject monster = floor.GetComponent<Floor>().monster;
        // Reviving should leave no fail dialog, destroy the monster generated on the last floor
        // seen, and put the plane back over that floor within 0.1 units.
        Assert.DoesNotContain("Canvas/Fail", Run("click UIController.revive", "show"));
        Assert.True(monster == null);
        Assert.Equal(floor.transform.position.x, Plane.transform.position.x, 0.1f);
        // Half a second later play has resumed and the plane walks again.
        Run("frames 30");
        Assert.Equal(Character.CharacterStatus.walking, Plane.GetComponent<Character>().status);
        Assert.Equal(GameController.GameStatus.ing, GameController.instance.status);

        // Each fall takes a life: after the second fall the count reads 1, and after the third
        // there is only the bare fail dialog with no relive.
        Assert.Contains("Lives: 生命 x 1", FallIntoTheGap());
        Run("click UIController.revive");
        string screen = FallIntoTheGap();
        Assert.Contains("ui Canvas/Fail\n", screen);
        Assert.DoesNotContain("Relive", screen);
    }

    [Fact]
    public void ReviveWithAnAdReadyShowsItFirst()
    {
        Run("click MainUI.endlessMode");
        FallIntoTheGap();
        AndroidJavaObject.currentActivity.readyInterstitials.Add(2);
        // Ad 2 is ready, so revive shows it first, and the game is still running afterwards.
        Run("click UIController.revive");
        Assert.Contains("showInterstitialAds 2", Log);
        Assert.Equal(GameController.GameStatus.ing, GameController.instance.status);
    }

    [Fact]
    public void ReplayRestartsInTheSameModeThroughTheAdOnce()
    {
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 1", "frames 60");
        // Sixty frames make one second of play, and replay puts the stage clock back to 0.0 in the
        // same level.
        Assert.Contains("ui Canvas/Time: 0.0", Run("click UIController.replay", "show"));
        Assert.Contains("闯关模式 - 关卡 1", Run("show"));

        Run("click UIController.quit", "click MainUI.endlessMode");
        Walk(3);
        Run("frames 60");
        GameController before = GameController.instance;
        AndroidJavaObject.currentActivity.readyInterstitials.Add(1);
        // In endless mode, replay with ad 1 ready shows that ad and loads a new game, seen as a
        // new controller instance with score 0.
        Assert.Contains("Score: 0\n", Run("click UIController.replay", "show"));
        Assert.Contains("showInterstitialAds 1", Log);
        Assert.NotSame(before, GameController.instance);
        before = GameController.instance;
        // The ad's finish message must not start the game a second time, so the instance stays the
        // same.
        Run("native onAdsFinish 1", "frames 1");
        Assert.Same(before, GameController.instance);
    }

    [Fact]
    public void PauseMenuStopsTimeAndQuitGoesToTheMainMenu()
    {
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 1");
        Walk(2);
        string paused = Run("click UIController.showMenu", "show");
        float x = Plane.transform.position.x;
        Assert.Contains("ui Canvas/Menu", paused);
        // The whole screen is compared, so any change in position or text during the 60 paused
        // frames fails this check.
        Assert.Equal(paused, Run("frames 60", "show"));
        Assert.Equal(x, Plane.transform.position.x);
        Run("click UIController.hideMenue", "frames 60");
        Assert.True(Plane.transform.position.x > x);
        Assert.DoesNotContain("Canvas/Menu", Run("show"));
        // Quit from the game loads the main scene.
        Assert.Contains("scene main", Run("click UIController.quit", "show"));
    }

    [Fact]
    public void GoingToTheStageMenuAfterAWinShowsAnAdWhereOneIsReady()
    {
        Run("click MainUI.stageMode", "click StageModeUIController.levelGo 1");
        // Calling win directly skips play; with ad 3 ready, leaving for the stage menu shows it.
        GameController.instance.win();
        AndroidJavaObject.currentActivity.readyInterstitials.Add(3);
        Assert.Contains("scene stage_mode_menu", Run("click UIController.goStageModeMenu", "show"));
        Assert.Contains("showInterstitialAds 3", Log);
    }
}
