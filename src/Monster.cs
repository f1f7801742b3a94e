/*
 * Moves its object by stepDis along x each frame unless the game is paused; a negative stepDis
 * moves it left.
 */
using UnityEngine;

public class Monster : MonoBehaviour {


    //怪兽每次移动时候 前进的距离
    public float stepDis;

	void Start () {

    }
	
	void Update () {
        if (GameController.instance.status != GameController.GameStatus.pause)
        {
            //每帧移动一定的距离
            Vector2 step = transform.position;
            step.x += stepDis;
            transform.position = step;

        }
    }
}
