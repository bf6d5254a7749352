/*
 * Runs the in-game manager: Awake publishes the instance in Obj, and its methods show the fail
 * page or open the loading page.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Obj;

	public static bool isGamePause;
	public static bool IsLevelComplete;
	public static bool IsLevelFail;

	public GameObject _levelfailpage;
	public LoadingPage _loadingpage;

	private void Awake ()
	{
		Obj = this;
	}

	public void ShowLevelFailPage ()
	{
		IsLevelFail = true;
		_levelfailpage.SetActive (true);
	}

	public void ShowLoadingPage ()
	{
		_loadingpage.Open ();
	}
}
