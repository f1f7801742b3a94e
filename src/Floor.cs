/*
 * Each floor numbers itself from a shared static counter in Start, and the floor with id 1 is
 * never removed. While visible to FollowCamera, a floor makes itself MapGeneration's lastSeenFloor
 * if it lies further right than the current one. When enabled, it rolls once for a monster. Out of
 * view, after the character has stood on it, it asks GameController to destroy it.
 */
using System;
using UnityEngine;

public class Floor : MonoBehaviour {

    public int id;
    private bool hasCheckGenerateMonster;
    public GameObject monster;

    public bool hasCharacter;

    public static int idCounter=0;

	void Start () {
        idCounter++;
        id = idCounter;
        name = "Floor-"+id;
        hasCheckGenerateMonster = false;
        hasCharacter = false;

	}

    void Update(){
        //most important!!!
        if (FollowCamera.instance.canSeeInCamera(gameObject)){
            //update lastSeenFloor
            if (MapGeneration.instance.lastSeenFloor == null){
                MapGeneration.instance.lastSeenFloor = gameObject;
            }
            else if (gameObject.transform.position.x > MapGeneration.instance.lastSeenFloor.transform.position.x){
                MapGeneration.instance.lastSeenFloor = gameObject;
            }
            //monster area

            if ((MapGeneration.instance.enableMonsterObs)&&(!hasCheckGenerateMonster) && needGenerateMonster() ){
                generateMonster();
            }
            // The flag is set on the first visible frame whether or not a monster spawned, so each
            // floor gets a single roll.
            hasCheckGenerateMonster = true;

        }else{
            if((id!=1)&&hasCharacter){
                //remove self.
                GameController.instance.destroyFloor(gameObject);
            }
        }
        
    }

    public void generateMonster(){
        monster = GameObject.Instantiate(MapGeneration.instance.monsterPrefs);
        Vector2 position = new Vector2();
        position.x = GetComponent<Renderer>().bounds.size.x/2+transform.position.x;
        // The monster sits over the floor's right edge, raised by half the floor's height, the
        // monster's full height and 3.5 units.
        position.y = GetComponent<Renderer>().bounds.size.y/2+transform.position.y +monster.GetComponent<Renderer>().bounds.size.y+3.5f;
        monster.transform.position = position;
    }

    private bool needGenerateMonster(){
        float random = UnityEngine.Random.Range(0.0f,1.0f);
        Log.i("number:"+random);
        // Range(0,1) compared with <= 0.5 gives roughly even odds.
        if (random <= 0.5){
            return true;
        }
        return false;
    }
}
