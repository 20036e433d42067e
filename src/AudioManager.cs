/*
 * Keeps music and sound-effect volume in PlayerPrefs under "MusicLVL" and "SFXLVL", defaulting to
 * 1. Start applies the saved levels, the Get methods copy them into the sliders, and the Set
 * methods save a level and apply it. Every effect source shares a single level.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource music;
    public AudioSource[] effects;
    public Slider musicSlider, sfxSlider;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SetMusicLVL(PlayerPrefs.GetFloat("MusicLVL", 1));
        SetSFXLVL(PlayerPrefs.GetFloat("SFXLVL", 1));
    }

    public void GetMusicLVL()
    {
        musicSlider.value = PlayerPrefs.GetFloat("MusicLVL", 1);
    }

    public void GetSFXLVL()
    {
        sfxSlider.value = PlayerPrefs.GetFloat("SFXLVL", 1);
    }

    public void SetMusicLVL(float level)
    {
        PlayerPrefs.SetFloat("MusicLVL", level);
        music.volume = level;
    }

    public void SetSFXLVL(float level)
    {
        PlayerPrefs.SetFloat("SFXLVL", level);
        foreach (AudioSource effect in effects)
        {
            effect.volume = level;
        }
    }
}
