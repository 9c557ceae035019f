/*
 * Runs a weapon shop screen: one gun from Guns is shown at a time, tracked by WeaponIndex, and
 * stepping next or previous swaps the shown gun and shows either the play button or a buy button
 * with that gun's price. Ownership is stored in PlayerPrefs under "WeaponBuy" plus the index, and
 * the balance under "Coins", mirrored in the static userCoins. PlayGame stores the chosen index
 * and loads the gameplay scene.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class WeaponSelection : MonoBehaviour {
   
	public GameObject[] Guns;
	/// <summary>
	/// Indexed like Guns: prices[k] is the cost of Guns[k].
	/// </summary>
	public int[] prices;
	public GameObject playButton;
	public GameObject BuyButton;
	int WeaponIndex;

	public static int userCoins;
	public Text userCoinsText;

	GameObject SM;

	// Use this for initialization
	void Start () { 
		SM = GameObject.FindGameObjectWithTag ("sound");
		BuyButton.gameObject.SetActive(false);
		// Gun 0 is marked owned on every start, so with WeaponIndex starting at 0 the buy button
		// is hidden.
		PlayerPrefs.SetInt ("WeaponBuy"+0, 1);
		userCoins = PlayerPrefs.GetInt("Coins",0);
		userCoinsText.text = userCoins+" $ ";
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int i;
	public void ShowNextVehilce(){
	
		// Stops at the last gun: with 3 guns and WeaponIndex 2, 3 < 3 fails and nothing changes.
		if (WeaponIndex + 1 < Guns.Length) {
			Guns [WeaponIndex].gameObject.SetActive (false);
			// The outgoing gun is moved up by i units before the index advances.
			Guns [WeaponIndex].transform.position= new Vector3(Guns[WeaponIndex].transform.position.x ,Guns[WeaponIndex].transform.position.y +i,Guns[WeaponIndex].transform.position.z);
			WeaponIndex++;
			Guns [WeaponIndex].gameObject.SetActive (true);
			Debug.Log ("WeaponIndex" + WeaponIndex);


			// GetInt returns 0 for a missing key, so a gun never bought shows the buy button with
			// its price.
			if (PlayerPrefs.GetInt ("WeaponBuy" + WeaponIndex) == 1) {
				playButton.gameObject.SetActive (true);
				BuyButton.gameObject.SetActive (false);

			} else {
				playButton.gameObject.SetActive (false);
				BuyButton.gameObject.SetActive (true);
				BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[WeaponIndex]+" $ ";

			}
		} 
	}

	public void ShowPreviousVehilce(){
	
		if (WeaponIndex - 1 >= 0) {
			Guns [WeaponIndex].gameObject.SetActive (false);
			Guns [WeaponIndex].transform.position= new Vector3(Guns[WeaponIndex].transform.position.x ,Guns[WeaponIndex].transform.position.y ,Guns[WeaponIndex].transform.position.z);
			WeaponIndex--;
			Guns [WeaponIndex].gameObject.SetActive (true);
			Debug.Log ("WeaponIndex" + WeaponIndex);


			if (PlayerPrefs.GetInt ("WeaponBuy" + WeaponIndex) == 1) {
				playButton.gameObject.SetActive (true);
				BuyButton.gameObject.SetActive (false);

			} else {
				playButton.gameObject.SetActive (false);
				BuyButton.gameObject.SetActive (true);
				BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[WeaponIndex]+" $ ";

			}
		}
	}



	public void PurchaseVehicle() {
	
		// Spending the whole balance is allowed: price 100 with 100 coins leaves 0.
		if (prices [WeaponIndex] <= userCoins) {
			playButton.gameObject.SetActive (true);
			BuyButton.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("WeaponBuy" + WeaponIndex, 1);
			userCoins -= prices [WeaponIndex];
			PlayerPrefs.SetInt ("Coins", userCoins);
			userCoinsText.text = userCoins+" $ ";
		} else {
			Debug.Log ("Not Enough Coins");
		}
	}
	public void ShowMainMenu(){
		
			Application.LoadLevel ("MainMenu");
	}
	
	public void PlayGame() {
			Application.LoadLevel("Gameplay");
			// LoadLevel does not end this method, so the selection is still stored.
			PlayerPrefs.SetInt ("SelectedWeapon", WeaponIndex);
			Debug.Log ("SelectedWeapon"+WeaponIndex);
	}
}
