/*
 * Drives the attached Animator from the keyboard for testing: Q, W, E and R fire the game-start,
 * scare, stop-scare, death and saved states.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour 
{
	private Animator anim;

	private void Start ()
	{
		anim = GetComponent<Animator> ();
	}

	private void Update ()
	{
		// Game Started
		if (Input.GetKeyDown (KeyCode.Q)) 
		{
			anim.SetTrigger ("GameStarted");
		}

		// Scare Caterpillar
		if (Input.GetKeyDown (KeyCode.W)) 
		{
			anim.SetBool ("Scare", true);
		}

		// Stop Scared
		if (Input.GetKeyDown (KeyCode.E)) 
		{
			anim.SetBool ("Scare", false);
		}

		// Death
		if (Input.GetKeyDown (KeyCode.E)) 
		{
			anim.SetTrigger ("Death");
		}

		// Saved
		if (Input.GetKeyDown (KeyCode.R)) 
		{
			anim.SetTrigger ("Saved");
		}
	}
}
