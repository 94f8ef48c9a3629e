/*
 * Plays named game sounds through one persistent AudioSource. Start keeps the first instance
 * across scene loads and destroys any later copies. PlaySound is static and maps a soundGame value
 * to its clip; it does nothing until an instance exists. Update mutes that source every frame from
 * the "sound" setting.
 */
using UnityEngine;

public enum soundGame
{
    /// <summary>
    /// Each value maps to a clip field in PlaySound. A new value also needs a clip field and a case
    /// there, or it plays nothing.
    /// </summary>
    btnclick,acid, assault, explo, enemydie, freeze, hit, jetpack, knife, landing, grenade, pistolenemy, pistol, shotgun, shotgunenemy
}
public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioClip soundclick;
    public AudioClip soundacid;
    public AudioClip soundasault;
    public AudioClip soundexplo;
    public AudioClip soundenemydie;
    public AudioClip soundfreeze;
    public AudioClip soundhit;
    public AudioClip soundjetpack;
    public AudioClip soundknife;
    public AudioClip soundlanding;
    public AudioClip soundgrenade;
    public AudioClip soundpistolenemy;
    public AudioClip soundpistol;
    public AudioClip soundshotgun;

    public AudioClip soundshotgunenemy;
    AudioSource au;


    void Start()
    {
        au = GetComponent<AudioSource>();
        // The first instance claims the static slot and survives scene changes. A copy in a later
        // scene is destroyed at once, so only one source plays.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    private void Update()
    {
        // GetInt returns 0 for a missing key, so sound stays muted until "sound" is set to a
        // nonzero value.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            au.mute = true;
        }
        else
        {
            au.mute = false;
        }
    }
    public static void PlaySound(soundGame currentSound)
    {
        if (instance != null)
        {
            switch (currentSound)
            {
                case soundGame.btnclick:
                    // GetComponent returns the same AudioSource held in au, so the mute set in
                    // Update also silences these one-shot clips. PlayOneShot lets clips overlap.
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundclick);
                    break;
                case soundGame.acid:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundacid);
                    break;
                case soundGame.assault:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundasault);
                    break;
                case soundGame.explo:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundexplo);
                    break;
                case soundGame.enemydie:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundenemydie);
                    break;
                case soundGame.freeze:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundfreeze);
                    break;
                case soundGame.hit:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundhit);
                    break;
                case soundGame.jetpack:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundjetpack);
                    break;
                case soundGame.knife:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundknife);
                    break;
                case soundGame.landing:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundlanding);
                    break;
                case soundGame.grenade:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundgrenade);
                    break;
                case soundGame.pistolenemy:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundpistolenemy);
                    break;
                case soundGame.pistol:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundpistol);
                    break;
                case soundGame.shotgun:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundshotgun);
                    break;
                case soundGame.shotgunenemy:
                    instance.GetComponent<AudioSource>().PlayOneShot(instance.soundshotgunenemy);
                    break;
            }

        }

    }
}
