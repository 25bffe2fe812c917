/*
 * Menu button handlers that load scenes by name: Back and MainMenu both open the main menu, and
 * Restart reloads whichever scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasProcessor : MonoBehaviour 
{
	void Start () 
	{
		
	}

	public void PlayClicked ()
	{
		SceneManager.LoadScene ("LevelSelect");
	}

	public void BackClicked ()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void MainMenuClicked ()
	{
		SceneManager.LoadScene ("MainMenu");
	}
		
	public void RestartClicked ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

}
