/*
 * Saves the sensitivity slider in PlayerPrefs and applies it to the sound thresholds in
 * IOSInterfaces, both on Start and on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{

    public const string KEY_Sensitivity = "sensitivity";
	
    public Setting instance;
    public Slider slider;


    void Start()
    {
        instance = this;
        //初始化
        float value = PlayerPrefs.GetFloat(KEY_Sensitivity, 1);
        slider.value = value;
        setValue();
    }

    public void onSensitivityChange()
    {
        Log.i("onSensitivityChange:" + slider.value);
        PlayerPrefs.SetFloat(KEY_Sensitivity, slider.value);

        setValue();
    }

    //灵敏度变化时候
    public void setValue()
    {
        // Both thresholds scale together. A slider value of 2 gives walkDb 0.432 and beginWalkDb
        // 34, so setDb then needs a raw value above 136.
        IOSInterfaces.instance.walkDb = IOSInterfaces.defaltWalkDB * slider.value;
        IOSInterfaces.instance.beginWalkDb = IOSInterfaces.defaltBeginWalkDB * slider.value;
    }
}
