/*
 * Keeps the camera at characterXOffset to the right of the character on each frame while holding
 * its own Y, and stops following once the game has failed. canSeeInCamera is what Floor uses to
 * test visibility.
 */
using System;
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public static FollowCamera instance;

    //for follow
    public GameObject characterObj;
    public float characterXOffset;
    public float characterYOffset;

    void Start ()
    {
        instance = this;
        Vector2 position = characterObj.transform.position;
        position.y = position.y + characterYOffset;
    }

    void Update ()
    {
        correctCamera();
    }

    public void correctCamera(){
        if (GameController.instance.status!=GameController.GameStatus.fail){
            Vector2 position = characterObj.transform.position;
            position.x = position.x + characterXOffset;
            position.y = transform.position.y;
            transform.position = position;
        }
        
    }

    public bool canSeeInCamera(GameObject Object){
        // The object needs a Collider2D. Its axis-aligned bounds count as visible even when only
        // partly inside the frustum.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(instance.GetComponent<Camera>());
        if (GeometryUtility.TestPlanesAABB(planes, Object.GetComponent<Collider2D>().bounds)){
            return true;
        }
        return false;
    }
}
