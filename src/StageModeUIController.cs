/*
 * Stage select menu. levelGo refuses a level until the previous level has a saved time; then
 * levelConfig writes mode stage, the level number, the obstacle table and maxSteps into
 * GameModeData before the game scene loads. During play, GameController switches obstacle types
 * only when the distance equals a table key exactly, and MapGeneration places the win flag once
 * the distance reaches maxSteps. Each key's set replaces the one before it, so a type missing from
 * the set is turned off.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageModeUIController : MonoBehaviour
{

    void Start()
    {
        // Reading instance triggers the IOSInterfaces static constructor, which creates its object
        // while this menu is open.
        IOSInterfaces instance = IOSInterfaces.instance;

    }

    //============

    public void levelGo(int level)
    {
        // Level 1 is always open; level n needs a saved time for level n - 1, the same rule
        // StadeModeMenuLevel uses to gray out entries.
        if (level > 1 && LevelsHelper.getLevelTime(level - 1) < 0)
        {
            return;
        }
        levelConfig(level);
        Application.LoadLevel("game");
    }
    public void levelConfig(int level)
    {
        // level is set before the switch, so a level without a case keeps the mode, table and
        // maxSteps of the last configuration.
        GameModeData.instance.level = level;
        switch (level)
        {
            // Level 1: plain floors up to step 59, monsters only from 60 to 99, tall floors only
            // from 100 to 149, both from 150, and the finish floor at 200. Top obstacles never
            // appear.
            case 1:
                {
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;
                    // Each case clears the table first because Hashtable.Add throws on a key that
                    // is already present.
                    instance.obs.Clear();

                    //第60步,怪兽撞人1
                    HashSet<GameModeData.GameObs> step60 = new HashSet<GameModeData.GameObs>();
                    step60.Add(GameModeData.GameObs.obsMonster);
                    // A key takes effect only if the distance equals it in some frame; a distance
                    // that jumps past a key never applies that key's set.
                    instance.obs.Add(60, step60);

                    //第100步,柱子障碍
                    HashSet<GameModeData.GameObs> step100 = new HashSet<GameModeData.GameObs>();
                    step100.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(100, step100);
                    //第150步,怪兽障碍与柱子障碍交杂
                    HashSet<GameModeData.GameObs> step150 = new HashSet<GameModeData.GameObs>();
                    step150.Add(GameModeData.GameObs.obsMonster);
                    step150.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(150, step150);

                    // Between the last key and maxSteps, the last set stays active; the win flag
                    // goes on the first floor generated at or past maxSteps.
                    instance.maxSteps = 200;
                }
                break;
            // Level 2: monsters from step 20; at 80 top obstacles replace monsters; at 120 both
            // are on; all three types from 200; finish at 400. Tall floors stay off until 200.
            case 2:
                {
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;
                    instance.obs.Clear();
                    //第20步,障碍1
                    HashSet<GameModeData.GameObs> step20 = new HashSet<GameModeData.GameObs>();
                    step20.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(20, step20);

                    //第80步,障碍，上升障碍
                    HashSet<GameModeData.GameObs> step80 = new HashSet<GameModeData.GameObs>();
                    // An obsTop entry only allows spawning; GameController still spawns at most
                    // one top obstacle every 8 s, and only while none exists.
                    step80.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(80, step80);
                    //第120步,怪兽障碍
                    HashSet<GameModeData.GameObs> step120 = new HashSet<GameModeData.GameObs>();
                    step120.Add(GameModeData.GameObs.obsMonster);
                    step120.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(120, step120);
                    //第200步,障碍1，障碍2，障碍3
                    HashSet<GameModeData.GameObs> step200 = new HashSet<GameModeData.GameObs>();
                    step200.Add(GameModeData.GameObs.obsMonster);
                    step200.Add(GameModeData.GameObs.obsTop);
                    step200.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(200, step200);

                    // maxSteps grows with the level: 200, 400, 600, 600, 1000, 1500, then 2000 for
                    // levels 7 to 9.
                    instance.maxSteps = 400;
                }
                break;
            case 3:
                {//20步,障碍2
                    //100步,障碍2与障碍3
                    //200步,障碍1
                    //400步,障碍1与障碍2
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    // At 200 the set holds only monsters, so tall floors and top obstacles stop
                    // until 400 brings tall floors back; the finish is at 600.
                    HashSet<GameModeData.GameObs> step20 = new HashSet<GameModeData.GameObs>();
                    step20.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(20, step20);

                    HashSet<GameModeData.GameObs> step100 = new HashSet<GameModeData.GameObs>();
                    step100.Add(GameModeData.GameObs.obsTop);
                    step100.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(100, step100);

                    HashSet<GameModeData.GameObs> step200 = new HashSet<GameModeData.GameObs>();
                    step200.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(200, step200);

                    HashSet<GameModeData.GameObs> step400 = new HashSet<GameModeData.GameObs>();
                    step400.Add(GameModeData.GameObs.obsMonster);
                    step400.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(400, step400);
                    instance.maxSteps = 600;
                }
                break;
            case 4:
                {//40步,障碍1与障碍2
                    //200步,障碍2
                    //300步,障碍1与障碍3
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    // Level 4: tall floors with monsters from step 40, tall floors only from 200,
                    // monsters with top obstacles from 300 (tall floors off), and the finish at
                    // 600.
                    HashSet<GameModeData.GameObs> step40 = new HashSet<GameModeData.GameObs>();
                    step40.Add(GameModeData.GameObs.obsTall);
                    step40.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(40, step40);

                    HashSet<GameModeData.GameObs> step200 = new HashSet<GameModeData.GameObs>();
                    step200.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(200, step200);

                    HashSet<GameModeData.GameObs> step300 = new HashSet<GameModeData.GameObs>();
                    step300.Add(GameModeData.GameObs.obsMonster);
                    step300.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(300, step300);
                    instance.maxSteps = 600;
                }
                break;
            // Level 5: top obstacles alone from step 20, monsters added at 300, then monsters
            // swapped for tall floors at 500; the finish is at 1000.
            case 5:
                {
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    //20步,障碍3
                    HashSet<GameModeData.GameObs> step20 = new HashSet<GameModeData.GameObs>();
                    step20.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(20, step20);
                    //300步,障碍三与障碍一
                    HashSet<GameModeData.GameObs> step300 = new HashSet<GameModeData.GameObs>();
                    step300.Add(GameModeData.GameObs.obsMonster);
                    step300.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(300, step300);
                    //500步,障碍2.3
                    HashSet<GameModeData.GameObs> step500 = new HashSet<GameModeData.GameObs>();
                    step500.Add(GameModeData.GameObs.obsTall);
                    step500.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(500, step500);
                    instance.maxSteps = 1000;
                }
                break;
            case 6: //20步,障碍2
                {
                    //200步,障碍1与障碍2
                    //800步,障碍3
                    //1000步,障碍1与障碍3
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    // Tall floors from 20 to 199, tall floors and monsters up to 799, top
                    // obstacles only up to 999, and monsters with top obstacles from 1000 to the
                    // finish at 1500.
                    HashSet<GameModeData.GameObs> step20 = new HashSet<GameModeData.GameObs>();
                    step20.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(20, step20);
                    HashSet<GameModeData.GameObs> step200 = new HashSet<GameModeData.GameObs>();
                    step200.Add(GameModeData.GameObs.obsTall);
                    step200.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(200, step200);

                    HashSet<GameModeData.GameObs> step800 = new HashSet<GameModeData.GameObs>();
                    step800.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(800, step800);

                    HashSet<GameModeData.GameObs> step1000 = new HashSet<GameModeData.GameObs>();
                    step1000.Add(GameModeData.GameObs.obsMonster);
                    step1000.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(1000, step1000);
                    instance.maxSteps = 1500;
                }
                break;
            case 7:
                {
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    //10步,障碍1与障碍3
                    //800步,障碍3
                    //1600步,障碍1与障碍3
                    instance.obs.Clear();
                    // Level 7: monsters and top obstacles from step 10, top obstacles alone from
                    // 800 to 1599, and both again from 1600. Tall floors never appear; the finish
                    // is at 2000.
                    HashSet<GameModeData.GameObs> step10 = new HashSet<GameModeData.GameObs>();
                    step10.Add(GameModeData.GameObs.obsMonster);
                    step10.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(10, step10);

                    HashSet<GameModeData.GameObs> step800 = new HashSet<GameModeData.GameObs>();
                    step800.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(800, step800);

                    HashSet<GameModeData.GameObs> step1600 = new HashSet<GameModeData.GameObs>();
                    step1600.Add(GameModeData.GameObs.obsMonster);
                    step1600.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(1600, step1600);
                    instance.maxSteps = 2000;
                }
                break;
            case 8:
                {
                    //10步,障碍1与障碍2
                    //1000步,障碍3
                    //1500步,障碍2与障碍3
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    // Level 8: tall floors and monsters from step 10, top obstacles alone from
                    // 1000, tall floors with top obstacles from 1500, and the finish at 2000.
                    HashSet<GameModeData.GameObs> step10 = new HashSet<GameModeData.GameObs>();
                    step10.Add(GameModeData.GameObs.obsTall);
                    step10.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(10, step10);

                    HashSet<GameModeData.GameObs> step1000 = new HashSet<GameModeData.GameObs>();
                    step1000.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(1000, step1000);

                    HashSet<GameModeData.GameObs> step1500 = new HashSet<GameModeData.GameObs>();
                    step1500.Add(GameModeData.GameObs.obsTall);
                    step1500.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(1500, step1500);
                    instance.maxSteps = 2000;
                }
                break;
            case 9:
                {
                    GameModeData instance = GameModeData.instance;
                    instance.mode = GameModeData.GameMode.stage;

                    instance.obs.Clear();
                    // Level 9: top obstacles from step 10, tall floors alone from 100, tall floors
                    // and top obstacles from 500, tall floors and monsters from 1000, and the
                    // finish at 2000.
                    HashSet<GameModeData.GameObs> step10 = new HashSet<GameModeData.GameObs>();
                    step10.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(10, step10);

                    HashSet<GameModeData.GameObs> step100 = new HashSet<GameModeData.GameObs>();
                    step100.Add(GameModeData.GameObs.obsTall);
                    instance.obs.Add(100, step100);
                    HashSet<GameModeData.GameObs> step500 = new HashSet<GameModeData.GameObs>();
                    step500.Add(GameModeData.GameObs.obsTall);
                    step500.Add(GameModeData.GameObs.obsTop);
                    instance.obs.Add(500, step500);

                    HashSet<GameModeData.GameObs> step1000 = new HashSet<GameModeData.GameObs>();
                    step1000.Add(GameModeData.GameObs.obsTall);
                    step1000.Add(GameModeData.GameObs.obsMonster);
                    instance.obs.Add(1000, step1000);
                    instance.maxSteps = 2000;
                }
                break;
            // Levels above 9 fall here and change only the level number set above.
            default:
                break;
        }
    }

    public void quit()
    {
        // Returns to the main menu scene.
        Application.LoadLevel("main");
    }

}
