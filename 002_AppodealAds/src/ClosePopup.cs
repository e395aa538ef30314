using UnityEngine;

public class ClosePopup : MonoBehaviour {

		public GameObject	Popup;
		public GameObject ScrollCamera;
		public bool IsRequestPopup = false;

		void OnMouseDown(){
				MainMenu.IsFBPopupOpened = false;		
				ScrollCamera.SetActive(false);
				// Request popups are destroyed at once, so the slide tween and DestroyThis act on
				// a destroyed object. Other popups slide to y 30 and stay alive.
				if(IsRequestPopup)
						Destroy(Popup);
		  iTween.MoveTo (Popup,iTween.Hash("y",30,"time",0.5f,"oncomplete","DestroyThis","oncompletetarget",gameObject));
		}
		
		public void DestroyThis(){
				if(IsRequestPopup)
						Destroy(Popup);
		}
}
