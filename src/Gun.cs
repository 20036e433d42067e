/*
 * Plays gun effects: CallShot spawns the muzzle flash at flashSpawn, and CallSound maps a
 * GunSoundClip to a random shot clip, the empty clip or the reload clip. PlayOneShot lets a new
 * sound overlap one still playing.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

    public Player player;
    public GameObject gunFlash;
    public Transform flashSpawn;
    

    public AudioClip[] GunShot;
    public AudioClip EmptyClip;
    public AudioClip Reload;

    

    private AudioSource Audio;
    public float fVolume = 1f;
    // Use this for initialization
    void Start () {
        Audio = GetComponent<AudioSource>();
	}

    public void CallShot()
    {
        Instantiate(gunFlash, flashSpawn.position, flashSpawn.rotation);
    }
    public void CallSound(GunSoundClip Clip)
    {
        if (Clip == GunSoundClip.Shot)
        {
            Audio.PlayOneShot(GunShot[Random.Range(0, GunShot.Length)]);
        }
        else if (Clip == GunSoundClip.Empty)
        {
            Audio.PlayOneShot(EmptyClip);
        }
        else if (Clip == GunSoundClip.Reload)
        {
            Audio.PlayOneShot(Reload);
        }
    }
}
