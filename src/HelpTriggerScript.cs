/*
 * Raises a tutorial hint flag and freezes the game by setting Time.timeScale to 0 when the
 * collider enters an obstacle or a named hint zone while help is on. Each flag is raised at most
 * once, since nothing here clears it.
 */
using Parse;
using UnityEngine;

public class HelpTriggerScript : MonoBehaviour 
{
	public static bool showLeftHelp = false;
	public static bool showRightHelp = false;
	public static bool showRollHelp = false;
	public static bool showJumpHelp = false;

	void Start () 
	{
		
	}

	void OnTriggerEnter(Collider col)
	{
		if(!HelpController.isHelpOn)
			return;


		// Tags select the jump and roll hints and object names select right and left; only the
		// first matching branch runs.
		if(col.tag == "Obstacle" && !showJumpHelp)
		{
			showJumpHelp = true;

			Time.timeScale = 0;
			print ("**showJumpHelp**");
		}
		else if(col.tag == "SlideObstacle" && !showRollHelp)
		{
			showRollHelp = true;
		
			Time.timeScale = 0;

			print ("**showRollHelp**");
		}
		else if(col.name == "rigthHelp" && !showRightHelp)
		{
			showRightHelp = true;
			
			Time.timeScale = 0;
			
			print ("**showRightHelp**");
			
		}
		else if(col.name == "leftHelp" && !showLeftHelp)
		{
			showLeftHelp = true;
			
			Time.timeScale = 0;
			
			print ("**showRightHelp**");
		}
	}
}
