/*
 * Sets the worm's Saved animator trigger, then reports the save to the level manager.
 */
using UnityEngine;

public class WormScript : MonoBehaviour
{
    public void Save()
    {
        GetComponent<Animator>().SetTrigger("Saved");
        SceneSingleton<LevelManagerScript>.Instance.WormSaved();
    }
}
