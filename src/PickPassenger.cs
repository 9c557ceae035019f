/*
 * Runs a timed pickup: while the object tagged PlayerBike stays in this trigger, the HUD fill bar
 * grows. When the bar is full, the pickup hides itself, activates the drop point, resets the bar
 * and shows the passenger.
 */
using UnityEngine;

public class PickPassenger : MonoBehaviour
{
    public GameObject DropPoint;
	public GamePlayHud gp;
    public GameObject Passenger;
	// Use this for initialization
	void Start () 
	{
		gp = FindObjectOfType<GamePlayHud>();
        DropPoint.SetActive(false);
    }

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag.Equals ("PlayerBike"))
		{
			
			gp.parkingFiller.gameObject.SetActive (true);
			
		}
	}

	void OnTriggerStay (Collider other)
	{
		if(other.gameObject.tag.Equals("PlayerBike"))
		{

			// At 0.2 per second, a full bar takes about five seconds; Image.fillAmount clamps at
			// 1, so the equality test is reached.
			gp.parkingFiller.fillAmount += Time.deltaTime * 0.2f;
			
			if(gp.parkingFiller.fillAmount == 1)
			{

                DropPoint.SetActive(true);
                gameObject.SetActive(false);
				gp.parkingFiller.fillAmount = 0;
                Passenger.SetActive(true);
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		
		// Resets for any collider that leaves, not only the bike.
		gp.parkingFiller.fillAmount = 0;
	}
}
