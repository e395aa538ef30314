/*
 * Shows MainMenu's pending request count on start and asks MainMenu to refresh requests. A click
 * opens the request list unless a popup is already open.
 */
using UnityEngine;

public class FBMessageButton : MonoBehaviour
{

		public	 TextMesh CounterTxt;

		// Use this for initialization
		void Start ()
		{
				GotMessages();
				updateRequests();
		}
		void updateRequests ()
		{
				MainMenu.Instance.RefreshRequests();
		}
		public void GotMessages ()
		{
				if (CounterTxt) {
						CounterTxt.text = MainMenu.Instance.NoOfRequests.ToString ();
				}
		}
		void OnMouseDown ()
		{ 
		print("Fb messages clicked");
				if(MainMenu.IsFBPopupOpened)
						return;
				MainMenu.Instance.ShowRequests ();
		}
		void OnDestroy(){
				CancelInvoke("updateRequests");
		}
}
