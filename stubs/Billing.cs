// Stand-in for the in-app billing store: every purchase answers unpaid and unlocks nothing.
// Product 1 is all vehicles, 2 all levels.
using UnityEngine;

public class Zenritro_IABManager : MonoBehaviour
{
	public static Zenritro_IABManager mee;

	// Only a test's own call sets this.
	internal static bool paid;

	void Awake ()
	{
		mee = this;
	}

	public void BUY (int product)
	{
		if (!paid) {
			Debug.Log ("Purchase of product " + product + " did not go through");
		} else if (product == 1) {
			UpgradePage.UNLOCK_ALL_CARS ();
		} else if (product == 2) {
			LevelselectionPage.UNLOCK_ALL_LEVELS ();
		}
	}
}
