/*
 * After 0.3 seconds, loads the scene named by the static NextScene.
 */
using UnityEngine;
using System.Collections;

public class Wait : MonoBehaviour 
{
	public static string NextScene="MainMenu";
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(NextScene);
	}
}
