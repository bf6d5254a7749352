/*
 * Opens or closes the store by switching its own object.
 */
using UnityEngine;

public class StorePage : MonoBehaviour
{
	public void Open ()
	{
		gameObject.SetActive (true);
	}

	public void Close ()
	{
		gameObject.SetActive (false);
	}
}
