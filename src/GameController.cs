/*
 * Runs one play session. Start zeroes the per-run counters and starts two coroutines: one sends
 * the distance to the score display and to the endless best score, and one spawns a top obstacle
 * every 8 s when allowed. Each frame, Update looks up the current distance in GameModeData.obs to
 * switch MapGeneration's obstacle flags. While status is ing, it also turns the latest sound
 * sample from IOSInterfaces into a walk or a jump, and it advances the level timer. fail, win and
 * revive move status between ing, fail and win, and Monster reads status through instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Assigned only in Start, so other scripts can reach it only after this object's Start has
    /// run.
    /// </summary>
    public static GameController instance;

    public GameObject characterObj;

    public GameStatus status;
    public int score;
    public int deadTimes;

    public GameObject topObsPrefs;
    //時間
    public float time;
    //遊戲狀態
    public enum GameStatus
    {
        ing, fail, win, pause
    }

    void Start()
    {
        instance = this;
        status = GameStatus.ing;
        //开始计数分数
        StartCoroutine(scoreCounter());
        //游戏死过几次了
        deadTimes = 0;
        //同步时间
        Time.timeScale = 1;
        //重置地面ID
        Floor.idCounter = 0;
        // Static fields keep their values across scene loads, so both counters are zeroed here for
        // each new run.
        TopObs.genTopObsStep = 0;
        time = 0;
        //定时生产上升类障碍
        StartCoroutine(topObsGenCheck());
    }
    IEnumerator timeCounter()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.001f);
            time++;
        }
    }
    void Update()
    {

        if (characterObj != null)
        {
            // The distance is read from the Character every frame and used as an exact key into
            // the level's step table.
            int step = characterObj.GetComponent<Character>().getDistance();
            dealGameObsData(step);
        }

        // Sound only moves the character while playing; in fail, win or pause the pending sample
        // is not consumed and waits for the next ing frame.
        if (status == GameStatus.ing)
        {
            dbController();
        }

        // The timer runs in every status and scales with Time.timeScale; the display is no longer
        // refreshed after a win, so the shown time stops there.
        time += Time.deltaTime;
        if (status != GameStatus.win)
        {
            UIController.instance.updateTime(time);
        }

    }

    public void dbController()
    {
        // db is positive only after setDb has accepted a sample. Example with walkDb 0.216: a
        // sample giving db 0.20 walks, and one giving 0.30 jumps.
        float jumpDb = IOSInterfaces.instance.db;
        float walkDb = IOSInterfaces.instance.walkDb;
        Log.i("d w " + jumpDb + " " + walkDb);
        if (jumpDb > 0)
        {
            if (jumpDb < walkDb)
            {
                characterObj.GetComponent<Character>().walk();
            }
            else
            {
                characterObj.GetComponent<Character>().jump(1);
            }
        }
        // Setting -1 consumes the sample, so one sound causes one move rather than one move per
        // frame.
        IOSInterfaces.instance.db = -1;
    }

    /// <summary>
    /// 鼠标
    /// </summary>
    void mouseInput()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (Input.GetMouseButtonDown(0) && characterObj != null)
        {
            characterObj.GetComponent<Character>().walk();

        }
        if (Input.GetMouseButtonDown(1) && characterObj != null)
        {
            characterObj.GetComponent<Character>().jump(1);
        }
    }


    /// <summary>
    /// Each death while playing adds one to deadTimes; revive does not reset it.
    /// </summary>
    public void fail()
    {
        // Touching two pieces of a top row in one step reports two contacts for one death.
        if (status != GameStatus.ing)
        {
            return;
        }
        Log.i("Game Fail");
        //游戏死过几次了
        deadTimes++;
        // Setting fail ends scoreCounter and topObsGenCheck at their next loop check, unless
        // revive() sets ing before that check.
        status = GameStatus.fail;

        UIController.instance.showFailDialog();

        AudioManager.instance.audioSource.PlayOneShot(AudioManager.instance.onFail);

    }
    public void win()
    {
        Log.i("Win!");
        //游戏成功
        status = GameStatus.win;

        UIController.instance.showWinDialog();

        AudioManager.instance.audioSource.PlayOneShot(AudioManager.instance.onWin);
        //记录最高时间
        float best = LevelsHelper.getLevelTime(GameModeData.instance.level);
        // getLevelTime returns -1 when there is no record, so the else branch stores the first
        // clear. Example: with a best of 42.5, a time of 40.1 is stored, and a time of 45 keeps
        // 42.5.
        if (best > 0)
        {
            if (time < best)
            {
                LevelsHelper.setLevelTime(GameModeData.instance.level, time);
                UIController.instance.updateTime(time);
            }
        }
        else
        {
            LevelsHelper.setLevelTime(GameModeData.instance.level, time);
            UIController.instance.updateTime(time);
        }
    }
    IEnumerator fixTime()
    {
        yield return new WaitForSeconds(0.2f);
        UIController.instance.updateTime(LevelsHelper.getLevelTime(GameModeData.instance.level));
    }
    IEnumerator scoreCounter()
    {
        // Status is checked only after each 0.25 s wait; once a check finds fail the loop ends,
        // and revive() does not start it again.
        while (status != GameStatus.fail)
        {
            yield return new WaitForSeconds(0.25f);
            int dis = characterObj.GetComponent<Character>().getDistance();
            UIController.instance.updateScore(dis);

            if (GameModeData.instance.mode == GameModeData.GameMode.endless
                && dis > PlayerPrefs.GetInt("best_score", 0))
            {
                // Only endless runs write best_score, which MainUI shows on the menu.
                PlayerPrefs.SetInt("best_score", dis);
            }

        }
    }

    public void dealGameObsData(int steps)
    {
        GameModeData data = GameModeData.instance;
        Hashtable hs = data.obs;
        // Hashtable returns null for a missing key, so on most frames nothing changes and the
        // flags keep their last values.
        HashSet<GameModeData.GameObs> os = hs[steps] as HashSet<GameModeData.GameObs>;

        if (os != null)
        {
            string log = string.Empty + steps;
            // All three flags are cleared first, so a key turns off every type that is not in its
            // set. Example in endless mode: at step 160 monsters and tall floors are on; at 210
            // monsters go off and top obstacles come on.
            MapGeneration.instance.enableMonsterObs = false;
            MapGeneration.instance.enableTallObs = false;
            MapGeneration.instance.enableTopObs = false;
            foreach (GameModeData.GameObs obs in os)
            {
                if (obs == GameModeData.GameObs.obsMonster)
                {
                    log += " " + GameModeData.GameObs.obsMonster;
                    MapGeneration.instance.enableMonsterObs = true;
                }
                if (obs == GameModeData.GameObs.obsTall)
                {
                    log += " " + GameModeData.GameObs.obsTall;
                    MapGeneration.instance.enableTallObs = true;
                }
                if (obs == GameModeData.GameObs.obsTop)
                {
                    log += " " + GameModeData.GameObs.obsTop;
                    MapGeneration.instance.enableTopObs = true;
                }
            }
        }
    }
    IEnumerator topObsGenCheck()
    {
        while (status != GameStatus.fail)
        {
            // At most one top obstacle is spawned per 8 s, and only while none exists; TopObs
            // clears currentTopObs when all its pieces leave the camera.
            yield return new WaitForSeconds(8);
            int dis = characterObj.GetComponent<Character>().getDistance();
            if (MapGeneration.instance.enableTopObs && TopObs.currentTopObs == null)
            {
                genTopObs();
                TopObs.genTopObsStep = dis;
            }
        }
    }
    public void genTopObs()
    {
        GameObject obj = Instantiate(topObsPrefs);
        Vector2 npos = obj.transform.position;
        // The obstacle is spawned 12 units right of the character, at the prefab's own height
        // lowered by up to 0.5.
        npos.x = characterObj.transform.position.x + 12;
        npos.y -= Random.Range(0f, 0.5f);
        obj.transform.position = npos;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void revive()
    {

        //游戏继续
        characterObj.SetActive(true);
        Vector2 pos = new Vector2();
        //飞机移动到最新生产出来的地图上
        GameObject floor = MapGeneration.instance.lastSeenFloor;
        // Any monster on the landing floor is destroyed before the character is placed there.
        Destroy(floor.GetComponent<Floor>().monster);
        pos.x = floor.transform.position.x;
        // Puts the character one full character height above the floor's top edge. Example: a
        // floor 2 tall at y 0 and a character 1 tall give y = 1 + 0 + 1 = 2.
        pos.y = (floor.GetComponent<Renderer>().bounds.size.y / 2) + floor.transform.position.y + characterObj.GetComponent<Renderer>().bounds.size.y;
        characterObj.transform.position = pos;
        //状态继续
        status = GameStatus.ing;

        characterObj.GetComponent<Character>().reset();
        status = GameStatus.ing;

        //重置时间
        Time.timeScale = 1;
    }

    public void destroyFloor(GameObject floor)
    {
        if (floor != null)
        {
            Destroy(floor);
        }
    }



}
