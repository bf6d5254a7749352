/*
 * Shows or hides the loading screen by switching its own object.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour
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
