using UnityEngine;

/// <summary>
/// Holds no behaviour; Start is empty, so attaching it changes nothing.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
