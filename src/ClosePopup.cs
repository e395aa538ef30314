/*
 * Slides a popup in and out when MainMenu raises its events, and IsRequestPopup picks which
 * show/close pair it listens to. Showing sets MainMenu.IsFBPopupOpened and turns the scroll camera
 * on. Closing, by event or by click, clears both, then tweens the popup to y 30 and calls
 * DestroyThis when the tween ends.
 */
using UnityEngine;

public class ClosePopup : MonoBehaviour {

		public GameObject	Popup;
		public GameObject ScrollCamera;
		public bool IsRequestPopup = false;

		void OnEnable(){
				if(IsRequestPopup){
						MainMenu.RequestPopupEvent += ShowPopup;
						MainMenu.CloseRequestPopupEvent += OnMouseDown;
				}
				else{
						MainMenu.PopupEvent += ShowPopup;
						MainMenu.ClosePopupEvent += OnMouseDown;
				}
		}

		/// <summary>
		/// Removes all four handlers whichever pair OnEnable added, since removing a handler that
		/// was never added does nothing in C#.
		/// </summary>
		void OnDisable(){
				MainMenu.RequestPopupEvent -= ShowPopup;
				MainMenu.CloseRequestPopupEvent -= OnMouseDown;
				MainMenu.PopupEvent -= ShowPopup;
				MainMenu.ClosePopupEvent -= OnMouseDown;
		}

		// Slides the popup from y 30 into view, the way OnMouseDown slides it out.
		void ShowPopup(){
				MainMenu.IsFBPopupOpened = true;
				ScrollCamera.SetActive(true);
				iTween.MoveTo (Popup,iTween.Hash("y",0,"time",0.5f));
		}

		void OnMouseDown(){
				MainMenu.IsFBPopupOpened = false;		
				ScrollCamera.SetActive(false);
				if(IsRequestPopup)
						Destroy(Popup);
		  iTween.MoveTo (Popup,iTween.Hash("y",30,"time",0.5f,"oncomplete","DestroyThis","oncompletetarget",gameObject));
		}
		
		public void DestroyThis(){
				if(IsRequestPopup)
						Destroy(Popup);
		}
}
