/*
 * Waits until the streamed data for the static levelName is fully available, then loads that
 * level.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	GUITexture loadTexture;
		
	public static string levelName = string.Empty;
	void Start () 
	{
		
	}
		
	void Update () 
	{
		if( Application.GetStreamProgressForLevel(levelName) == 1 )
				{
					Application.LoadLevel( levelName );
				}
	}
}
