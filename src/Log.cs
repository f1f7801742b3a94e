/*
 * Wraps Debug.Log under a short name for the game's logging calls.
 */
using UnityEngine;

public class Log : MonoBehaviour {

	public static void i(string str)
    {
        Debug.Log(str);
    }
}
