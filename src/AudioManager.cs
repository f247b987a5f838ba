/*
 * Plays sound effects and background music and keeps their mute settings. Start registers the
 * first instance as the shared one returned by Instance(), then applies the two saved mute flags
 * to the audio sources and toggle icons. The two Click methods each flip one flag along with its
 * source's mute, its icon and its saved value. All effect clips go through one source, so muting
 * it silences every PlaySfx call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    [Header("--------------------AudioSource--------------------")]
    public AudioSource BgmSoundClip;
    public AudioSource EffectClip;
    [Header("--------------------AudioClip--------------------")]
    public AudioClip MissSound;
    public AudioClip CatchSound;
    public AudioClip BtnSound;
    public AudioClip CountSound;
    [Header("--------------------UI--------------------")]
    public GameObject BackSoundOn;
    public GameObject BackSoundOff;
    public GameObject EffectSoundOn;
    public GameObject EffectSoundOff;
    public Sprite SoundOff;
    public Sprite SoundOn;

    private static AudioManager _instance = null;
    int BackSoundMute;
    int EffectMute;
    /// <summary>
    /// Returns null until some instance's Start has run, so a call from another Start can see null
    /// depending on execution order.
    /// </summary>
    public static AudioManager Instance()
    {
        return _instance;
    }
    private void Start()
    {

        // A later AudioManager still applies the mute settings to its own sources but is not
        // returned by Instance().
        if (_instance == null)
        {
            _instance = this;
        }
        

        // Missing keys read as 0, so a fresh install starts with both channels unmuted.
        BackSoundMute = PlayerPrefs.GetInt("MuteBackSound");
        EffectMute = PlayerPrefs.GetInt("MuteSoundEffect");
        if (BackSoundMute == 1)
        {
            BackSoundOn.GetComponent<Image>().sprite = SoundOff;
            BgmSoundClip.mute = true;
        }
        else
        {
            BackSoundOn.GetComponent<Image>().sprite = SoundOn;
            BgmSoundClip.mute = false;
        }

        if (EffectMute == 1)
        {
            EffectSoundOn.GetComponent<Image>().sprite = SoundOff;
            EffectClip.mute = true;
        }
        else
        {
            EffectSoundOn.GetComponent<Image>().sprite = SoundOn;
            EffectClip.mute = false;
        }


    }
    
    public void PlaySfx(AudioClip clip)
    {

        // PlayOneShot lets clips overlap on the shared effect source instead of cutting each other
        // off.
        EffectClip.PlayOneShot(clip);

    }

    public void PlayBtnSound()
    {
        PlaySfx(BtnSound);
    }

    public void PlayMissSound()
    {
        PlaySfx(MissSound);
    }

    public void PlayCatchSound()
    {
        PlaySfx(CatchSound);
    }

    public void PlayCountSound()
    {
        PlaySfx(CountSound);
    }

    public void ClickBgmSoundMute()
    {

        // The in-memory flag, the source mute, the icon and the saved value change together, so
        // they stay consistent across restarts.
        if (BackSoundMute == 1)
        {
            BackSoundMute = 0;
            BgmSoundClip.mute = false;
            BackSoundOn.GetComponent<Image>().sprite = SoundOn;
            PlayerPrefs.SetInt("MuteBackSound", 0);
        }
        else
        {
            BackSoundMute = 1;
            BgmSoundClip.mute = true;
            BackSoundOn.GetComponent<Image>().sprite = SoundOff;
            PlayerPrefs.SetInt("MuteBackSound", 1);
        }
        
    }

    public void ClickEffectSoundMute()
    {
        if(EffectMute == 1)
        {
            EffectMute = 0;
            EffectClip.mute = false;
            EffectSoundOn.GetComponent<Image>().sprite = SoundOn;
            PlayerPrefs.SetInt("MuteSoundEffect", 0);
        }
        else
        {
            EffectMute = 1;
            EffectClip.mute = true;
            EffectSoundOn.GetComponent<Image>().sprite = SoundOff;
            PlayerPrefs.SetInt("MuteSoundEffect", 1);
        }
       
    }

}
