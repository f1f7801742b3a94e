// Stand-in for the phone's Android activity, reached as AndroidJavaClass("com.unity3d.player.UnityPlayer")
// .GetStatic("currentActivity"): it keeps the name its messages go to and plays interstitial ads. No ad is
// loaded unless a test's own call makes one ready; a shown ad closes at once.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        /// <summary>The object the activity's messages (microphone levels, tuning, ads) go to.</summary>
        internal string registeredName;
        internal readonly HashSet<int> readyInterstitials = new HashSet<int>();

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "register")
            {
                registeredName = (string)args[0];
            }
            else if (methodName == "showInterstitialAds" && readyInterstitials.Remove((int)args[0]))
            {
                Debug.Log("showInterstitialAds " + args[0]);
                GameObject.Find(registeredName).SendMessage("onAdsFinish", args[0].ToString());
            }
        }

        /// <summary>isInterstitialValid answers 1 when that ad is ready, else 0.</summary>
        public T Call<T>(string methodName, params object[] args) =>
            (T)(object)(methodName == "isInterstitialValid" && readyInterstitials.Contains((int)args[0]) ? 1 : 0);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)currentActivity;
    }
}
