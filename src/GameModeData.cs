/*
 * Holds the chosen mode, level, finish distance and obstacle table (step count to a set of
 * GameObs); the menus fill it and the game scene reads it. It is created on first access to the
 * class and kept across scene loads.
 */
using UnityEngine;
using System.Collections;

public class GameModeData : MonoBehaviour
{

    public static GameModeData instance;

    public GameMode mode;

    //最后通关距离
    public int maxSteps;

    public int level;
    //关卡障碍配置[key:步数]
    public Hashtable obs = new Hashtable();

    public enum GameMode
    {
        endless, //无尽之路
        stage, //关卡挑战
    }
    public enum GameObs
    {
        obsTall, obsMonster, obsTop
    }

    static GameModeData()
    {
        GameObject obj = new GameObject("GameModeData");
        instance = obj.AddComponent<GameModeData>();
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
