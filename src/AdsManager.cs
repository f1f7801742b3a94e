/*
 * Connects game code to the Android activity for interstitial ads. isInterstitialValid and
 * interstitialAds look up the current activity on each call and invoke Java methods by name with
 * the placement id. The static instance is assigned in Start, so anything reaching it earlier sees
 * null. A caller stores a callback in adsFinishEvent, and onAdsFinish runs it once and then clears
 * it.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class AdsManager : MonoBehaviour {

    public const int InterstitialOnRetry = 1;
    public const int InterstitialOnRevice = 2;
    public const int InterstitialOnWin = 3;

    public static AdsManager instance = null;
    public OnAdsFinish adsFinishEvent;

    [DllImport("__Internal")]
    private static extern void __rewardedVideo();
    [DllImport("__Internal")]
    private static extern int __isRewardedVideoValid();

    [DllImport("__Internal")]
    private static extern int __isInterstitialValid(int id);
    [DllImport("__Internal")]
    private static extern void __interstitialAds(int id);

    void Start () {
        instance = this;
	}

    public void rewardedVideo(){
        UnityEngine.Debug.Log("rewardedVideo");
    }

    public bool isRewardedVideoValid(){
        UnityEngine.Debug.Log("isRewardedVideoValid");
        return false;
    }

    public bool isInterstitialValid(int id){
        UnityEngine.Debug.Log("isInterstitialValid "+id);
        AndroidJavaObject currentActivity = getCurrentActivity();
        // The Java side returns an int, and only 1 counts as valid, so 0 or any other value yields
        // false.
        int result = currentActivity.Call<int>("isInterstitialValid",id);
        UnityEngine.Debug.Log("isInterstitialValid "+id+" result "+result);
        if (result==1){
            return true;
        }
        return false;
    }

    /// <summary>
    /// The id argument is not read. Clearing the delegate after invoking it means repeated finish
    /// calls do nothing until a new callback is assigned.
    /// </summary>
    public void onAdsFinish(string id){
        if(adsFinishEvent!=null){
            adsFinishEvent();
            adsFinishEvent = null;
        }
    }

    public void interstitialAds(int id){
        UnityEngine.Debug.Log("interstitialAds "+id);
        Log.i("Android interstitialAds "+id);
        AndroidJavaObject currentActivity = getCurrentActivity();
        currentActivity.Call("showInterstitialAds",id);
    }

    //Android 获取当前 Activity 方法
    private static AndroidJavaObject getCurrentActivity() {
        // Fetches UnityPlayer.currentActivity through JNI on every call and throws instead of
        // returning null, so callers can use the result directly.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null) {
            throw new NullReferenceException("currentActivity is null");
        }
        
        return jo;
    }

    public delegate void OnAdsFinish();
    
}
