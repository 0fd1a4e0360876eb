/*
 * Keeps horn and music volumes in step with PlayManager's effect and music sliders each physics
 * step, and plays the horn on request.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioSource Horn;
	public AudioSource BGMusic;

    private void FixedUpdate()
    {
        if (Horn)
        {
			Horn.volume = PlayManager.instance.EffectSlider.value;
        }

		if (BGMusic)
		{
			BGMusic.volume = PlayManager.instance.MusicSlider.value;
		}
    }

    public void PlayHorn()
    {
        Horn.Play();
    }

    public void PlayMusic()
    {
        // Only toggles playOnAwake; nothing is played here.
        if (!BGMusic.playOnAwake)
            BGMusic.playOnAwake = true;
        else
            BGMusic.playOnAwake = false;
    }
    
}
