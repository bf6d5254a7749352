// The start: it does Unity's part for the game's scripts. It builds the objects that the "Menu" and
// "InGame" scene files would hold, loads "Menu", and delivers one button click a line from standard
// input (`Type.Method` or `Type.Method N`), printing the screen after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Each input line names a type and a public method; the method runs on the first component of
	/// that type in the scene. The loop ends when standard input closes and ReadLine gives null.
	/// </summary>
	public static void Main ()
	{
		// This must come first, because LoadScene looks the name up in SceneManager.builders and
		// throws for a name that was never registered.
		Register ();
		SceneManager.LoadScene ("Menu");
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Splitting on both the dot and the space turns "LevelselectionPage.SelectLevel 3"
			// into three words and "UpgradePage.Next" into two. An empty line gives one empty
			// word, which skips the type lookup.
			var words = line.Trim ().Split ('.', ' ');
			var type = words [0] == "" ? null : typeof (UIManager).Assembly.GetType (words [0]);
			// Inactive objects count too, so a page that is switched off can still be reached; the
			// result is null when no component of the type exists.
			var target = type == null ? null : Object.FindObjectOfType (type, true);
			// DeclaredOnly leaves out inherited methods such as MonoBehaviour.Invoke or
			// GetComponent.
			var method = target && words.Length > 1 ? type.GetMethod (words [1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
			int number = 0;
			// The method's parameter count must equal the number of words after the method name,
			// and a third word must parse as an int. So "SelectLevel x", or SelectLevel with no
			// number, prints the refusal.
			if (method == null || method.GetParameters ().Length != words.Length - 2 || (words.Length > 2 && !int.TryParse (words [2], out number)))
				Console.WriteLine ("Nothing in " + SceneManager.GetActiveScene ().name + " answers " + line);
			else
				method.Invoke (target, words.Length > 2 ? new object[] { number } : null);
			Print ();
		}
	}

	/// <summary>
	/// Builders run inside LoadScene after the old objects are cleared, so every load makes fresh
	/// objects.
	/// </summary>
	public static void Register ()
	{
		SceneManager.builders ["Menu"] = Menu;
		SceneManager.builders ["InGame"] = InGame;
	}

	static void Print ()
	{
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name);
		foreach (var root in SceneManager.GetActiveScene ().GetRootGameObjects ())
			Print (root.transform, "  ");
	}

	/// <summary>
	/// An inactive object is skipped with its whole subtree. The label after the name is a Text's
	/// text, else a renderer's material name, as in "Car: Paint7"; a renderer with no material
	/// prints just ": ".
	/// </summary>
	static void Print (Transform transform, string indent)
	{
		if (!transform.gameObject.activeSelf)
			return;
		var text = transform.GetComponent<Text> ();
		var renderer = transform.GetComponent<Renderer> ();
		Console.WriteLine (indent + transform.name + (text ? ": " + text.text : renderer ? ": " + renderer.material?.name : ""));
		foreach (Transform child in transform)
			Print (child, indent + "  ");
	}

	/// <summary>
	/// A new object is already active, so SetActive (true) here wakes nothing; its scripts get
	/// Awake and Start only when LoadScene wakes the finished scene, and SetActive (false) keeps
	/// the object asleep then.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var gameObject = new GameObject (name);
		if (parent)
			gameObject.transform.parent = parent.transform;
		gameObject.SetActive (active);
		return gameObject;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new ()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Materials ("Paint", 15) gives Paint0 to Paint14, one for each index.
	/// </summary>
	static Material[] Materials (string name, int count)
	{
		return Enumerable.Range (0, count).Select (i => new Material { name = name + i }).ToArray ();
	}

	static void Menu ()
	{
		var ui = Add<UIManager> ("UIManager");
		ui.Menubg = ui.gameObject.AddComponent<AudioSource> ();
		ui.PreMenu = ui.gameObject.AddComponent<AudioSource> ();
		ui.MenuAmbience = ui.gameObject.AddComponent<AudioSource> ();
		ui.Button = ui.gameObject.AddComponent<AudioSource> ();

		ui._menupage = Add<MenuPage> ("MenuPage");
		ui._menupage.MenuSet = Make ("MenuSet");

		ui._settingpage = Add<SettingPage> ("SettingPage");
		ui._settingpage.SoundTxt = Add<Text> ("SoundTxt", ui._settingpage.gameObject);

		var upgrade = ui._upgradepage = Add<UpgradePage> ("UpgradePage");
		var page = upgrade.gameObject;
		// PlayText sits under PriceBtn; the tests treat an active PriceBtn as the price being
		// shown.
		upgrade.PlayText = Add<Text> ("PlayText", Make ("PriceBtn", page));
		upgrade.UnlockAllBtn = Make ("UnlockAllBtn", page);
		upgrade.UnlockAllPopup = Make ("UnlockAllPopup", page);
		upgrade.NextBtn = Make ("NextBtn", page);
		upgrade.PrevBtn = Make ("PrevBtn", page);
		upgrade.Effect = Make ("Effect", page);
		upgrade.HandSymbol = Make ("HandSymbol", page);
		upgrade.UpgradeSet = Make ("UpgradeSet");
		// This makes three models, Model0 to Model2, each holding a Car renderer; the tests read
		// which model object is active.
		upgrade.Car = Enumerable.Range (0, 3).Select (i => Add<MeshRenderer> ("Car", Make ("Model" + i, upgrade.UpgradeSet))).ToArray ();
		upgrade.CarMat = Materials ("Paint", 15);
		upgrade.Character = Add<SkinnedMeshRenderer> ("Character", upgrade.UpgradeSet);
		upgrade.CharMat = Materials ("Outfit", 6);

		var levels = ui._levelselectionpage = Add<LevelselectionPage> ("LevelselectionPage");
		levels.LevelsParent = Make ("Levels", levels.gameObject);
		for (int i = 1; i <= 15; i++) {
			// Each of Level1 to Level15 holds Number at child 0 and Lock at child 1, the index the
			// tests read to see a lock.
			var button = Make ("Level" + i, levels.LevelsParent);
			Make ("Number", button);
			Make ("Lock", button);
		}
		levels.UnLockAll = Make ("UnLockAll", levels.gameObject);
		levels.UnlockPopup = Make ("UnlockPopup", levels.gameObject);

		ui._storepage = Add<StorePage> ("StorePage");
		ui._loadingpage = Add<LoadingPage> ("LoadingPage");
		Add<Text> ("CoinsTxt", Add<UpdateMyCoins> ("Coins").gameObject);
		Add<GameConfigs2018> ("Ads");
		Add<Zenritro_IABManager> ("Billing");
	}

	static void InGame ()
	{
		var game = Add<GameManager> ("GameManager");
		game._levelfailpage = Make ("LevelFailPage", game.gameObject, false);
		game._loadingpage = Add<LoadingPage> ("LoadingPage", game.gameObject, false);
		Add<PausePage> ("PausePage", null, false);

		// Unity keeps prefabs out of the scene; here the prefab waits under an inactive holder.
		var prefab = Make ("Power", Make ("Prefabs", null, false));
		foreach (var name in new[] { "Health", "Shield", "Coin", "Battery" })
			Make (name, prefab);
		var road = Make ("Road");
		// Two spawners, SpawnerNone and SpawnerShield, share the one prefab and differ only in the
		// power they are given.
		foreach (var power in new[] { PoweupInstance.Powername.None, PoweupInstance.Powername.Shield }) {
			var spawner = Add<PoweupInstance> ("Spawner" + power, road);
			spawner.Powerprefab = prefab;
			spawner.power = power;
		}
	}
}
