/*
 * Holds inspector references to score and time objects; Start and Update are empty.
 */
using UnityEngine;

public class Counter : MonoBehaviour
{

    public GameObject scoreObj;
    public GameObject timeObj;

    void Start()
    {
 
    }

    void Update()
    {
    }

}
