/*
 * Survives scene loads and forwards the application's pause, resume and quit events to Umeng
 * analytics.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour  {

	void Awake(){
		//设置此物体永久存在
		DontDestroyOnLoad (transform.gameObject);
	}

	void OnApplicationPause (bool isPause)
	{
		if (isPause) {
			Umeng.Analytics.onPause ();
		} else {
			Umeng.Analytics.onResume ();
		}
	}

	void OnApplicationQuit()
	{
		Umeng.Analytics.onKillProcess ();
	}


}
