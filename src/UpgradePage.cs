/*
 * Vehicle selection page. Index walks over the StoreManager.BikeUnlock keys, each stored in
 * PlayerPrefs as "Unlock" or "Lock". AssignLocks redraws the preview, price button, hand hint and
 * unlock-all prompts for that index, and Open, Next, Prev and every unlock path end in it. Playing
 * an unlocked vehicle saves its index in SelectVehicle and goes to level selection. A locked one
 * is bought with coins, or else routed to the unlock-all purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePage : MonoBehaviour
{
	public static UpgradePage Obj;

	public Text PlayText;
	int Index;
	public static int SelectVehicle;

	public GameObject UnlockAllBtn;
	public GameObject UnlockAllPopup;
	public GameObject UpgradeSet;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	int UnlockCount = 0;
	public GameObject Effect;
	public GameObject HandSymbol;
	static bool isFirstTime = false;


	/// <summary>
	/// First-run defaults: only the first vehicle starts unlocked. Open copies entry i into each
	/// missing key, so BikeUnlock can have at most 15 entries.
	/// </summary>
	static string[] UpgradeLocks = new string[15] {"Unlock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock","Lock"};

	public Material[] CarMat;
	public Material[] CharMat;

	public MeshRenderer[] Car;
	public SkinnedMeshRenderer Character;

	Vector3[] posi = new Vector3[15];
	int CharCount = 6;
	int CarCount = 3;

	// Use this for initialization
	void Start ()
	{
		Obj = this;

	}

	public void Open ()
	{
		gameObject.SetActive (true);
		UnlockAllPopup.SetActive (false);

		// Counts page openings; AssignLocks shows the unlock-all popup once the count reaches 4
		// and then resets it.
		PageOPenCount++;

		UpgradeSet.SetActive (true);
		if (Index <= 0)
			PrevBtn.SetActive (false);

		for (int i = 0; i < StoreManager.BikeUnlock.Length; i++) {

			if (!PlayerPrefs.HasKey (StoreManager.BikeUnlock [i])) {
				PlayerPrefs.SetString (StoreManager.BikeUnlock [i], UpgradeLocks [i]);
			}
		}

		if (isFirstTime) {
			HandSymbol.SetActive (false);

		}
		AssignLocks ();

	}

	void ChangeCarAndCharacter ()
	{
		for (int i = 0; i < Car.Length; i++) {
			Car [i].transform.parent.gameObject.SetActive (false);

		}		
		// Models and skins cycle by index. With three cars and six character materials, index 7
		// shows car 1 with character material 1. The car material uses the unreduced index, so
		// CarMat needs one entry per vehicle.
		Car [Index % CarCount].transform.parent.gameObject.SetActive (true);
		Car [Index % CarCount].material = CarMat [Index];

		Character.material = CharMat [Index % CharCount];


	}



	public void Close ()
	{
		gameObject.SetActive (false);
		UpgradeSet.SetActive (false);
	}



	public void ShowLevelselection ()
	{
		if (UIManager.Obj) {
			UIManager.Obj.ShowLevelSelectionPage ();
		}
	}


	

	public void Next ()
	{
		if (Index < StoreManager.BikeUnlock.Length - 1) {
			Index += 1;
		}
		PrevBtn.SetActive (true);
		if (Index >= StoreManager.BikeUnlock.Length - 1) {
			NextBtn.SetActive (false);
		}
		Effect.SetActive (false);
		Effect.SetActive (true);

		AssignLocks ();
	}

	public void Prev ()
	{
		if (Index > 0) {
			Index -= 1;
		}
		if (Index <= 0) {
			PrevBtn.SetActive (false);
		}
		
		NextBtn.SetActive (true);

		Effect.SetActive (false);
		Effect.SetActive (true);
		AssignLocks ();		
	}


	public void AssignLocks ()
	{
		UnlockCount = 0;

		ChangeCarAndCharacter ();

		for (int i = 0; i < StoreManager.BikeUnlock.Length; i++) {
			if (PlayerPrefs.GetString (StoreManager.BikeUnlock [i]) == "Unlock") {
				UnlockCount++;
			}				
				
		}

		// After a completed level, with exactly 3 or 6 levels unlocked and some vehicle still
		// locked, the unlock-all purchase is offered. Because IsOnce is static, this happens once
		// per app run.
		if ((LevelCompletePage.IsLevelComplete && PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK) == 3 && UnlockCount < StoreManager.BikeUnlock.Length && !IsOnce) ||  
			(LevelCompletePage.IsLevelComplete && PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK) == 6 && UnlockCount < StoreManager.BikeUnlock.Length && !IsOnce)) {
	
			IsOnce = true;
			UnlockAllCars ();
			PageOPenCount = 0;
		} else {

			if (PageOPenCount >= 4) {
				PageOPenCount = 0;
				UnlockAllPopup.SetActive (true);
			}
		}
			
		// With every vehicle unlocked, both unlock-all prompts are hidden, overriding the popup
		// shown just above.
		if (UnlockCount >= StoreManager.BikeUnlock.Length) {
			UnlockAllBtn.SetActive (false);
			UnlockAllPopup.SetActive (false);
		}


		if (PlayerPrefs.GetString (StoreManager.BikeUnlock [Index]) == "Unlock") {
			PlayText.gameObject.transform.parent.gameObject.SetActive (false);
			if (!isFirstTime)
				HandSymbol.SetActive (true);
		} else {
			PlayText.gameObject.transform.parent.gameObject.SetActive (true);
			PlayText.text = "$ " + StoreManager.BikeCost [Index].ToString ();			
			HandSymbol.SetActive (false);
		}


	}

	public void CloseUnlockPopup(){
		
		UnlockAllPopup.SetActive (false);
	}

	public void PlayTheGame ()
	{

		if (PlayerPrefs.GetString (StoreManager.BikeUnlock [Index]) == "Unlock") {
			Close ();
			UIManager.Obj.ShowLevelSelectionPage ();

			SelectVehicle = Index;

			if (PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK) >= 1 && !isFirstTime)
				isFirstTime = true;
		} else {
			// When the coin check passes, saves the unlock and refreshes the page and coin label.
			// Otherwise it falls through to the unlock-all purchase.
			if (StoreManager.CHECK_AND_DEDUCTCOINS (StoreManager.BikeCost [Index])) {
				PlayerPrefs.SetString (StoreManager.BikeUnlock [Index], "Unlock");
				AssignLocks ();
				UpdateMyCoins.UpdateCoins ();
			}else{
			
				UnlockAllCars ();
			}
		}


	}

	public void UnlockAllCars ()
	{
		if (Zenritro_IABManager.mee) {
			Zenritro_IABManager.mee.BUY (1);
		}
	}

	/// <summary>
	/// Static, so it can be called without a page instance; writes "Unlock" to every vehicle key.
	/// </summary>
	public static void UNLOCK_ALL_CARS ()
	{
		for (int i = 0; i < StoreManager.BikeUnlock.Length; i++) {
			PlayerPrefs.SetString (StoreManager.BikeUnlock [i], UpgradeLocks [0]);
		}		
	}
	public void ShareNow() {
		// Index is read only when Unlock runs, so switching vehicles within the three seconds
		// unlocks the newly shown one.
		Invoke ("Unlock", 3.0f);
	}

	void Unlock() {
		PlayerPrefs.SetString (StoreManager.BikeUnlock [Index], UpgradeLocks [0]);
		AssignLocks ();
	}

	public static bool IsOnce = false;
	static int PageOPenCount = 0;
}
