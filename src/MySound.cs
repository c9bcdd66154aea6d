using UnityEngine;

/// <summary>
/// Plays the music, the button click and the gold sound, as the sound and music settings allow.
/// </summary>
public class MySound : MonoBehaviour {

    public AudioSource audioMusic;
    public AudioSource audioButton;
    public AudioSource audioGold;

    public void buttonClicked()
    {
        if (GetComponent<MainControls>().isSound)
        {
            audioButton.Play();
        }
    }

    public void goldInscrease()
    {
        if (GetComponent<MainControls>().isSound)
        {
            audioGold.Play();
        }
    }

    //music follows the music setting
    public void isSoundSettingChange()
    {
        if (GetComponent<MainControls>().isMusic)
        {
            audioMusic.Play();
        }
        else
        {
            audioMusic.Stop();
        }
    }
}
