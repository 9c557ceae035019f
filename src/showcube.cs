/*
 * Activates the assigned cube whenever sShowcube is called; nothing here hides it again.
 */
using UnityEngine;

public class showcube : MonoBehaviour {

	public GameObject cube;

	public void sShowcube () {
		cube.SetActive (true);
	}
	
}
