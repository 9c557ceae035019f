/*
 * Runs the weapon shop. It pages through the child weapon models and shows a buy or select button
 * depending on ownership. It buys weapons and grenade packs with stored coins and saves the chosen
 * weapon. Coins live in the "TotalAmount" preference, mirrored in the static TotalAmount;
 * ownership lives in the "machinegun" and "ak47" preferences, and grenade stock in "GrenadeAmmo".
 * Start must build the Guns list before Previous or Next run, since both index it through the
 * shared index field, which starts at 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunSelectionScript : MonoBehaviour
{
    public GameObject mainmenu_;
    public GameObject[] Guns;
	Button[] GrenadePurchasing;
	/// <summary>
	/// Position of the visible weapon in Guns; Previous and Next keep it within 0 to Guns.Length-1
	/// by wrapping.
	/// </summary>
	int index;
    public GameObject levelselection;
    public GameObject gunselection;
	public GameObject GrenadeDlg;
	GameObject SoundManager;
	public Button Buy;
	public Button select;
	/// <summary>
	/// The static copy of the coin total is taken from the stored "TotalAmount" when the shop
	/// starts; purchases check both.
	/// </summary>
	public static int TotalAmount=1000;
	/// <summary>
	/// Weapon prices in coins, compared with the stored total before a purchase.
	/// </summary>
	int priceofmachinegun=4000;
	int priceofAk47 = 7000;
	public Text totalamount;
	public Text PriceOfMachingun;
	public Text PriceOfAk47;
	public Image NoEnoughCoins;
	public Image M1991_img;
	public Image Machinegun_img;
	public Image Ak47_img;
	/// <summary>
	/// Static ownership flags that Previous and Next read alongside the stored preferences; nothing
	/// in this class assigns them.
	/// </summary>
	public static int machinegun;
	public static int ak47;
	/// <summary>
	/// Grenade pack prices, each 2000 coins per grenade; for example, the 10-pack costs 20000.
	/// </summary>
	int Grenade_2=4000;
	int Grenade_3=6000;
	int Grenade_5=10000;
	int Grenade_7=14000;
	int Grenade_10=20000;
	public static int Grenades_Total;

	void Start()
    {
		SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		TotalAmount = PlayerPrefs.GetInt ("TotalAmount");
		PriceOfMachingun.gameObject.SetActive (false);
		PriceOfAk47.gameObject.SetActive (false);
		Buy.gameObject.SetActive (false);
		 // Guns is rebuilt from the children here, replacing any array set in the inspector, and
		 // only the first child stays visible.
		 Guns = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
            Guns[i] = this.transform.GetChild(i).gameObject;

        foreach (GameObject go in Guns)
        go.SetActive(false);
			
        if (Guns[0])
           Guns[0].gameObject.SetActive(true);
    }
	void Update(){

		// Runs every frame, so on the next frame this space-prefixed value replaces the
		// "$"-prefixed text that purchases write.
		totalamount.text =" "+ PlayerPrefs.GetInt ("TotalAmount").ToString ();

				}

	public void OpenGrenadeDlg(){
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		GrenadeDlg.gameObject.SetActive (true);

	}
   

	public void CloseGrenadeDlog(){
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		GrenadeDlg.gameObject.SetActive (false);
	}
    /// <summary>
    /// Returns to the main menu panel without saving any weapon choice.
    /// </summary>
    public void Back_Btn_GunSelction()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		mainmenu_.gameObject.SetActive (true);
       gunselection.gameObject.SetActive(false);

    }
    public void Previous()
    {
		
		
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Guns[index].gameObject.SetActive(false);
        index--;
        // Wraps from the first weapon to the last; for example, index 0 becomes Guns.Length-1.
        if (index < 0)
        {
            index = Guns.Length-1;
        }
			// The panel logic treats index 1 as the machine gun and index 2 as the AK47. Index 0
			// needs no purchase and always offers select.
			if (index == 1) {
					M1991_img.gameObject.SetActive (false);
			Machinegun_img.gameObject.SetActive (true);
					Ak47_img.gameObject.SetActive (false);
				
				// Price and Buy show while the weapon is unowned; once the "machinegun" preference
				// is 1, Select replaces them.
				if(machinegun==0 && PlayerPrefs.GetInt ("machinegun")!=1){
				PriceOfMachingun.gameObject.SetActive (true);
					PriceOfAk47.gameObject.SetActive (false);
					Buy.gameObject.SetActive (true);
					select.gameObject.SetActive (false);
				}				
				if (PlayerPrefs.GetInt ("machinegun") == 1) {
					PriceOfMachingun.gameObject.SetActive (false);
					PriceOfAk47.gameObject.SetActive (false);
					Buy.gameObject.SetActive (false);
					select.gameObject.SetActive (true);		
				}

			}
			if (index == 2) {
					M1991_img.gameObject.SetActive (false);
			Machinegun_img.gameObject.SetActive (false);
			Ak47_img.gameObject.SetActive (true);
			if(ak47==0 && PlayerPrefs.GetInt ("ak47")!=1){
				PriceOfMachingun.gameObject.SetActive (false);
				PriceOfAk47.gameObject.SetActive (true);
				Buy.gameObject.SetActive (true);
				select.gameObject.SetActive (false);
			}
				
			if (PlayerPrefs.GetInt ("ak47") == 1) {
				PriceOfMachingun.gameObject.SetActive (false);
				PriceOfAk47.gameObject.SetActive (false);
				Buy.gameObject.SetActive (false);
				select.gameObject.SetActive (true);		
			}
			}
			if(index==0){

				PriceOfMachingun.gameObject.SetActive (false);
				PriceOfAk47.gameObject.SetActive (false);
				Buy.gameObject.SetActive (false);
				select.gameObject.SetActive (true);	
				M1991_img.gameObject.SetActive (true);
				Machinegun_img.gameObject.SetActive (false);
				Ak47_img.gameObject.SetActive (false);
			}
        Guns[index].gameObject.SetActive(true);
    }
    public void Next()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
        // Hides the current model before moving the index, so only one weapon shows at a time.
        Guns[index].gameObject.SetActive(false);
        index++;
        // Wraps from the last weapon back to index 0.
        if (index == Guns.Length)
        {
            index = 0;
        }
			if (index == 1) {
				M1991_img.gameObject.SetActive (false);
				Machinegun_img.gameObject.SetActive (true);
				Ak47_img.gameObject.SetActive (false);
				
				if(machinegun==0 && PlayerPrefs.GetInt ("machinegun")!=1){
					PriceOfMachingun.gameObject.SetActive (true);
					PriceOfAk47.gameObject.SetActive (false);
					Buy.gameObject.SetActive (true);
					select.gameObject.SetActive (false);
				}				
				if (PlayerPrefs.GetInt ("machinegun") == 1) {
					PriceOfMachingun.gameObject.SetActive (false);
					PriceOfAk47.gameObject.SetActive (false);
					Buy.gameObject.SetActive (false);
					select.gameObject.SetActive (true);		
				}
				
			}
			if (index == 2) {
				M1991_img.gameObject.SetActive (false);
				Machinegun_img.gameObject.SetActive (false);
				Ak47_img.gameObject.SetActive (true);
				if(ak47==0 && PlayerPrefs.GetInt ("ak47")!=1){
					PriceOfMachingun.gameObject.SetActive (false);
					PriceOfAk47.gameObject.SetActive (true);
					Buy.gameObject.SetActive (true);
					select.gameObject.SetActive (false);
				}
				
				if (PlayerPrefs.GetInt ("ak47") == 1) {
					PriceOfMachingun.gameObject.SetActive (false);
					PriceOfAk47.gameObject.SetActive (false);
					Buy.gameObject.SetActive (false);
					select.gameObject.SetActive (true);		
				}
			}
			if(index==0){
				
				PriceOfMachingun.gameObject.SetActive (false);
				PriceOfAk47.gameObject.SetActive (false);
				Buy.gameObject.SetActive (false);
				select.gameObject.SetActive (true);	
				M1991_img.gameObject.SetActive (true);
				Machinegun_img.gameObject.SetActive (false);
				Ak47_img.gameObject.SetActive (false);
			}
        Guns[index].gameObject.SetActive(true);
    }
    public void SelectWeapon()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		// Saves the visible weapon's position as "GunIndex"; nothing here checks ownership.
		PlayerPrefs.SetInt("GunIndex", index);
        gunselection.gameObject.SetActive(false);
        levelselection.gameObject.SetActive(true);

    }
	public void Buy_Weapon(){

		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		// Below the machine gun price nothing is bought and the not-enough-coins image shows.
		// Example: a stored 5000 buys an unowned machine gun and leaves 1000.
		if(PlayerPrefs.GetInt ("TotalAmount")>=priceofmachinegun){
		if(TotalAmount>=priceofmachinegun && PlayerPrefs.GetInt( "machinegun")==0){
			Debug.Log ("TotalAmount >= priceofmachinegun");
				select.gameObject.SetActive (true);
				Buy.gameObject.SetActive (false);
			PriceOfMachingun.gameObject.SetActive (false);			
			PlayerPrefs.SetInt ("machinegun", 1);
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-priceofmachinegun;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);

			totalamount.text = "$"+PlayerPrefs.GetInt ("TotalAmount").ToString ();
		
		}

		// Checked separately from the machine gun branch, against both the static and stored
		// totals. Example: a stored 7000 buys an unowned AK47 and leaves 0.
		if(TotalAmount>=priceofAk47  && PlayerPrefs.GetInt( "ak47")==0 && PlayerPrefs.GetInt ("TotalAmount")>=priceofAk47){
			Debug.Log ("TotalAmount >= priceofAk47");
			select.gameObject.SetActive (true);
			Buy.gameObject.SetActive (false);
			PriceOfAk47.gameObject.SetActive (false);			
			PlayerPrefs.SetInt ("ak47", 1);
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-priceofAk47;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);		
			totalamount.text ="$"+ PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		}else
			NoEnoughCoins.gameObject.SetActive (true);
		// Runs after every purchase attempt, not only after failures, and hides the
		// not-enough-coins image one second later.
		StartCoroutine ("LessCoins");
	
	}
	/// <summary>
	/// Uses scaled time, so while the time scale is near zero the image stays up far longer.
	/// </summary>
	IEnumerator LessCoins() {

		yield return new WaitForSeconds (1.0f);
		NoEnoughCoins.gameObject.SetActive (false);
			}

	/// <summary>
	/// The argument is the pack size: 2, 3, 5, 7 or 10. Any other value, or too few coins for the
	/// chosen pack, shows the not-enough-coins image. Example: 12000 coins and value 5 add 5 to
	/// GrenadeAmmo and leave 2000.
	/// </summary>
	public void BuyGrenade(int grenadeBtn_Value){
		
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		if(grenadeBtn_Value ==2 && PlayerPrefs.GetInt ("TotalAmount")>=Grenade_2){
			
			// Read fresh each time, so the stored grenade count, not an earlier static value, is
			// the base for the addition.
			Grenades_Total = PlayerPrefs.GetInt ("GrenadeAmmo");

			PlayerPrefs.SetInt ("GrenadeAmmo", Grenades_Total + 2);
			
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-Grenade_2;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);
			
			totalamount.text = "$"+PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		else if(grenadeBtn_Value ==3 && PlayerPrefs.GetInt ("TotalAmount")>=Grenade_3){
			
			Grenades_Total = PlayerPrefs.GetInt ("GrenadeAmmo");
			
			PlayerPrefs.SetInt ("GrenadeAmmo", Grenades_Total + 3);
			
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-Grenade_3;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);
			
			totalamount.text = "$"+PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		else if(grenadeBtn_Value ==5 && PlayerPrefs.GetInt ("TotalAmount")>=Grenade_5){
			
			Grenades_Total = PlayerPrefs.GetInt ("GrenadeAmmo");
			
			PlayerPrefs.SetInt ("GrenadeAmmo", Grenades_Total + 5);
			
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-Grenade_5;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);
			
			totalamount.text = "$"+PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		else if(grenadeBtn_Value ==7 && PlayerPrefs.GetInt ("TotalAmount")>=Grenade_7){
			
			Grenades_Total = PlayerPrefs.GetInt ("GrenadeAmmo");
			
			PlayerPrefs.SetInt ("GrenadeAmmo", Grenades_Total + 7);
			
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-Grenade_7;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);
			
			totalamount.text = "$"+PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		else if(grenadeBtn_Value ==10 && PlayerPrefs.GetInt ("TotalAmount")>=Grenade_10){
			
			Grenades_Total = PlayerPrefs.GetInt ("GrenadeAmmo");
			
			PlayerPrefs.SetInt ("GrenadeAmmo", Grenades_Total + 10);
			
			TotalAmount= PlayerPrefs.GetInt ("TotalAmount")-Grenade_10;
			PlayerPrefs.SetInt ("TotalAmount", TotalAmount);
			
			totalamount.text ="$"+ PlayerPrefs.GetInt ("TotalAmount").ToString ();
		}
		else
			NoEnoughCoins.gameObject.SetActive (true);
		StartCoroutine ("LessCoins");

	}

}
