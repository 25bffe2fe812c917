using UnityEngine;

public class WinningTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		// Only objects tagged Savior count, and they must carry a WormScript.
		if (col.tag == "Savior")
		{
			col.GetComponent<WormScript>().Save();
			Destroy(this.GetComponent<Collider2D>()); //so that you don't get the bonus with the player, without the worms
		}
	}
}
