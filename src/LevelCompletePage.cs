using UnityEngine;

public class LevelCompletePage : MonoBehaviour
{
	/// <summary>
	/// Set when a level is completed; the level and vehicle pages make their offer after it.
	/// </summary>
	public static bool IsLevelComplete;
}
