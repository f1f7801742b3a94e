/*
 * Moves the player's 2D rigidbody through three states. walk pushes only while walking; jump
 * launches from walking, and while already jumping it adds lift scaled against gravity. Each frame
 * Update marks falling after a drop of two-thirds of the sprite's height below the start Y, and
 * after a 3-unit drop it reports failure to GameController. Landing on a floor top restores
 * walking and flags that floor, which Floor later uses to remove itself. Monsters, top obstacles
 * and the win flag end the round through GameController.
 */
using System;
using UnityEngine;
using Umeng;

public class Character : MonoBehaviour {

    public Rigidbody2D rigidbody2D;
    public CharacterStatus status;
    public int walkForce;
    public int jumpForceX;
    public int jumpForceY;

    private float beginPositionY;
    private float beginPositionX;

    /// <summary>
    /// jump ignores input while falling; reset and a landing on a floor top set walking again.
    /// </summary>
    public enum CharacterStatus{
        walking,jumping,falling
    };

    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        beginPositionY = transform.position.y;
        beginPositionX = transform.position.x;
    }

    public void reset(){
        status = CharacterStatus.walking;
        GetComponent<Animator>().Play("common");
    }

    public void walk(){
        if (status == CharacterStatus.walking){
            rigidbody2D.AddForce(new Vector2(walkForce*IOSInterfaces.instance.walkRate, 0));
            GetComponent<Animator>().Play("c_walk");
        }
        
    }

    /// <summary>
    /// db scales both jump components; with jumpForceX 100, jumpForceY 400 and db 0.5 the push is
    /// (50, 200).
    /// </summary>
    public void jump(float db=1){
        if (status!=CharacterStatus.falling){
            if (status == CharacterStatus.walking){
                GetComponent<Animator>().Play("c_jump");
                status = CharacterStatus.jumping;
                rigidbody2D.AddForce(new Vector2(jumpForceX*db, jumpForceY*db));
                AudioManager.instance.audioSource.PlayOneShot(AudioManager.instance.onJump);
            }
            else if (status == CharacterStatus.jumping){
                GetComponent<Animator>().Play("c_jump");
                // The body's weight is -gravity.y * gravityScale * mass; with gravity -9.81, scale
                // 1 and mass 2 that is 19.62 upward. A gravityRate of 1 cancels gravity for that
                // step. walkForce/2 is integer division, so 5 gives 2.
                float gravityForceY = -Physics2D.gravity.y*rigidbody2D.gravityScale*rigidbody2D.mass;
                rigidbody2D.AddForce(new Vector2((walkForce/2), gravityForceY*IOSInterfaces.instance.gravityRate));
            }
        }
    }

    void Update()
    {
        // Zeroes the y and z rotation every frame and keeps only the x angle.
        transform.rotation=Quaternion.Euler(transform.rotation.eulerAngles.x,0,0);
        //judge falling
        float changeY = beginPositionY-transform.position.y;
        // For a sprite 1.5 units tall the threshold is 1 unit below the start Y.
        if(changeY>GetComponent<Renderer>().bounds.size.y/3*2){
            status = CharacterStatus.falling;
        }
        // The status check avoids a second fail call when the round has already failed, for
        // example after a monster hit. Deactivating the object stops further Update calls.
        if (changeY>3 && GameController.instance.status != GameController.GameStatus.fail){
            GameController.instance.fail();
            gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        //character side is top of the floor.
        if (coll.gameObject.tag.Equals("Floor")){
            float sideTopPosition = transform.position.y - GetComponent<Renderer>().bounds.size.y/2;//character
            float floorTopY = coll.gameObject.transform.position.y+coll.gameObject.GetComponent<Renderer>().bounds.size.y/2;
            // Compares the character's bottom edge with the floor's top edge, allowing the
            // character to sink up to 0.1 into it. A character 0.05 into the floor top lands, but
            // a side hit from lower down does not.
            if(sideTopPosition - floorTopY >= -0.1f){//两Y向量相交
                GetComponent<Animator>().Play("common");
                status = CharacterStatus.walking;
                coll.gameObject.GetComponent<Floor>().hasCharacter = true;
            }
        }

        if (coll.gameObject.tag.Equals("Monster")){
            GameController.instance.fail();
        }

        if(coll.gameObject.tag.Equals("WinFlag")){
            GameController.instance.win();
        }

        // A top obstacle is recognised by the tag on the collider's parent, not on the collided
        // object itself.
        if (isTopObsCollisionEnter(coll)){
            //character fail
            GameController.instance.fail();
        }

    }

    public bool isTopObsCollisionEnter(Collision2D coll){
        if(coll.gameObject.transform.parent == null){
            return false;
        }
        if (coll.gameObject.transform.parent.gameObject.tag.Equals("TopObs")){
            return true;
        }
        return false;
    }

    public int getDistance(){
        // The distance is truncated toward zero, so 3.9 gives 3 and -0.5 gives 0.
        return (int) ( transform.position.x - beginPositionX);
    }

}
