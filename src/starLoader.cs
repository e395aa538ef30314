/*
 * Restores the saved mute flag, defaulting to false, and shrinks the loading bar's width to zero
 * over five seconds.
 */
using UnityEngine;
using YourCommonTools;

public class starLoader : MonoBehaviour
{

	public GameObject loadingBar;

	void Start ()
	{
		mute.isMuted = bool.Parse(PlayerPrefs.GetString(GameEnums.isMuted,"false"));
		iTween.ScaleTo (loadingBar, iTween.Hash ("x", 0, "time", 5, "easetype", "linear"));
	}
	
	void Update ()
	{
	}
}
