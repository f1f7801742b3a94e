/*
 * Bridges native sound input to the game. The native side calls the public string setters by
 * object name, and setDb turns each raw level into db, which GameController reads and then resets.
 * Start keeps the object across scenes and registers its name with the Android activity, and
 * Setting rescales walkDb and beginWalkDb.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSInterfaces : MonoBehaviour
{
    public static IOSInterfaces instance;

    //iphone6
    public static float defaltWalkDB = 0.216f;
    public static float defaltBeginWalkDB = 17f;


    public float db;
    //用于控制 吹气与跳跃的动作识别范围
    public float walkDb;
    //用于控制 吹气与跳跃的动作识别范围
    public float beginWalkDb;
    //飞机下落速度
    public float gravityRate;
    //游走速度倍率
    public float walkRate;


    [DllImport("__Internal")]
    private static extern void __register(string interfaceName);


    /// <summary>
    /// Runs on first access to the class; MainUI and StageModeUIController read instance in Start,
    /// which creates the object.
    /// </summary>
    static IOSInterfaces()
    {
        GameObject obj = new GameObject("IOSInterfaces");
        instance = obj.AddComponent<IOSInterfaces>();
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        gravityRate = 1;
        walkRate = 1;
        register(name);
        walkDb = defaltWalkDB;
        beginWalkDb = defaltBeginWalkDB;

        // These later assignments leave gravityRate at 3 and walkRate at 0.5 once Start has run.
        gravityRate = 3;
        walkRate = 0.5f;
    }



    public void setDb(string db)
    {
        int idb = int.Parse(db);
        // Raw values are divided by 4 and must exceed beginWalkDb, otherwise db keeps its value.
        // Example: "100" gives 25, which is above 17, so db becomes 0.25; "60" gives 15 and is
        // ignored. int.Parse throws on text that is not an integer.
        float adb = ((float)idb) / 4;
        if (adb > beginWalkDb)
        {
            this.db = adb / 100;
        }
        Log.i("this.db:" + this.db);

    }
    //设置跳跃与吹气识别的阀值
    public void setWalkDb(string walkDb)
    {
        int idb = int.Parse(walkDb);
        // Values arrive in hundredths: "30" sets 0.30. setGravityRate and setWalkRate use the same
        // scale.
        this.walkDb = ((float)idb) / 100;
    }
    //关节处理速度
    public void setGravityRate(string gravityRate)
    {
        int i = int.Parse(gravityRate);
        this.gravityRate = ((float)i) / 100;
    }
    //浮空移动速度
    public void setWalkRate(string walkRate)
    {
        int i = int.Parse(walkRate);
        this.walkRate = ((float)i) / 100;
    }
    public void register(string interfaceName)
    {
        AndroidJavaObject currentActivity = getCurrentActivity();

        // Sends this object's name, IOSInterfaces, which is set in the static constructor.
        currentActivity.Call("register", new object[] {
			name
        });
    }
    private static AndroidJavaObject getCurrentActivity()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (currentActivity == null)
            throw new System.NullReferenceException("currentActivity is null");
        return currentActivity;
    }

    //==========================================
    //AdsManager

    public void onAdsFinish(string id)
    {
        AdsManager ads = AdsManager.instance;
        if (ads.adsFinishEvent != null)
        {
            ads.adsFinishEvent.Invoke();
            // The handler is cleared after one call, so a repeated finish callback does nothing.
            ads.adsFinishEvent = null;
        }
    }

}
