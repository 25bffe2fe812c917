/*
 * After a 0.005 second delay, places the object in world space from its own scale and stacks it
 * upward by poradi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIOffseting : MonoBehaviour {
    public float poradi;

	// Use this for initialization
	void Start () {
        StartCoroutine(PlaceMe());
    }

    IEnumerator PlaceMe() {
        yield return new WaitForSeconds(0.005f);
        Vector2 size = transform.localScale;
        // Example: a scale of 0.3 by 0.3 with poradi 1 gives x = 1 - 0.2 = 0.8 and y = 0.2 + 0.305
        // = 0.505.
        Vector2 pos = new Vector2(1 - (size.x/3) * 2, (size.y / 3) * 2 + (poradi * (size.y + 0.005f)));
        transform.position = pos;
    }
}
