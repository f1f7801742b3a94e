/*
 * Builds one row of top-obstacle pieces and removes the whole row once no piece is inside the
 * camera view. Start records the row in currentTopObs, which GameController checks so that only
 * one row exists at a time, and Update clears it on removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopObs : MonoBehaviour
{
    //上次生成的步数
    public static int genTopObsStep;
    //当前顶部障碍 实例
    public static GameObject currentTopObs;
    //单个障碍挂靠脚本的预制体
    public GameObject obsObj;
    //所有障碍
    public List<GameObject> obsObjs = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        obsObj = transform.FindChild("Obs").gameObject;
        obsObjs.Add(obsObj);
        currentTopObs = gameObject;
        // Random.Range with int arguments excludes the maximum, so a row has 10 to 19 pieces.
        setCount(Random.Range(10, 20));
    }

    public void setCount(int count)
    {
        // The loop starts at 1 because the child Obs is piece 0; each copy sits one piece width
        // right of the one before it. Example: count 12 adds 11 copies.
        for (int i = 1; i < count; i++)
        {
            GameObject obj = Instantiate(obsObj);
            GameObject lastObj = obsObjs[i - 1];
            Vector2 npos = lastObj.transform.position;
            npos.x = obsObj.GetComponent<Renderer>().bounds.size.x + lastObj.transform.position.x;
            obj.transform.position = npos;
            obj.transform.SetParent(transform);
            obsObjs.Add(obj);
        }

    }

    /// <summary>
    /// 是否顶部障碍中是否有生成到镜头里面
    /// </summary>
    /// <returns></returns>
    public bool isObsVisiable()
    {
        bool b = false;

        foreach (GameObject obj in obsObjs)
        {
            b = b || FollowCamera.instance.canSeeInCamera(obj);
        }

        //如果障碍全部都离开镜头了
        if (!b)
        {
            return false;
        }

        return true;
    }

    void Update()
    {
        if (!isObsVisiable())
        {
            //则删除顶部障碍
            currentTopObs = null;
            Destroy(gameObject);
        }
    }
}
