/*
 * Shows the StoreManager coin balance in the Text on this object's first child. The static
 * reference lets any code refresh it through UpdateCoins without holding an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMyCoins : MonoBehaviour
{

	static Text CoinsTxt;
	public static UpdateMyCoins Obj;

	private void Awake ()
	{
		Obj = this;

		CoinsTxt = gameObject.transform.GetChild (0).GetComponent<Text> ();
	}


	private void Start ()
	{
		UpdateCoins ();		
	}

	public static void UpdateCoins ()
	{
		if (CoinsTxt != null)
			CoinsTxt.text = StoreManager.GET_COINS ().ToString ();
	}

	private void Update ()
	{
		
	}
}
