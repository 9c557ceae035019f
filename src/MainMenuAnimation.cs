/*
 * Loops the RobotIntocar clip on this object without end: it plays forward, waits three seconds,
 * plays backward from the clip's end, waits three seconds and starts again.
 */
using UnityEngine;
using System.Collections;

public class MainMenuAnimation : MonoBehaviour 
{

	Animation Anim;


	void Start () 
	{
		Anim = gameObject.GetComponent <Animation>();
		StartCoroutine (StartAnimation());
	}


	void Update ()
	{

	}
	IEnumerator StartAnimation ()
	{
		Anim["RobotIntocar"].speed = 1;
		Anim.Play("RobotIntocar");

		yield return new WaitForSeconds (3);

		Anim["RobotIntocar"].speed = -1;
		Anim["RobotIntocar"].time = Anim["RobotIntocar"].length;

		Anim.Play("RobotIntocar");

		yield return new WaitForSeconds (3);

		StartCoroutine (StartAnimation());

	}
    
}
