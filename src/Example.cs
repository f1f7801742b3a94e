using Umeng;
using UnityEngine;

//使用事件统计
//该脚本需要挂载在场景内任意对象上，Scene中自带的ScriptHost对象为首选，请保证这个游戏对象始终会处于激活状态。否则会导致App Active数统计不到
public class Example : MonoBehaviour
{
	private  void Start()
	{
		//启动友盟统计，请修改 "app key" 为你自己的 app key 并保证 appkey 没有多余的空格, 否则在google play, GameAnalytics中收集不到数据
		//如果在AndroidManifest.xml中已经添加UMENG_APPKEY和UMENG_CHANNEL就不需要传参数
		Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		//打开调试模式, 发布版一定要把它关闭
		Umeng.Analytics.SetLogEnabled(true);
	}

	/// <summary>
	/// Each IMGUI button returns true once per click, so one click sends one level event.
	/// </summary>
	void OnGUI()
	{
		if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
		{   
			Umeng.GA.StartLevel("your level name");
		}
		
		
		if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
		{     
			Umeng.GA.FinishLevel("your level name");
		}
	}
}
