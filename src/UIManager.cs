/*
 * Switches between the menu pages and registers itself as the static Obj in Awake, where it also
 * clears the game's pause, complete and fail flags. Start sets the unlocked-level count to 1 if it
 * is missing. It then opens the upgrade page after a completed level and the menu page otherwise.
 * Each Show method hides every page first, except the store and loading pages, which open over
 * whatever page is showing.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{

	public static UIManager Obj = null;


	public MenuPage _menupage;
	public LevelselectionPage _levelselectionpage;
	public SettingPage _settingpage;
	public UpgradePage _upgradepage;
	public StorePage _storepage;
	public LoadingPage _loadingpage;

	public static bool IsLevelComplete;

	public AudioSource Menubg,PreMenu,MenuAmbience;
	public AudioSource Button;


	private void Awake()
	{
		Obj = this;

		GameManager.isGamePause = false;
		GameManager.IsLevelComplete = false;
		GameManager.IsLevelFail = false;
	}

	// Use this for initialization
	void Start ()
	{
		if (GameConfigs2018.mee) {
			GameConfigs2018.mee.showRotationAds(LevelselectionPage.CurrentLevel, AdsPageType.menu, false);
		}

		if (!PlayerPrefs.HasKey (StoreManager.LEVELS_UNLOCK)) {
			PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 1);
		}

		// The flag is reset here, so a later return to this scene shows the menu unless the flag
		// is set again.
		if (IsLevelComplete) {
			IsLevelComplete = false;
			ShowUpgradePage ();
		} else {
			ShowMenuPage ();
		}
	}
		

	void HideAll ()
	{				
		_menupage.Close ();
		_levelselectionpage.Close ();
		_settingpage.Close ();
		_upgradepage.Close ();
		_storepage.Close ();
		_loadingpage.Close ();
	}

	public void ShowMenuPage ()
	{
		Menubg.Stop ();
		PreMenu.Play ();
		MenuAmbience.Play ();
		// PreMenu plays for two seconds, then PlayMenuBg stops it and starts the menu background.
		Invoke ("PlayMenuBg", 2.0f);

		HideAll ();

		_menupage.Open ();
	}
	void PlayMenuBg()
	{
		Menubg.Play ();
		PreMenu.Stop ();
	}

	public void ShowLevelSelectionPage ()
	{
		HideAll ();
		Menubg.volume = 0.6f;
		MenuAmbience.Stop ();
		_levelselectionpage.Open ();
	}

	public void ShowSettingPage ()
	{
		HideAll ();
	
		_settingpage.Open ();
	}

	public void ShowUpgradePage ()
	{
		HideAll ();

		_upgradepage.Open ();

	}


	public void ShowLevelCompletePage ()
	{
		

	}

	public void ShowLevelFailPage ()
	{
		
	}

	public void ShowStorePage ()
	{		
		_storepage.Open ();
	}


	public void ShowLoadingPage ()
	{
        _loadingpage.Open ();
	}
		

	public void ButtonSound(){

		// Skips the click while the previous one is still playing, so rapid clicks do not restart
		// the sound.
		if (!Button.isPlaying) {
			Button.Play ();
		}

	}
		
}
