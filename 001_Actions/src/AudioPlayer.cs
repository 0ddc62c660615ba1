/*
 * Wraps four separately assigned AudioSource channels (sound effects, ambient, music and system),
 * exposing each source and its volume and playing a given clip on the matching channel. Start
 * copies all four volumes from the current save profile, so volumes set on these sources before
 * Start are overwritten. Only the music and ambient channels set looping; the sound and system
 * channels swap in the new clip and restart, cutting off whatever they were playing.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource _soundPlayer;
	
	[SerializeField]
	private AudioSource _ambientPlayer;

	[SerializeField]
	private AudioSource _musicPlayer;

	[SerializeField]
	private AudioSource _systemPlayer;

	public float SoundVolume{
		get { return _soundPlayer.volume;}
		set { _soundPlayer.volume = value;}
	}
	
	public float AmbientVolume{
		get { return _ambientPlayer.volume;}
		set { _ambientPlayer.volume = value;}
	}
	
	public float MusicVolume{
		get { return _musicPlayer.volume;}
		set { _musicPlayer.volume = value;}
	}
	
	public float SystemVolume{
		get { return _systemPlayer.volume;}
		set { _systemPlayer.volume = value;}
	}

    public AudioSource Sound
    {
        get
        {
            return _soundPlayer;
        }
    }

    public AudioSource Music
    {
        get
        {
            return _musicPlayer;
        }
    }

    public AudioSource Ambient
    {
        get
        {
            return _ambientPlayer;
        }
    }

    public AudioSource System
    {
        get
        {
            return _systemPlayer;
        }
    }

	// Use this for initialization
	void Start ()
	{
		// Reads Services.SaveLoad.CurrentProfile, so a profile must already be loaded when this
		// component starts.
		_soundPlayer.volume = Services.SaveLoad.CurrentProfile.SoundVolume;
		_musicPlayer.volume = Services.SaveLoad.CurrentProfile.MusicVolume;
		_ambientPlayer.volume = Services.SaveLoad.CurrentProfile.AmbientVolume;
		_systemPlayer.volume = Services.SaveLoad.CurrentProfile.SystemVolume;
	}
	
	public void PlaySound(AudioClip clip)
    {
		_soundPlayer.clip = clip;
		_soundPlayer.Play();
	}

	public void PlayTrack(AudioClip clip)
    {
		_musicPlayer.clip = clip;
		// Looping is forced on, so a track keeps playing until another PlayTrack call replaces its
		// clip.
		_musicPlayer.loop = true;
		_musicPlayer.Play();
	}
	
	public void PlayBackgroundTrack(AudioClip clip, bool loopFlag = true)
    {

		if (clip != null)
        {
            _ambientPlayer.clip = clip;
		    _ambientPlayer.loop = loopFlag;
		    _ambientPlayer.Play();
		}
        else // if no audio source, stop playing old one
        {
		    if (_ambientPlayer.isPlaying)
            {
                _ambientPlayer.Stop();
		    }
		}
	}

    public void PlaySystemSound(AudioClip clip)
    {
        _systemPlayer.clip = clip;
        _systemPlayer.Play();
    }

    public void MuteMusic(bool muteFlag = true)
    {
        // Muting only silences the source; the track keeps advancing, so unmuting resumes
        // mid-track rather than from the start.
        _musicPlayer.mute = muteFlag;
    }
}
