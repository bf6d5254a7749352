/*
 * Menu page that shows or hides itself together with MenuSet and forwards button presses to
 * UIManager.Obj when it exists.
 */
using UnityEngine;
public class MenuPage : MonoBehaviour {
	 public GameObject MenuSet;
	void Awake () {
		
	}
	// Use this for initialization
	void Start () {
	
	}
	public void Open()
	{
		gameObject.SetActive(true);
		MenuSet.SetActive(true);
	}
	public void Close()
	{
		gameObject.SetActive(false);
		MenuSet.SetActive(false);
	}
	/// <summary>
	/// Opens UIManager's upgrade page, not the level selection.
	/// </summary>
	public void ShowLevelselection()
	{
		if(UIManager.Obj)
		{
			UIManager.Obj.ShowUpgradePage();
		}
	}
	public void ShowSettingPage()
	{
		if(UIManager.Obj)
		{
			UIManager.Obj.ShowSettingPage();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
