/*
 * Handles clicks on the level-selection screen: each left press casts a ray from _camera and acts
 * on the hit object's name, going to game mode at once or, after a short Invoke delay, changing
 * scene or closing the mission popup. All input is ignored while MainMenu reports its popup open.
 */
using UnityEngine;
public class levelSelectionUI : MonoBehaviour {
	
	public Camera _camera;
	public static levelSelectionUI mee;
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	
	void Update () {
		
		if(MainMenu.IsFBPopupOpened){
			return;
		}
		if(Input.GetMouseButtonDown(0))
		{
			ray = _camera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit))
			{
				// The tests have no else, but a hit object has one name, so at most one branch
				// runs per click.
				if(hit.transform.name == "replay")
				{										
						if(SliderControlHorizontal.mee){
							SliderControlHorizontal.mee.HideMe();
						}
						MironoMultiManager.mee.gotoGameMode();
					}
					
					if(hit.transform.name == "charSelection")
					{
						// Invoke calls by method name, so renaming a target method breaks this
						// call without a compile error.
						Invoke("gotoCharSelection",0.3f);
					}
					
					if(hit.transform.name == "home")
					{
						Invoke("gotoHome",0.3f);
					}
					
					if(hit.transform.name == "closeMission")
					{
						Invoke("closePop",0.2f);
					}
					
					if(hit.transform.name == "playMissionBtn")
					{
						Invoke("gotoGamesingle",0.3f);
					}
			}
		}
	
	}
	
	
	void gotoCharSelection(){
		if(SliderControlHorizontal.mee){
			SliderControlHorizontal.mee.HideMe();
		}
		if(PopupManager.mee){
			PopupManager.mee.showLoadingAnim();
		}
		
		Application.LoadLevel("characterSelection");
	}
	
	void gotoHome(){
		if(SliderControlHorizontal.mee){
			SliderControlHorizontal.mee.HideMe();
		}
		if(PopupManager.mee){
			PopupManager.mee.showLoadingAnim();
		}
		
		Application.LoadLevel("Menu");
	}
	void gotoGamesingle(){
		// Checked again since the popup may open during the delay.
		if(MainMenu.IsFBPopupOpened){
			return;
		}
		if(SliderControlHorizontal.mee){
			SliderControlHorizontal.mee.HideMe();
		}
		if(PopupManager.mee){
			PopupManager.mee.showLoadingAnim();
		}
		
		Application.LoadLevelAsync("Game_Single");
	}
	
	public void closePop(){
		if(MainMenu.IsFBPopupOpened){
			return;
		}
		missionsScript.mee.closeMissionPop(true);
		if(SliderControlHorizontal.mee){
			SliderControlHorizontal.mee.HideMe();
		}
	}
}
