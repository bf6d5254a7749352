/*
 * Each time it is enabled, hides its own renderer, spawns the prefab as a sibling with all
 * children switched off, then turns on one random child or the children named after the chosen
 * power.
 */
using UnityEngine;

public class PoweupInstance : MonoBehaviour
{
	public GameObject Powerprefab;

	GameObject[] Powers;

	public enum Powername
	{
		None,
		Health,
		Shield,
		Coin,
		Battery
	}

	public Powername power;

	GameObject obj;

	 void OnEnable()
	{
		if (GetComponent<Renderer>())
			GetComponent<Renderer>().enabled = false;

		obj = Instantiate(Powerprefab, transform.position, transform.rotation) as GameObject;
		obj.transform.parent = transform.parent;

		Powers = new GameObject [obj.transform.childCount];

		int i = 0;
		foreach (Transform child in obj.transform) {

			Powers [i] = child.gameObject;
			Powers [i].SetActive (false);
			i++;
		}

		if (power == Powername.None) {
			// The int overload of Random.Range excludes its maximum, so the index runs from 0 to
			// Length minus 1.
			Powers [Random.Range (0, Powers.Length)].SetActive (true);
		} else {
			Enablepower (power.ToString ());

		}

	}

	void Enablepower(string Name){
		foreach (Transform child in obj.transform) {
			// Substring match, so more than one child can be enabled.
			if (child.name.Contains (Name)) {
				child.gameObject.SetActive (true);
			} else {
				child.gameObject.SetActive (false);
			}
		}
	}

}
