/*
 * Drives one level tile on the level-selection map: it shows the tile's stars and lock state and,
 * on a click, opens the shared mission popup for that level. Start reads starsToShow and isLocked,
 * which LevelsManager sets after creating the tile. A click counts only if it starts while the
 * popup is closed and ends, without a camera drag, on an unlocked tile.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {

	public TextMesh _Text;
	bool isDowned;
	/// <summary>
	/// 0 means unlocked and 1 locked.
	/// </summary>
	public int isLocked=1;
	public int starsToShow=1;
	public GameObject[] starObjs,states;
	
	void Start () {
	
		// Values 0 to 3 switch on that many of the three stars; any other value leaves them as
		// they are in the prefab.
		if(starsToShow==1)
		{
			starObjs[0].SetActive(true);
			starObjs[1].SetActive(false);
			starObjs[2].SetActive(false);

		}else if(starsToShow==2)
		{
			starObjs[0].SetActive(true);
			starObjs[1].SetActive(true);
			starObjs[2].SetActive(false);
			
		}else if(starsToShow==0)
		{
			starObjs[0].SetActive(false);
			starObjs[1].SetActive(false);
			starObjs[2].SetActive(false);
			
		}else if(starsToShow==3)
		{
			starObjs[0].SetActive(true);
			starObjs[1].SetActive(true);
			starObjs[2].SetActive(true);			
		}

		// Unlocked tiles show states[0] and the number label; locked ones show states[1] and
		// states[2].
		if(isLocked==0)
		{
			states[0].SetActive(true);
			states[1].SetActive(false);
			states[2].SetActive(false);
			
			_Text.gameObject.SetActive(true);
		}else{
			states[0].SetActive(false);
			states[1].SetActive(true);
			states[2].SetActive(true);
		
		}
	}


	
	void OnMouseDown () {
		// A press registers only while the popup is scaled to zero, that is, closed.
		if(LevelsManager. mee. missionPopup.transform.localScale==Vector3.zero)

		{isDowned=true;}
	}
	
	void OnMouseUp () {
		// A nonzero ydiff on the camera counts as a drag, so no popup opens.
		if(isDowned &&RTCameraController.mee.ydiff==0&&isLocked==0){


			// CHANGE STARS

			if(LevelsManager. mee)
			{
				if(starsToShow==1)
				{
			
					LevelsManager.mee.PopupStarObjs[0].SetActive(true);
					LevelsManager.mee.PopupStarObjs[1].SetActive(false);
					LevelsManager.mee.PopupStarObjs[2].SetActive(false);
					
				}else if(starsToShow==2)
				{
					LevelsManager.mee.PopupStarObjs[0].SetActive(true);
					LevelsManager.mee.PopupStarObjs[1].SetActive(true);
					LevelsManager.mee.PopupStarObjs[2].SetActive(false);
					
				}else if(starsToShow==0)
				{
					LevelsManager.mee.PopupStarObjs[0].SetActive(false);
					LevelsManager.mee.PopupStarObjs[1].SetActive(false);
					LevelsManager.mee.PopupStarObjs[2].SetActive(false);
					
				}else if(starsToShow==3)
				{
					LevelsManager.mee.PopupStarObjs[0].SetActive(true);
					LevelsManager.mee.PopupStarObjs[1].SetActive(true);
					LevelsManager.mee.PopupStarObjs[2].SetActive(true);
				}
			}

			print ("clickedOn"+_Text.text);
			// The mission number comes from the tile's label, which LevelsManager sets to its
			// index plus one.
			missionsScript.missionNumber=(int.Parse(_Text.text));
			
			iTween.ScaleTo(LevelsManager. mee. missionPopup,iTween.Hash("x",1,"y",1,"z",1,"time",0.5f));
			missionsScript.mee.closeMissionPop(false);
			// The first click initializes missions before counting; later clicks only recount.
			if(!missionsScript.missionsEnabled){
				missionsScript.missionsEnabled=true;
				missionsScript.mee.InitializeIT();
				missionsScript.mee.assignCurrentCount();
			}else{
				missionsScript.mee.assignCurrentCount();
			}
			
			if(parseScoreLoaderScript.obj)
			
			{
				parseScoreLoaderScript.obj.getAllScoresFromParse(missionsScript.missionNumber);
			}
			isDowned=false;
			
		}else if(isLocked==1){
			print ("is locked");


		}
		isDowned=false;
	}
}
