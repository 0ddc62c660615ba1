/*
 * Static coroutines that play a named sound from one of two sources, chosen by
 * HintsUtil.TestSound: an .ogg file under the data path's Sound folder loaded through WWW, or a
 * clip from Resources/Sound. PlayTestSound sends names starting with "menusnd_" to the
 * system-sound channel and all others to PlaySound. PlayTestDialogBG plays its clip as a
 * background track with the flag set to false.
 */
using System;
using UnityEngine;
using System.Collections;

public class PlaySound : MonoBehaviour 
{
	public static IEnumerator PlayTestSound(string unit)
    {
		if (HintsUtil.TestSound)
		{
			/*  если нужно добавить в игру звук, а другой вариант, когда надо протестить как звучит в игре с bundle - TestSound = false */
			string url = "file:///" + Application.dataPath + @"/Sound/" + unit + ".ogg";
			WWW www = new WWW(url);
			// Yielding the WWW suspends the coroutine until the file has loaded, so callers must
			// start this on a MonoBehaviour.
			yield return www;
			AudioClip clip = www.GetAudioClip(false);
			// The clip plays only if it is ready; otherwise nothing plays.
			if (clip.isReadyToPlay)
			{
                    if (unit.StartsWith("menusnd_"))
                        Services.AudioPlayer.PlaySystemSound(clip);
                    else
					    Services.AudioPlayer.PlaySound(clip);
			}
		}
		else
		{
            string path = "Sound/" + unit;
            // A missing resource makes Resources.Load return null, and that null goes to the audio
            // player as is.
            AudioClip clip = Resources.Load(path) as AudioClip;
            if (unit.StartsWith("menusnd_"))
                Services.AudioPlayer.PlaySystemSound(clip);
            else
			    Services.AudioPlayer.PlaySound(clip);
		}
	}

    public static IEnumerator PlayTestDialogBG(string unit)
    {
        if (HintsUtil.TestSound)
        {
            string url = "file:///" + Application.dataPath + @"/Sound/" + unit + ".ogg";
            WWW www = new WWW(url);
            yield return www;
            AudioClip clip = www.GetAudioClip(false);
            if (clip.isReadyToPlay)
                Services.AudioPlayer.PlayBackgroundTrack(clip, false);
        }
        else
        {
            string path = "Sound/" + unit;
            AudioClip clip = Resources.Load(path) as AudioClip;
            Services.AudioPlayer.PlayBackgroundTrack(clip, false);
        }
    }
}
