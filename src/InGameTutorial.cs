/*
 * First-run tutorial that shows TutorialParts one at a time, advancing on ClickedNext. After the
 * last part it destroys itself and sets the AlreadyStarted key, so later starts remove it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameTutorial : MonoBehaviour {
    public GameObject[] TutorialParts;
    int index = 0;
    bool clickedNext;
    // Start is called before the first frame update
    void Start() {

        if (PlayerPrefs.HasKey("AlreadyStarted"))
        {
            Destroy(gameObject);
            return;
        }
        StartLearning();
    }
    void StartLearning()
    {
        // Needs at least one part; an empty array throws here.
        FlyIn(0);
    }

    void FlyIn(int index)
    {
        StartCoroutine(FlyingIn(TutorialParts[index]));
    }

    IEnumerator FlyingIn(GameObject tofly)
    {
        tofly.SetActive(true);
        yield return null;
    }

    void FlyOut(int index)
    {
        StartCoroutine(FlyingOut(TutorialParts[index]));
    }

    IEnumerator FlyingOut(GameObject tofly)
    {
        tofly.SetActive(false);
        yield return null;
    }






    public void ClickedNext()
    {
        Change();
    }

    void Change()
    {
        print("changing");
        // With three parts, clicks move the index from 0 to 1 and from 1 to 2. The third click, at
        // index 2, ends the tutorial instead of showing a part.
        if (index >= TutorialParts.Length-1)
        {
            // Destroy takes effect after the current frame, so the next line still writes the key.
            Destroy(gameObject);
            PlayerPrefs.SetInt("AlreadyStarted", 1);
            return;
        }
        FlyOut(index);
        index++;
        FlyIn(index);

    }



}
