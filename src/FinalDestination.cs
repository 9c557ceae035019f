/*
 * Trigger checkpoint that hides the next path at start, then reveals it and disables itself when a
 * Player-tagged collider enters.
 */
using UnityEngine;

public class FinalDestination: MonoBehaviour
{
	public GameObject NextPath;

	void Start () 
	{
		NextPath.SetActive (false);
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag.Equals("Player")) 
		{
			NextPath.SetActive(true);
			gameObject.SetActive (false);
		}
	}
}
