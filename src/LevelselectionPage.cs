/*
 * Shows the level selection screen, marks each level locked or unlocked from the count stored in
 * PlayerPrefs under StoreManager.LEVELS_UNLOCK, and scrolls the level strip toward the latest
 * unlocked levels. Open runs the flow: it counts openings, may offer the unlock-all purchase or
 * popup, hides the unlock-all button at 15, refreshes the locks, and requests a rotation ad.
 * SelectLevel stores the chosen number in static CurrentLevel and loads "InGame", or starts the
 * purchase for a locked level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelselectionPage : MonoBehaviour {
	public GameObject LevelsParent;
	int totallevels;
	int unlokedlevelcount;

	GameObject LevelnumberObj;
	public GameObject UnLockAll;
	public GameObject UnlockPopup;

	/// <summary>
	/// Static, so the count survives closing the page and scene reloads; it is reset to zero
	/// whenever a prompt is shown.
	/// </summary>
	static int PageOPenCount=0;

	public static LevelselectionPage Obj;
	void Awake()
	{
		Obj=this;
	}
	public static int CurrentLevel=1;
	// Use this for initialization
	void Start () {
		unlokedlevelcount = 0;
	}
	public void Open()
	{
		gameObject.SetActive(true);
		UnlockPopup.SetActive(false);
		PageOPenCount++;
		// Needs a completed level and exactly 4 stored unlocks; static isOnce limits this
		// automatic purchase offer to once per run.
		if (LevelCompletePage.IsLevelComplete && PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK) == 4 && PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK) < 15 &&!isOnce) {
			isOnce = true;
			UnlockAllLevels ();
			PageOPenCount = 0;
		}else if(PageOPenCount>=4 && PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)<15)
		{
			// Otherwise every fourth opening while fewer than 15 levels are unlocked shows the
			// popup.
			PageOPenCount=0;
			UnlockPopup.SetActive(true);
		}
		if (PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK) >= 15)
		{
			UnLockAll.SetActive(false);
		}

		AssignLocks();
		if(GameConfigs2018.mee){
			Zenritro_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
			GameConfigs2018.mee.showRotationAds(CurrentLevel, AdsPageType.upgradeOrLevelSelection,false);
		}
	}
	public void Close()
	{
		gameObject.SetActive(false);
	}
	public void ShowMenu()
	{

		if(UIManager.Obj)
		{
			UIManager.Obj.ShowMenuPage();
		}
	}
	public void CloseUnlockPopup()
	{
		    UnlockPopup.SetActive(false);
	}
	public void ShowUpgradePage()
	{

		if(UIManager.Obj)
		{
			UIManager.Obj.ShowUpgradePage();
		}
	}
	public void SelectLevel(int Index)
	{
		Debug.Log (Index + "..." + PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
		// Index is 1-based: with 5 unlocked, indexes 1 to 5 load the scene and 6 starts the
		// purchase.
		if (PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK) >= Index) {
			CurrentLevel = Index;
			if (UIManager.Obj) {
				UIManager.Obj.ShowLoadingPage ();
			}
			SceneManager.LoadScene ("InGame");
		} else {
			UnlockAllLevels ();
		}
	}
	public void AssignLocks()
	{

		totallevels = LevelsParent.transform.childCount;
		unlokedlevelcount = PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK);
		for(int i=0;i<totallevels;i++)
		{
			// Child 0 of each level button is always shown, and child 1 is the lock overlay, shown
			// when i is not below the stored count.
			if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)>i)
			{
				LevelsParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
				LevelsParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}else{
				LevelsParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
				LevelsParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.SetActive(true);
			}
		}
		// Slides the strip left 1170 units for each block of three unlocks beyond the first three,
		// up to -4680; for example 7 unlocked gives -2340.
		if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)>12)
		{
			LevelsParent.transform.localPosition=new Vector3(-4680,0,0);
		}
		else if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)>9)
		{
			LevelsParent.transform.localPosition=new Vector3(-3510,0,0);
		}
		else if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)>6)
		{
			LevelsParent.transform.localPosition=new Vector3(-2340,0,0);
		}
		else if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK)>3)
		{
			LevelsParent.transform.localPosition=new Vector3(-1170,0,0);
		}
		else
		{
			LevelsParent.transform.localPosition=new Vector3(0,0,0);
		}



		unlokedlevelcount = 0;
	}
	public void UnlockAllLevels()
	{
		if(Zenritro_IABManager.mee){
			Zenritro_IABManager.mee.BUY(2);
		}
	}
	public static void UNLOCK_ALL_LEVELS()
	{
		PlayerPrefs.SetInt(StoreManager.LEVELS_UNLOCK, 15);
	}
	public static bool isOnce=false;
}
