/*
 * Main menu. It shows the saved endless best score and shows the guide on first launch. Before
 * loading the game scene, it fills GameModeData with the endless obstacle table.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainUI : MonoBehaviour {

    public Text scoreText;
    public GameObject guide;

	void Start () {

        //最好成绩
        scoreText.text = "最好成绩:"+PlayerPrefs.GetInt("best_score", 0);
        //初始化接口
        IOSInterfaces instance = IOSInterfaces.instance;
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "XiaoMi");

        // guide_show_times is set to 1 before the guide is shown, so the guide appears only on the
        // first launch; hideGuide closes it.
        if (PlayerPrefs.GetInt("guide_show_times", 0) < 1)
        {
            PlayerPrefs.SetInt("guide_show_times", 1);
            showGuide();
        }
    }
    
    /// <summary>
    /// 无尽模式
    /// </summary>
    public void endlessMode()
    {
        GameModeData instance = GameModeData.instance;
        instance.mode = GameModeData.GameMode.endless;

        // Clear is needed because Hashtable.Add throws on an existing key. The endless table
        // builds up: monsters from step 80, tall floors from 120, both from 160, and tall floors
        // with top obstacles from 210.
        instance.obs.Clear();
        HashSet<GameModeData.GameObs> step80 = new HashSet<GameModeData.GameObs>();
        step80.Add(GameModeData.GameObs.obsMonster);
        instance.obs.Add(80, step80);

        HashSet<GameModeData.GameObs> step120 = new HashSet<GameModeData.GameObs>();
        step120.Add(GameModeData.GameObs.obsTall);
        instance.obs.Add(120, step120);

        HashSet<GameModeData.GameObs> step160 = new HashSet<GameModeData.GameObs>();
        step160.Add(GameModeData.GameObs.obsTall);
        step160.Add(GameModeData.GameObs.obsMonster);
        instance.obs.Add(160, step160);

        HashSet<GameModeData.GameObs> step210 = new HashSet<GameModeData.GameObs>();
        step210.Add(GameModeData.GameObs.obsTall);
        step210.Add(GameModeData.GameObs.obsTop);
        instance.obs.Add(210, step210);

        // GameModeData survives this scene load, so the values set above reach the game scene.
        Application.LoadLevel("game");
    }

    public void stageMode()
    {
        Application.LoadLevel("stage_mode_menu");
    }

    public void showGuide()
    {
        guide.SetActive(true);
    }
    public void hideGuide()
    {
        guide.SetActive(false);
    }


}
