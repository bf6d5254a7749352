/*
 * Shows and hides the settings panel and toggles game sound. The on/off state is kept in
 * PlayerPrefs as the string "true" or "false" and applied to the global AudioListener volume.
 * Start stores "true" on first run, and Open and the toggle both reapply the stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPage : MonoBehaviour
{

	public Text SoundTxt;

	private void Awake()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		if (!PlayerPrefs.HasKey(StoreManager.ISPLAYING_SOUND)) {
			PlayerPrefs.SetString (StoreManager.ISPLAYING_SOUND, "true");
		}
        CheckSound ();
	}

	public void Open ()
	{
		gameObject.SetActive (true);
        CheckSound ();
	}


	public void Close ()
	{
		gameObject.SetActive (false);
	}


	public void ShowMenu ()
	{
		if (UIManager.Obj) {
			UIManager.Obj.ShowMenuPage ();
		}
	}


	void CheckSound ()
	{
        // The label names the action the button will take, so with sound on it reads "Sound Off".
        // Any stored value other than "true" or "false" leaves both the text and the volume
        // unchanged.
        if (PlayerPrefs.GetString (StoreManager.ISPLAYING_SOUND) == "true") {
			if (SoundTxt != null) {
				SoundTxt.text = "Sound Off";
			}
			AudioListener.volume = 1.0f;
        } else if (PlayerPrefs.GetString (StoreManager.ISPLAYING_SOUND) == "false") {
			if (SoundTxt != null) {
				SoundTxt.text = "Sound On";
			}
			AudioListener.volume = 0;
		}
	}

	public void OnSoundClick ()
	{		
		if (PlayerPrefs.GetString (StoreManager.ISPLAYING_SOUND) == "true") {
			PlayerPrefs.SetString (StoreManager.ISPLAYING_SOUND, "false");
		} else if (PlayerPrefs.GetString (StoreManager.ISPLAYING_SOUND) == "false") {
			PlayerPrefs.SetString (StoreManager.ISPLAYING_SOUND, "true");
		}
		CheckSound ();
	
		Debug.Log ("Code for OnSoundClick :::");
	}
}
