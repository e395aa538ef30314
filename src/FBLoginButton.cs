/*
 * Runs a Facebook button whose role is set by the IsAskForLives and IsShare flags. Its label
 * follows the login state, set once in Start and again on each MainMenu.LoggedInEvent while
 * enabled. When logged out, a click stores what MainMenu should do after login and raises
 * LoginEvent. When logged in, it opens the ask-for-keys popup, shares, or raises LoginEvent again.
 */
using UnityEngine;

public class FBLoginButton : MonoBehaviour
{

		public TextMesh LoginText;
		public delegate void Login();
		public static event Login LoginEvent;
		public bool		IsAskForLives = false;
		public bool	 	IsShare = false;
		public bool 	ShouldBeActive = false;
	
		// Use this for initialization
		void Start ()
		{
				LoggedInEventHandler (FB.IsLoggedIn);
		}
	
		
		void OnMouseDown(){
				if(!FB.IsLoggedIn){
						if(IsShare)
								MainMenu.IsShareOnLoggedIn = true;
						if(IsAskForLives)
								MainMenu.OpenPopupOnLoggedIn = true;
						LoginEvent();
				}
				else if(IsAskForLives){
						// A second click while a popup is already open does nothing.
						if(MainMenu.IsFBPopupOpened)
								return;
						MainMenu.Instance.OpenPopup();
				}
				else if(IsShare){
					MainMenu.Instance.Share();
				}				
				else
				LoginEvent ();
		}
		

		void OnEnable ()
		{
				MainMenu.LoggedInEvent += LoggedInEventHandler;
		}
	
		void OnDisable ()
		{
				MainMenu.LoggedInEvent -= LoggedInEventHandler;
		}
	
		void OnDestroy ()
		{
				MainMenu.LoggedInEvent -= LoggedInEventHandler;
		}
	
		void LoggedInEventHandler (bool isLoggedIn)
		{
				if (!LoginText)
						return;
				if (isLoggedIn){
					if(IsAskForLives)
						LoginText.text = "Get Keys";
					else if(IsShare)
						LoginText.text = "Share It";
					else
						LoginText.text = "Disconnect";
						// This check sits outside the if/else chain, so it runs for every
						// logged-in role. Any button without ShouldBeActive hides itself after
						// login.
						if(!ShouldBeActive)
								gameObject.SetActive(false);}
				else {
						if(!IsShare)
				LoginText.text = "Connect";
						if(IsAskForLives)
								LoginText.text = "Get Keys";
				}
		}
}
