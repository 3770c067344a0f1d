using UnityEngine;

/// <summary>
/// Plays menu sounds by clip name on its AudioSource, only when "audioLis" is 1.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    public AudioClip[] clips;

    public void playSound(string name)
    {
        if (PlayerPrefs.GetInt("audioLis") != 1)
        {
            return;
        }
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                audio.PlayOneShot(clip);
            }
        }
    }
}
