/*
 * Keeps floors coming ahead of the character. Each time the newest floor is inside the camera
 * view, Update clones the first floor and places the copy to its right. Endless mode continues for
 * as long as the run lasts. In stage mode, once the character's distance reaches maxSteps, one
 * last floor gets a win flag and generation stops. GameController switches the obstacle flags, and
 * generateFloor reads enableTallObs.
 */
using UnityEngine;
/// <summary>
/// 用于动态产生地图
/// Generates floors ahead of the character, each placed right of the previous one with a random
/// gap.
/// </summary>
public class MapGeneration : MonoBehaviour
{

    public static MapGeneration instance;
    //飞机
    public GameObject characterObj;
    //怪兽预设
    public GameObject monsterPrefs;
    //第一个地面
    public GameObject firstFloor;
    //最后生产的一个地面
    public GameObject lastFloor;
    //最后出现在镜头中的地面
    public GameObject lastSeenFloor;
    //上一个地面 右边的X坐标位置
    private float lastFloorRightX;
    //每一次生产出的地面最小的宽度
    private float minFloorWidth;

    //是否允许高柱子障碍
    public bool enableTallObs;
    //是否允许怪兽障碍
    public bool enableMonsterObs;
    //是否允许顶部障碍
    public bool enableTopObs;
    //是否已经生成所有地图
    public bool stageModeFloorGenFinish;

    public GameObject winFlagPrefs;

    void Start()
    {
        instance = this;
        enableTallObs = false;
        enableMonsterObs = false;
        lastFloor = firstFloor;
        initLastFloorX();
        //30度的直角形坡 等于是 宽度x3 的地面
        minFloorWidth = characterObj.transform.lossyScale.x / 2 * 3;
        stageModeFloorGenFinish = false;
    }
    void Update()
    {
        //如果最后提供给飞机落地的地图出现在镜头内，那么产生出下一个地图义务
        if (FollowCamera.instance.canSeeInCamera(lastFloor))
        {
            if (GameModeData.instance.mode == GameModeData.GameMode.endless)
            {
                lastFloor = generateFloor();
                initLastFloorX();
            }
            else if (GameModeData.instance.mode == GameModeData.GameMode.stage && !stageModeFloorGenFinish)
            {
                int steps = characterObj.GetComponent<Character>().getDistance();
                // The floor made on the first visible check at or past maxSteps is the last one;
                // stageModeFloorGenFinish then blocks further floors.
                if (steps >= GameModeData.instance.maxSteps)
                {
                    lastFloor = generateFloor();
                    initLastFloorX();
                    genWinFlag(lastFloor.transform.position);
                    stageModeFloorGenFinish = true;
                }
                else if (steps < GameModeData.instance.maxSteps)
                {
                    lastFloor = generateFloor();
                    initLastFloorX();
                }
            }
        }
    }

    public void genWinFlag(Vector2 position)
    {
        Log.i(name + " becomeWinFlag");
        GameObject obj = Instantiate(winFlagPrefs);
        //把旗子移动到地面中间
        position.y = (lastFloor.GetComponent<Renderer>().bounds.size.y / 2) + lastFloor.transform.position.y+2;
        obj.transform.position = position;
    }

    private void initLastFloorX()
    {
        // This must be recomputed after every change of lastFloor, because generateFloor places
        // the next floor from this edge.
        lastFloorRightX = lastFloor.GetComponent<Renderer>().bounds.size.x / 2 + lastFloor.transform.position.x;
    }


    public GameObject generateFloor()
    {
        GameObject obj = Instantiate(firstFloor);
        //地面的宽度 minFloorWidth到20之间
        float floorWidth = Random.Range(minFloorWidth, 20);

        Vector2 scale = obj.transform.localScale;
        scale.x = floorWidth;
        //高柱子障碍
        if (enableTallObs)
        {
            // With tall obstacles on, the floor height is multiplied by a random factor between 1
            // and 2.
            scale.y = scale.y * Random.Range(1, 2f);
        }
        // The scale is applied before the bounds are read below, so the position uses the new
        // width.
        obj.transform.localScale = scale;
        //下一处地板的位置（在上一处位置的右侧，多加2到6宽度）  
        float floorDis = Random.Range(2f, 6f);
        Vector2 pos = firstFloor.transform.position;
        // Example: a right edge of 10, a gap of 3 and a rendered width of 8 give x = 10 + 3 + 4 =
        // 17, so the new floor spans 13 to 21.
        pos.x = lastFloorRightX + floorDis + obj.GetComponent<Renderer>().bounds.size.x / 2;
        obj.transform.position = pos;

        return obj;
    }
}
