// Stand-in for the ad network: it takes the game's ad requests, logs them and shows no ad.
using UnityEngine;

public enum AdsPageType
{
	menu,
	upgradeOrLevelSelection
}

public class Zenritro_AdmobManager
{
	public static AdsPageType needAutoInterstitial;
}

public class GameConfigs2018 : MonoBehaviour
{
	public static GameConfigs2018 mee;

	void Awake ()
	{
		mee = this;
	}

	public void showRotationAds (int level, AdsPageType page, bool flag)
	{
		Debug.Log ("Ad requested for level " + level + " on " + page + ": no ad shown");
	}
}
