/*
 * Checks endless play end to end: the obstacle table, voice levels sent as native setDb messages,
 * the plane's movement, floors made and removed, obstacles, failing and saved settings. Each test
 * boots a fresh program through the harness, drives it with commands, and reads components
 * straight off the live objects. Body and Status are shorthands for the plane's rigidbody and
 * character state. Time advances only in frames of 1/60 s, so 60 frames make one second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Harness
{
    static Rigidbody2D Body => Plane.GetComponent<Rigidbody2D>();
    static Character.CharacterStatus Status => Plane.GetComponent<Character>().status;

    [Fact]
    public void EndlessModeFillsItsTableAndOpensTheGameWithTheScore()
    {
        string screen = Run("click MainUI.endlessMode", "show");
        // Endless mode's table keys the obstacle sets by step, at 80, 120, 160 and 210.
        Assert.Equal(new[] { 80, 120, 160, 210 }, GameModeData.instance.obs.Keys.Cast<int>().OrderBy(k => k));
        Assert.Contains("ui Canvas/GameDes: 无尽模式", screen);
        Assert.Contains("ui Canvas/Score: 0", screen);
        Assert.DoesNotContain("Canvas/Time", screen);
        // The plane starts visible at (-5, -2), with a score and no clock.
        Assert.Contains("seen Plane (-5.00, -2.00)", screen);
    }

    [Fact]
    public void VoiceLevelsDoNothingWalkJumpAndLift()
    {
        // A level of 60 for half a second leaves the plane still; 80 starts a walk and 100 a jump.
        Run("click MainUI.endlessMode", "native setDb 60", "frames 30");
        Assert.Equal(0, Body.velocity.x);
        Run("native setDb 80");
        Assert.Equal(Character.CharacterStatus.walking, Status);
        Assert.True(Body.velocity.x > 0);
        Run("native setDb 100");
        Assert.Equal(Character.CharacterStatus.jumping, Status);
        float rising = Body.velocity.y;
        // A second 100 during the jump adds upward speed to the first.
        Run("native setDb 100");
        Assert.True(Body.velocity.y > rising);
        Assert.Contains("PlayOneShot onJump", Log);
    }

    [Fact]
    public void PlayFollowsTheCameraMakesFloorsAheadRemovesThoseBehindAndSavesTheBestScore()
    {
        Run("click MainUI.endlessMode");
        Walk(4);
        // At walk speed 4, three gap crossings go far enough that the floor last seen after the
        // first crossing has been removed.
        CrossGap();
        GameObject left = MapGeneration.instance.lastSeenFloor;
        CrossGap();
        CrossGap();
        Assert.True(left == null);
        Assert.Equal(Plane.transform.position.x + 4, Object.FindObjectOfType<FollowCamera>().transform.position.x, 0.2f);
        // Floors are taken in order of their left edge, leaving out the leftmost one. Zip pairs
        // each floor with the one before it, so each gap is a floor's left edge minus its
        // predecessor's right edge, and it must lie between 2 and about 6 units.
        var floors = EngineLoop.objects.Where(o => o.tag == "Floor").Select(o => o.GetComponent<Collider2D>().bounds).OrderBy(b => b.min.x).Skip(1).ToList();
        Assert.All(floors.Skip(1).Zip(floors, (b, a) => b.min.x - a.max.x), gap => Assert.InRange(gap, 2, 6.01f));
        Assert.True(floors.Last().min.x > Plane.transform.position.x);
        int score = int.Parse(UIController.instance.scoreText.text);
        // The score shown trails the plane's distance by at most 2, and it has been saved as the
        // best score.
        Assert.InRange(score, Plane.GetComponent<Character>().getDistance() - 2, Plane.GetComponent<Character>().getDistance());
        Assert.Equal(score, PlayerPrefs.GetInt("best_score"));
    }

    [Fact]
    public void TheObstacleTableSwitchesOnlyAtItsSteps()
    {
        Run("click MainUI.endlessMode");
        // Steps 160 and 161 fall in the same row, so 161 leaves monsters and tall obstacles on and
        // the top row off; 210 starts the next row.
        GameController.instance.dealGameObsData(160);
        GameController.instance.dealGameObsData(161);
        Assert.True(MapGeneration.instance.enableMonsterObs && MapGeneration.instance.enableTallObs && !MapGeneration.instance.enableTopObs);
        GameController.instance.dealGameObsData(210);
        Assert.True(!MapGeneration.instance.enableMonsterObs && MapGeneration.instance.enableTallObs && MapGeneration.instance.enableTopObs);
    }

    [Fact]
    public void ObstaclesAppearMonstersMoveAndTheWallRemovesThem()
    {
        // Calling endlessMode directly, with no frame run, lets the test replace the step 0 row
        // before the first floors are made.
        Object.FindObjectOfType<MainUI>().endlessMode();
        GameModeData.instance.obs[0] = new HashSet<GameModeData.GameObs> { GameModeData.GameObs.obsMonster, GameModeData.GameObs.obsTall };
        Run("frames 2");
        Assert.True(MapGeneration.instance.lastFloor.transform.lossyScale.y > 1);
        GameObject monster = MapGeneration.instance.firstFloor.GetComponent<Floor>().monster;
        // The monster starts at x 5 and is left of 4 after one second, so it has moved more than a
        // unit.
        Assert.Equal(5, monster.transform.position.x, 0.1f);
        Run("frames 60");
        Assert.True(monster.transform.position.x < 4);

        GameModeData.instance.obs[0] = new HashSet<GameModeData.GameObs> { GameModeData.GameObs.obsTop };
        // Replay keeps the edited table. 480 frames are eight seconds, enough for a top row to
        // appear 12 units ahead of the plane with 10 to 19 pieces.
        Run("click UIController.replay", "frames 480");
        Assert.True(TopObs.currentTopObs != null);
        Assert.Equal(Plane.transform.position.x + 12, TopObs.currentTopObs.transform.position.x);
        Assert.InRange(TopObs.currentTopObs.GetComponent<TopObs>().obsObjs.Count, 10, 19);

        monster = Object.Instantiate(MapGeneration.instance.monsterPrefs);
        // A monster placed at x -8.5, behind the plane's start at -5, is gone within one second.
        monster.transform.position = new Vector3(-8.5f, -2);
        Run("frames 60");
        Assert.True(monster == null);
    }

    [Fact]
    public void FallingIntoAGapFailsWithTheFailDialogAndTheBestScoreStays()
    {
        Run("click MainUI.endlessMode");
        Walk(3);
        Run("frames 600");
        string screen = Run("show");
        Assert.Contains("PlayOneShot onFail", Log);
        Assert.Contains("ui Canvas/Fail/Score: ", screen);
        Assert.Contains("ui Canvas/Fail/Relive/Lives: 生命 x 2", screen);
        int best = PlayerPrefs.GetInt("best_score");
        Assert.True(best > 9);
        Assert.Contains("最好成绩:" + best, Run("click UIController.quit", "show"));
        Restart();
        Assert.Contains("最好成绩:" + best, Run("show"));
    }

    [Fact]
    public void TouchingAMonsterOrJumpingIntoATopRowFailsWalkingUnderItDoesNot()
    {
        Run("click MainUI.endlessMode");
        GameObject monster = Object.Instantiate(MapGeneration.instance.monsterPrefs);
        // A monster two units ahead of the plane costs one death within a second.
        monster.transform.position = new Vector3(-3, -2);
        Run("frames 60");
        Assert.Equal(1, GameController.instance.deadTimes);

        Run("click UIController.replay");
        GameController.instance.genTopObs();
        Run("frames 1");
        // The top row is moved to x -8, so the plane can walk under it at speed 2 without failing.
        // A jump at level 100 then reaches it.
        TopObs.currentTopObs.transform.position = new Vector3(-8, TopObs.currentTopObs.transform.position.y);
        Walk(2);
        Run("frames 60");
        Assert.Equal(GameController.GameStatus.ing, GameController.instance.status);
        Run("native setDb 100", "frames 30");
        // Failing pauses the game and offers a relive with two lives left.
        Assert.Equal(GameController.GameStatus.pause, GameController.instance.status);
        Assert.Contains("ui Canvas/Fail/Relive/Lives: 生命 x 2", Run("show"));
    }

    [Fact]
    public void SensitivityIsSavedAndRaisesTheThresholdsAlsoOnTheNextRun()
    {
        // Slider value 2 raises the thresholds, so level 100 only walks and horizontal speed is
        // still 0 after ten frames.
        Run("click MainUI.endlessMode", "slide 2", "native setDb 100", "frames 10");
        Assert.Equal(0, Body.velocity.x);
        Assert.Equal(Character.CharacterStatus.walking, Status);
        Restart();
        Run("click MainUI.endlessMode", "native setDb 100", "frames 10");
        Assert.Equal(0, Body.velocity.x);
        // After a restart the saved sensitivity still holds, and the walk threshold reads 34.
        Assert.Equal(34, IOSInterfaces.instance.beginWalkDb);
    }

    [Fact]
    public void NativeTuningChangesTheThresholdAndTheForces()
    {
        // Lowering the walk threshold to 30 makes level 100 walk instead of jump.
        Run("click MainUI.endlessMode", "native setWalkDb 30", "native setDb 100");
        Assert.Equal(Character.CharacterStatus.walking, Status);
        float walked = Body.velocity.x;
        Run("native setWalkRate 100", "native setDb 100");
        // Speed after the second send is three times the speed after the first, so at walk rate
        // 100 the second push is twice the first; the comparison uses 3 decimal places.
        Assert.Equal(3 * walked, Body.velocity.x, 3);
        Run("native setGravityRate 100", "native setWalkDb 10", "native setDb 100", "native setDb 100");
        // A gravity rate sent as 100 is read back as 1.
        Assert.Equal(1, IOSInterfaces.instance.gravityRate);
        // These last messages are checked only by the harness's final check that the log holds no
        // exception.
        Run("native setWalkRate 50", "native setGravityRate 300");
    }
}
