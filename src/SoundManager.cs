/*
 * Plays sound effects by numeric ID through one AudioSource, and stores sound and music on/off
 * flags in PlayerPrefs. The object persists across scene loads, so the same source and clips serve
 * later scenes.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public AudioClip levelSuccessSound,levelFailSound,RobotConvert,Goodjob,excellent,great,buttonClickSound,menuMusic,gamePlayMusic;
	public AudioSource SoundAudioSource;
	// Use this for initialization
	void Start () {	

		DontDestroyOnLoad (gameObject);
		PlayerPrefs.Save ();
	}	

	public void PlaySound(int pSoundID)
	{
			// When Constant.GetSoundStatus returns true, no sound plays at all.
			if(Constant.GetSoundStatus())
				return;
			
		// Every ID shares SoundAudioSource, so a new clip replaces one still playing. ID 3 stops
		// playback, 4 plays at half pitch, and IDs outside 0 to 7 do nothing.
		switch(pSoundID)
		{
			case 0:
				StartCoroutine (PlaySoundWithDelay(SoundAudioSource,buttonClickSound,0,false,1));
				break;
			case 1:
				StartCoroutine (PlaySoundWithDelay(SoundAudioSource,levelSuccessSound,0,false,1));
				break;
			
			case 2:
				StartCoroutine (PlaySoundWithDelay(SoundAudioSource,levelFailSound,0,false,1));
				break;
			case 3:
				SoundAudioSource.Stop();
			break;
		case 4:
			StartCoroutine (PlaySoundWithDelay(SoundAudioSource,RobotConvert,0,false,0.5f));
			break;
		case 5:
			StartCoroutine (PlaySoundWithDelay(SoundAudioSource,Goodjob,0,false,1));
			break;
		case 6:
			StartCoroutine (PlaySoundWithDelay(SoundAudioSource,great,0,false,1));
			break;
		case 7:
			StartCoroutine (PlaySoundWithDelay(SoundAudioSource,excellent,0,false,1));
			break;
		
		}
		
	}

	public void StopMusic()
	{
		PlayerPrefs.SetInt ("MusicStatus",1);
		PlayerPrefs.Save ();
	}

	public void StopSound()
	{
		// 1 marks sound as off; StartSound writes 0 back.
		PlayerPrefs.SetInt ("SoundStatus",1);
		PlayerPrefs.Save ();

	}
	public void StartSound()
	{
		PlayerPrefs.SetInt ("SoundStatus",0);
		PlayerPrefs.Save ();

	}
	IEnumerator PlaySoundWithDelay(AudioSource Sound,AudioClip pSound,float pDelay,bool pLooped,float pPitch)
	{
		yield return new WaitForSeconds(pDelay);
		Sound.clip = pSound;
		Sound.loop = pLooped;
		Sound.pitch = pPitch;
		Sound.Play();
	}

	
}
