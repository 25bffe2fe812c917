/*
 * Star pickup that reports itself to the level manager when a Boulder-tagged collider enters its
 * trigger, then destroys itself so it counts only once.
 */
using UnityEngine;

public class CollectingStar : MonoBehaviour 
{
	void Start ()
	{

	}

	private void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Boulder"))
		{
			SceneSingleton<LevelManagerScript>.Instance.CollectStar ();
			Destroy (gameObject);
		}
	}
}
