using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The click handlers here have empty bodies, so buttons bound to them do nothing.
/// </summary>
public class CanvasProcessor : MonoBehaviour 
{
	void Start () 
	{
		
	}

	public void PlayClicked ()
	{
	}

	public void BackClicked ()
	{
	}

	public void MainMenuClicked ()
	{
	}
		
	public void RestartClicked ()
	{
	}

}
