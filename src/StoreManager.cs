using System.Linq;
using UnityEngine;

public static class StoreManager
{
	public const string LEVELS_UNLOCK = "LEVELS_UNLOCK";
	public const string ISPLAYING_SOUND = "ISPLAYING_SOUND";
	internal const string COINS = "COINS";

	/// <summary>
	/// One PlayerPrefs key a vehicle, holding "Unlock" or "Lock".
	/// </summary>
	public static string[] BikeUnlock = Enumerable.Range (0, 15).Select (i => "BIKE_UNLOCK_" + i).ToArray ();

	/// <summary>
	/// Vehicle prices in coins: slot 0 is free, each next one costs 500 more.
	/// </summary>
	public static int[] BikeCost = Enumerable.Range (0, 15).Select (i => i * 500).ToArray ();

	public static int GET_COINS ()
	{
		return PlayerPrefs.GetInt (COINS);
	}

	public static bool CHECK_AND_DEDUCTCOINS (int cost)
	{
		if (GET_COINS () < cost)
			return false;
		PlayerPrefs.SetInt (COINS, GET_COINS () - cost);
		return true;
	}
}
