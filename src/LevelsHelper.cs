/*
 * Stores each level's best time in PlayerPrefs under "Level-" plus the level number; a level with
 * no record reads as -1.
 */
using UnityEngine;
/// <summary>
/// 关卡记录
/// </summary>
public class LevelsHelper
{

    void Start()
    {
    }

    public static float getLevelTime(int level)
    {
        return PlayerPrefs.GetFloat("Level-" + level, -1);
    }

    public static void setLevelTime(int level, float time)
    {
        PlayerPrefs.SetFloat("Level-" + level, time);
    }
}
