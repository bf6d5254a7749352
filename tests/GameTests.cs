/*
 * Runs the game's menu, vehicle, level, store, pause and power-up flows on the example's scenes in
 * the in-memory engine, judging results by PlayerPrefs, static fields and which objects are
 * active. The constructor clears PlayerPrefs, the static flags and the billing switch, then
 * registers the builders and loads Menu. That state is static and shared, which is why the
 * assembly attribute runs the tests one at a time.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a first run: empty PlayerPrefs, the example's "Menu" scene loaded, nothing paid.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one. The flags are
	/// cleared before LoadScene because the Menu scripts it wakes read them, as the first test
	/// shows.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		UIManager.IsLevelComplete = LevelCompletePage.IsLevelComplete = UpgradePage.IsOnce = LevelselectionPage.isOnce = false;
		Zenritro_IABManager.paid = false;
		Example.Register ();
		SceneManager.LoadScene ("Menu");
	}

	static UIManager UI => UIManager.Obj;
	static UpgradePage Upgrade => UIManager.Obj._upgradepage;
	static LevelselectionPage Levels => UIManager.Obj._levelselectionpage;

	/// <summary>
	/// Returns the names of the pages whose own object is on, in this fixed order, so a store
	/// opened over the menu reads MenuPage, then StorePage.
	/// </summary>
	static string[] Pages ()
	{
		var pages = new MonoBehaviour[] { UI._menupage, UI._levelselectionpage, UI._settingpage, UI._upgradepage, UI._storepage, UI._loadingpage };
		return pages.Where (page => page.gameObject.activeSelf).Select (page => page.name).ToArray ();
	}

	/// <summary>
	/// A key that was never set reads as the empty string and so counts as locked; a first run is
	/// expected to give 1.
	/// </summary>
	static int UnlockedVehicles () => StoreManager.BikeUnlock.Count (key => PlayerPrefs.GetString (key) == "Unlock");

	static bool PriceShown () => Upgrade.PlayText.transform.parent.gameObject.activeSelf;

	/// <summary>
	/// Child n of LevelsParent is the button for level n + 1, and its child 1 is the Lock object,
	/// so LevelLocked (0) asks about Level1.
	/// </summary>
	static bool LevelLocked (int child) => Levels.LevelsParent.transform.GetChild (child).GetChild (1).gameObject.activeSelf;

	/// <summary>
	/// IsLevelComplete makes the next Menu load open the vehicle page alone and keep the unlocked
	/// level count. A further load shows the menu again, so the flag acts only once.
	/// </summary>
	[Fact]
	public void MenuStartsAloneAndOpensTheVehiclePageOnceAfterALevel ()
	{
		Assert.Equal (1, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
		Assert.Equal (new[] { "MenuPage" }, Pages ());
		Assert.True (UI._menupage.MenuSet.activeSelf);

		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 5);
		UIManager.IsLevelComplete = true;
		SceneManager.LoadScene ("Menu");
		Assert.Equal (new[] { "UpgradePage" }, Pages ());
		Assert.Equal (5, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));

		SceneManager.LoadScene ("Menu");
		Assert.Equal (new[] { "MenuPage" }, Pages ());
	}

	/// <summary>
	/// The label names what a click will do: "Sound Off" while sound is on, and "Sound On" once it
	/// is muted to volume 0. After a Menu reload the label still shows the muted state.
	/// </summary>
	[Fact]
	public void SoundClickFlipsLabelAndVolumeAndTheChoiceStays ()
	{
		UI._menupage.ShowSettingPage ();
		Assert.Equal (new[] { "SettingPage" }, Pages ());
		Assert.Equal ("Sound Off", UI._settingpage.SoundTxt.text);

		UI._settingpage.OnSoundClick ();
		Assert.Equal ("Sound On", UI._settingpage.SoundTxt.text);
		Assert.Equal (0, AudioListener.volume);

		SceneManager.LoadScene ("Menu");
		UI._menupage.ShowSettingPage ();
		Assert.Equal ("Sound On", UI._settingpage.SoundTxt.text);
		UI._settingpage.OnSoundClick ();
		Assert.Equal ("Sound Off", UI._settingpage.SoundTxt.text);
		Assert.Equal (1, AudioListener.volume);

		UI._settingpage.ShowMenu ();
		Assert.Equal (new[] { "MenuPage" }, Pages ());
	}

	/// <summary>
	/// The vehicle index runs from 0 to 14. After seven presses, vehicle 7 costs 3500 (7 × 500) and
	/// shows model 1 with Paint7 and Outfit1. Only seven more presses reach 14, so the eighth
	/// checks that Next stops there and hides its button.
	/// </summary>
	[Fact]
	public void VehiclePageStepsThroughVehiclesAndStopsAtTheEnds ()
	{
		UI._menupage.ShowLevelselection ();
		Assert.Equal (new[] { "UpgradePage" }, Pages ());
		Assert.False (PriceShown ());
		Upgrade.Prev ();
		Assert.False (Upgrade.PrevBtn.activeSelf);
		Assert.False (PriceShown ());

		for (int i = 0; i < 7; i++)
			Upgrade.Next ();
		Assert.Equal ("$ " + StoreManager.BikeCost [7], Upgrade.PlayText.text);
		Assert.True (Upgrade.PrevBtn.activeSelf);
		Assert.Equal (new[] { false, true, false }, Upgrade.Car.Select (car => car.transform.parent.gameObject.activeSelf));
		Assert.Equal ("Paint7", Upgrade.Car [1].material.name);
		Assert.Equal ("Outfit1", Upgrade.Character.material.name);

		for (int i = 0; i < 8; i++)
			Upgrade.Next ();
		Assert.False (Upgrade.NextBtn.activeSelf);
		Assert.Equal ("$ " + StoreManager.BikeCost [14], Upgrade.PlayText.text);
		Upgrade.Prev ();
		Assert.True (Upgrade.NextBtn.activeSelf);
		Assert.Equal ("$ " + StoreManager.BikeCost [13], Upgrade.PlayText.text);
	}

	/// <summary>
	/// A balance equal to the cost is enough and leaves 0, while one coin short leaves the balance
	/// unchanged.
	/// </summary>
	[Fact]
	public void CoinsAreDeductedOnlyWhenTheyCoverTheCost ()
	{
		PlayerPrefs.SetInt (StoreManager.COINS, 500);
		Assert.False (StoreManager.CHECK_AND_DEDUCTCOINS (501));
		Assert.Equal (500, StoreManager.GET_COINS ());
		Assert.True (StoreManager.CHECK_AND_DEDUCTCOINS (500));
		Assert.Equal (0, StoreManager.GET_COINS ());
	}

	/// <summary>
	/// 600 coins buy vehicle 1 at 500, and the remaining 100 must show in CoinsTxt, the first child
	/// of Coins.
	/// </summary>
	[Fact]
	public void EnoughCoinsBuyTheShownVehicle ()
	{
		PlayerPrefs.SetInt (StoreManager.COINS, StoreManager.BikeCost [1] + 100);
		UI.ShowUpgradePage ();
		Upgrade.Next ();
		Upgrade.PlayTheGame ();
		Assert.Equal ("Unlock", PlayerPrefs.GetString (StoreManager.BikeUnlock [1]));
		Assert.False (PriceShown ());
		Assert.Equal ("100", UpdateMyCoins.Obj.transform.GetChild (0).GetComponent<Text> ().text);
	}

	/// <summary>
	/// With 100 coins vehicle 1 stays locked; once billing pays, the same button buys all 15
	/// vehicles without touching the coins.
	/// </summary>
	[Fact]
	public void TooFewCoinsLeaveTheVehicleLockedAndOfferAll ()
	{
		PlayerPrefs.SetInt (StoreManager.COINS, 100);
		UI.ShowUpgradePage ();
		Upgrade.Next ();
		Upgrade.PlayTheGame ();
		Assert.Equal (1, UnlockedVehicles ());

		Zenritro_IABManager.paid = true;
		Upgrade.PlayTheGame ();
		Assert.Equal (15, UnlockedVehicles ());
		Assert.Equal (100, StoreManager.GET_COINS ());
	}

	[Fact]
	public void AllVehiclesUnlockOnlyWhenPaid ()
	{
		UI.ShowUpgradePage ();
		Upgrade.UnlockAllCars ();
		Assert.Equal (1, UnlockedVehicles ());

		Zenritro_IABManager.paid = true;
		Upgrade.UnlockAllCars ();
		Assert.Equal (15, UnlockedVehicles ());
		UI.ShowUpgradePage ();
		Assert.False (Upgrade.UnlockAllBtn.activeSelf);
	}

	/// <summary>
	/// After a completed level with billing paid, opening the vehicle page buys all vehicles when 3
	/// or 6 levels are unlocked, but not when 4 are. A second open, even with vehicle 1 relocked,
	/// does not repeat the purchase.
	/// </summary>
	[Theory]
	[InlineData (3, 15)]
	[InlineData (6, 15)]
	[InlineData (4, 1)]
	public void AfterALevelTheVehiclePageOffersAllOnce (int levels, int unlocked)
	{
		Zenritro_IABManager.paid = LevelCompletePage.IsLevelComplete = true;
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, levels);
		UI.ShowUpgradePage ();
		Assert.Equal (unlocked, UnlockedVehicles ());

		PlayerPrefs.SetString (StoreManager.BikeUnlock [1], "Lock");
		UI.ShowUpgradePage ();
		Assert.Equal ("Lock", PlayerPrefs.GetString (StoreManager.BikeUnlock [1]));
	}

	[Fact]
	public void LevelPageOffersAllLevelsOnceAfterALevelWithFourUnlocked ()
	{
		Zenritro_IABManager.paid = LevelCompletePage.IsLevelComplete = true;
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 4);
		UI.ShowLevelSelectionPage ();
		Assert.Equal (15, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));

		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 4);
		UI.ShowLevelSelectionPage ();
		Assert.Equal (4, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
	}

	/// <summary>
	/// Up to four opens are allowed before the first popup, since the counter's starting point is
	/// not assumed. After that, three opens show none and the fourth shows it again, for both pages
	/// in turn.
	/// </summary>
	[Fact]
	public void UnlockAllPopupsShowAtEveryFourthOpen ()
	{
		foreach (var (open, popup) in new (System.Action, GameObject)[] { (UI.ShowUpgradePage, Upgrade.UnlockAllPopup), (UI.ShowLevelSelectionPage, Levels.UnlockPopup) }) {
			open ();
			for (int i = 0; i < 3 && !popup.activeSelf; i++)
				open ();
			Assert.True (popup.activeSelf);
			for (int i = 0; i < 3; i++) {
				open ();
				Assert.False (popup.activeSelf);
			}
			open ();
			Assert.True (popup.activeSelf);
		}
	}

	/// <summary>
	/// The unlock comes on a timer: the vehicle is still locked after 2.5 s and expected to unlock
	/// within 2 s more. So the delay must fall in that window, and the test takes real time.
	/// </summary>
	[Fact]
	public void ShareUnlocksTheShownVehicleAfterItsDelay ()
	{
		UI.ShowUpgradePage ();
		Upgrade.Next ();
		Upgrade.ShareNow ();
		Thread.Sleep (2500);
		Assert.Equal ("Lock", PlayerPrefs.GetString (StoreManager.BikeUnlock [1]));
		Assert.True (SpinWait.SpinUntil (() => !PriceShown (), 2000));
		Assert.Equal ("Unlock", PlayerPrefs.GetString (StoreManager.BikeUnlock [1]));
	}

	[Fact]
	public void PlayingAnUnlockedVehicleOpensTheLevels ()
	{
		PlayerPrefs.SetString (StoreManager.BikeUnlock [1], "Unlock");
		UI.ShowUpgradePage ();
		Upgrade.Next ();
		Upgrade.PlayTheGame ();
		Assert.Equal (1, UpgradePage.SelectVehicle);
		Assert.Equal (new[] { "LevelselectionPage" }, Pages ());
	}

	/// <summary>
	/// The button just below the count is open and the one at it is locked. The list shifts 390 to
	/// the left for each level past the first, so 4 gives -1170 and 13 gives -4680.
	/// </summary>
	[Theory]
	[InlineData (1, 0)]
	[InlineData (4, -1170)]
	[InlineData (7, -2340)]
	[InlineData (10, -3510)]
	[InlineData (13, -4680)]
	public void LevelLocksFollowTheUnlockedCountAndTheListScrolls (int unlocked, float x)
	{
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, unlocked);
		UI.ShowLevelSelectionPage ();
		Assert.False (LevelLocked (unlocked - 1));
		Assert.True (LevelLocked (unlocked));
		Assert.Equal (x, Levels.LevelsParent.transform.localPosition.x);
	}

	/// <summary>
	/// loading belongs to the Menu scene. After InGame loads, it still reads as active, but it
	/// tests false because LoadScene marked it destroyed.
	/// </summary>
	[Fact]
	public void AnUnlockedLevelLoadsInGame ()
	{
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 3);
		UI.ShowLevelSelectionPage ();
		var loading = UI._loadingpage;
		Levels.SelectLevel (3);
		Assert.Equal (3, LevelselectionPage.CurrentLevel);
		Assert.True (loading.gameObject.activeSelf);
		Assert.Equal ("InGame", SceneManager.GetActiveScene ().name);
		Assert.False (loading);
	}

	/// <summary>
	/// Picking locked level 4 only offers all levels. Unpaid, nothing changes; paid, all 15 unlock,
	/// the menu stays loaded and the unlock-all button hides.
	/// </summary>
	[Fact]
	public void ALockedLevelOffersAllLevels ()
	{
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 3);
		UI.ShowLevelSelectionPage ();
		Levels.SelectLevel (4);
		Assert.Equal (3, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));

		Zenritro_IABManager.paid = true;
		Levels.SelectLevel (4);
		Assert.Equal (15, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		UI.ShowLevelSelectionPage ();
		Assert.False (Levels.UnLockAll.activeSelf);
	}

	[Fact]
	public void LevelPageGoesBackToVehiclesAndMenu ()
	{
		UI.ShowLevelSelectionPage ();
		Levels.ShowUpgradePage ();
		Assert.Equal (new[] { "UpgradePage" }, Pages ());
		UI.ShowLevelSelectionPage ();
		Levels.ShowMenu ();
		Assert.Equal (new[] { "MenuPage" }, Pages ());
	}

	/// <summary>
	/// Stub audio sources have no clip, so the button sound still reports playing when checked.
	/// </summary>
	[Fact]
	public void StoreOpensOverTheCurrentPageAndButtonsSound ()
	{
		UI.ShowStorePage ();
		Assert.Equal (new[] { "MenuPage", "StorePage" }, Pages ());
		UI.ButtonSound ();
		Assert.True (UI.Button.isPlaying);
	}

	/// <summary>
	/// PausePage is built inactive, hence the search that includes inactive objects. Time.timeScale
	/// is set to 0 first so that Continue can be seen putting it back to 1.
	/// </summary>
	[Fact]
	public void PauseContinuesRestartsAndGoesHome ()
	{
		SceneManager.LoadScene ("InGame");
		var pause = (PausePage)Object.FindObjectOfType (typeof (PausePage), true);
		pause.Open ();
		Assert.True (GameManager.isGamePause && pause.gameObject.activeSelf);
		Time.timeScale = 0;
		pause.Continue ();
		Assert.False (GameManager.isGamePause || pause.gameObject.activeSelf);
		Assert.Equal (1, Time.timeScale);

		pause.Restart ();
		Assert.True (GameManager.IsLevelFail && GameManager.Obj._levelfailpage.activeSelf);

		var loading = GameManager.Obj._loadingpage;
		pause.Home ();
		Assert.True (loading.gameObject.activeSelf);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		Assert.Equal (new[] { "UpgradePage" }, Pages ());
	}

	/// <summary>
	/// Road's children 0 and 1 are the spawners, and 2 and 3 are expected to be their placed
	/// powers, in order. The None spawner keeps one of the four powers on, and the Shield spawner
	/// keeps only Shield.
	/// </summary>
	[Fact]
	public void PowerUpSpawnersShowTheirPower ()
	{
		SceneManager.LoadScene ("InGame");
		var road = SceneManager.GetActiveScene ().GetRootGameObjects ().Single (o => o.name == "Road").transform;
		var shown = Enumerable.Range (2, 2).Select (i => road.GetChild (i).Cast<Transform> ().Where (power => power.gameObject.activeSelf).Select (power => power.name)).ToArray ();
		Assert.Single (shown [0]);
		Assert.Equal (new[] { "Shield" }, shown [1]);
	}
}
