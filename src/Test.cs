/*
 * On each left mouse button press, logs value rounded two ways for comparison.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public float value;

	void Start ()
    {
	    
	}
	
	void Update ()
    {

        if (Input.GetMouseButtonDown(0))
        {
            // Mathf.RoundToInt rounds halfway values like 2.5 to the even integer, so the two
            // results can differ.
            Debug.Log(value.ToString("0") + "  " + Mathf.RoundToInt(value));
        }
	}
}
