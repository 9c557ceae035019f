/*
 * Plays a sound one second after it is asked for: each public method starts its own coroutine,
 * which waits, then finds the SoundManager component on the object tagged "Sound" (looked up once
 * in Start) and plays a numbered clip.
 */
using UnityEngine;
using System.Collections;

public class SOundControllerL1 : MonoBehaviour {

	private GameObject SoundManager;
    
	void Start () {
		// Start must have run before any sound method is called; overlapping calls each get their
		// own timer and each play once.
		this.SoundManager = GameObject.FindGameObjectWithTag ("Sound");

	}
	public void GreatSound(){
		StartCoroutine (greatSoundDelay ());
	}
	IEnumerator greatSoundDelay(){

		yield return new WaitForSeconds (1f);
		this.SoundManager.GetComponent<SoundManager>().PlaySound (6);
		
	}
	public void goodJobSound(){
		StartCoroutine (goodjobSoundDelay ());
	}
	IEnumerator goodjobSoundDelay(){
		
		yield return new WaitForSeconds (1f);
		this.SoundManager.GetComponent<SoundManager>().PlaySound (5);		
	}
	public void ExcellentSound(){
		StartCoroutine (ExcellentSoundDelay ());
	}
	IEnumerator ExcellentSoundDelay(){
		
		yield return new WaitForSeconds (1f);
		this.SoundManager.GetComponent<SoundManager>().PlaySound (7);
		
	}
}
