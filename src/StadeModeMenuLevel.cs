/*
 * Fills one stage-menu entry with its level title and saved best time, and grays it out while the
 * previous level has no record.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadeModeMenuLevel : MonoBehaviour
{
    public int level;
    public Text title;
    public Text bestTime;

    void Start()
    {
        title = transform.FindChild("Title").GetComponent<Text>();
        title.text = "关卡 " + level;

        bestTime = transform.FindChild("BestTime").GetComponent<Text>();
        //缓存关卡事件数据
        float best = LevelsHelper.getLevelTime(level);
        // A missing record reads as -1 and is shown as 0.000.
        if (best < 0)
        {
            best = 0;
        }
        bestTime.text = "最佳成绩:" + best.ToString("F3");

        if (level > 1 && LevelsHelper.getLevelTime(level - 1) < 0)
        {
            title.color = Color.gray;
            bestTime.color = Color.gray;
        }


    }

}
