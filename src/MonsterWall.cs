/*
 * Destroys any object tagged Monster that collides with this object.
 */
using UnityEngine;

public class MonsterWall : MonoBehaviour {

	void Start () {
	
	}
	
	void OnCollisionEnter2D(Collision2D coll)
    {
        // 如果发现是怪兽，则销毁它
        if (coll.gameObject.tag.Equals("Monster"))
        {
            Destroy(coll.gameObject);
        }
    }
}
