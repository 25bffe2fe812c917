using System;
using UnityEngine;

public class SoundManager : SceneSingleton<SoundManager>
{
    public event Action<bool> AudioStateChanged;
    private bool _isOn = true;

    public void SwitchAudio()
    {
        _isOn = !_isOn;
        if (AudioStateChanged != null)
            AudioStateChanged(_isOn);
    }

    /// <summary>
    /// Plays the clip once through this object's AudioSource, only while sound is on.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (_isOn)
            GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
