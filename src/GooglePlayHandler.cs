/*
 * Holds leaderboard and achievement identifiers and an icon field. Its only behaviour is to keep
 * its object alive across scene loads.
 */
using UnityEngine;

public class GooglePlayHandler : MonoBehaviour {

    public GUITexture icon;

    const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
    string[] ACHIEVE_IDS = {
        "ACHIEVEMENT_ID_PLACEHOLDER_1",
        "ACHIEVEMENT_ID_PLACEHOLDER_2",
        "ACHIEVEMENT_ID_PLACEHOLDER_3",
        "ACHIEVEMENT_ID_PLACEHOLDER_4",
        "ACHIEVEMENT_ID_PLACEHOLDER_5",
        "ACHIEVEMENT_ID_PLACEHOLDER_6",
        "ACHIEVEMENT_ID_PLACEHOLDER_7",
        "ACHIEVEMENT_ID_PLACEHOLDER_8",
        "ACHIEVEMENT_ID_PLACEHOLDER_9"
    };
    string errorText = "error text";


    // Use this for initialization
    void Start () {
		// Without this call, the object and its fields would be destroyed when the next scene
		// loads.
		DontDestroyOnLoad (gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI() {
    }

    void OnPlayerConnected() {
    }
}
