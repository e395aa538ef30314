/*
 * Downloads a promotional image and shows it full screen as a GUITexture, or, when the flag is not
 * 1, notifies the RateMeListener object and loads the menu scene after three seconds. While the
 * image exists, OnGUI draws a close button and Update checks mouse releases over the image. Either
 * path destroys the image, disables this component, sends an analytics event and loads
 * menuLevelName.
 */
using System;
using System.Collections;
using UnityEngine;
public class ImageLoader : MonoBehaviour
{
	public string menuLevelName = "EnterUrMenupageName";
	public string gamePackageName = "YouPackageName";
	
	GameObject menuImg;
	public bool isPortraitGame = false;
	public static bool needChartBoost = true;
	
	// Close btn
	public GUIStyle closeBtn;
	
	public static ImageLoader mee;

	void Awake()
	{
		gameConfigs.gamePackageID = gamePackageName;
	}

	public void loadImageForMenuAd(string menuAdVal, string imageToLoad)
	{
		Int32 adFlag;
		// A missing or non-numeric value leaves adFlag at 0, so only a value that parses to 1
		// shows the ad.
		Int32.TryParse(menuAdVal, out adFlag);
		
		if (adFlag == 1)
		{
			Debug.Log("devtag load menuad Image=" + imageToLoad);
			
			// Only a URL longer than two characters starts the download; a null or shorter value
			// does nothing here.
			if (imageToLoad != null && imageToLoad.Length > 2)
			{
				StartCoroutine(LoadImage(imageToLoad));
			}
		}
		else
		{
			print("devtag nomenu ad require..");
			var listener = GameObject.Find("RateMeListener");

			if (listener != null)
			{
				listener.SendMessage("onMenuPageAdEvent");
			}

			// Invoke finds the method by its name string, so renaming loadmenusomedelay would
			// break this three-second delayed load.
			Invoke("loadmenusomedelay", 3f);
		}
	}
	
	void loadmenusomedelay()
	{
		Application.LoadLevel(menuLevelName);
	}
	
	IEnumerator LoadImage(string url)
	{
		var www = new WWW(url);
		yield return www;
		
		if (www.error == null)
		{
			menuImg = new GameObject();
			menuImg.AddComponent("GUITexture");
			// With zero scale the GUITexture's size comes only from pixelInset, so the image
			// covers exactly the screen.
			menuImg.transform.localScale = Vector3.zero;
			menuImg.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
			menuImg.transform.position = new Vector3(0, 0, 11);
			
			menuImg.guiTexture.texture = www.texture;
		}
		else
		{
			Application.LoadLevel(menuLevelName);
			print("devtag pic png NOT loaded IO=" + url);
		}
	}
	
	void Start ()
	{
		mee = this;
		gameConfigs.gamePackageID = gamePackageName;
	
		if (closeBtn == null || closeBtn.normal.background == null)
		{
			Debug.LogError("Hello...Pls add Close button image to the CloseBtn style in ImageLoader.cs");
		}
	}
	
	// The close button's place, y from the top. The size uses integer division of the width: at
	// width 1200 the button sits at x 1100, y 10, and is 80 by 80.
	Rect closeRect
	{
		get { return new Rect(Screen.width - (Screen.width / 12), 10f, Screen.width / 15, Screen.width / 15); }
	}

	void OnGUI()
	{
		if (menuImg != null)
		{
			if (GUI.Button(closeRect, "", closeBtn))
			{
				Destroy(menuImg);
				enabled = false;
				Analytics.gua.sendEventHit("NewAd", "MenuAdClosed", null, -1);
				
				var listener = GameObject.Find("RateMeListener");
				if (listener != null)
				{
					listener.SendMessage("onMenuPageAdEvent");
				}
				
				Application.LoadLevel(menuLevelName);
			}
		}
	}
	
	void Update ()
	{
		// A release on the close button is the close, which OnGUI handles after this.
		if (Input.GetMouseButtonUp(0) && !closeRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
		{
			MovementControl(Input.mousePosition);
		}
	}
	
	void MovementControl(Vector2 position)
	{
		// Unity's object truth check turns false once the image object is destroyed.
		if (menuImg && menuImg.guiTexture)
		{
			if (menuImg.guiTexture.GetScreenRect().Contains(position))
			{
				Analytics.gua.sendEventHit("NewAd", "MenuAdClick", null, -1);
			
				if (gameConfigs.menuAdClickLink.Length > 2)
				{
					enabled = false;
					Destroy(menuImg);
					Analytics.gua.sendEventHit("NewAd", "MenuAdClicked", null, -1);
					
					// Passes the text between the first and second '=': for a link ending in
					// "?id=com.a.b" this is "com.a.b".
					gameConfigs.mee.clickstorePHP(gameConfigs.menuAdClickLink.Split('=')[1], "menuad");
					
					// A link that already carries a referrer opens as it is; any other link gets
					// "&referrer=" plus gamePackageName and "_menuad" appended.
					if (gameConfigs.menuAdClickLink.Contains("referrer"))
					{
						Application.OpenURL(gameConfigs.menuAdClickLink);
					}
					else
					{
						Application.OpenURL(gameConfigs.menuAdClickLink + "&referrer=" + gamePackageName + "_menuad");
					}
				
					Application.LoadLevel(menuLevelName);
				}
				else
				{
					print("no link with menu page add.");
					Destroy(menuImg);
					enabled = false;
					Application.LoadLevel(menuLevelName);
					Analytics.gua.sendEventHit("NewAd", "MenuAdNotfound", null, -1);
				}
			}
		}
	}
}
