/*
 * Audio toggle button: a click switches the SoundManager's audio state and plays clip. The icon on
 * the first child follows the state through the AudioStateChanged event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSwitch : MonoBehaviour {
    public Sprite AudioOn;
    public Sprite AudioOff;
    public AudioClip clip;
    private Image _image;
    // Start is called before the first frame update
    void Start() {
        _image = transform.GetChild(0).GetComponent<Image>();
        SceneSingleton<SoundManager>.Instance.AudioStateChanged += OnAudioSwitched;
        var button = GetComponent<Button>();
        // Listeners run in the order they were added, so the state switches before the click sound
        // plays.
        button.onClick.AddListener(SceneSingleton<SoundManager>.Instance.SwitchAudio);
        button.onClick.AddListener(() => SceneSingleton<SoundManager>.Instance.PlaySound(clip));
    }

    private void OnAudioSwitched(bool isOn) {
        _image.sprite = (isOn ? AudioOn : AudioOff);
    }
}
