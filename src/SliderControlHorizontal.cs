/*
 * Builds and scrolls a horizontal strip of leaderboard tiles for one level. createStoredLevels
 * makes one tile per Parse user showing name, level score and picture, then sets the scroll limits
 * and enables the drag collider. Update drags the strip when a press starts on a ParseProfile
 * collider, clamps it between minXLimit and maxXLimit, and tracks taps on tiles. HideMe and
 * destroyObjects remove the tiles and reset drag state, and IsForcedHide keeps a hidden strip from
 * being rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;


public class SliderControlHorizontal : MonoBehaviour 
{
	private string clickedon = string.Empty;
	public GameObject sliderpage;
	public int totalButtons = 10;
	public float gapBetween = 5.0f;
	public float tilesShowing = 3.0f;
	public float topLimit = 0.2f;
	public float bottomLimit = 0.4f;
	private bool mousedown;
	private float inix;
	private float finx;
	private float diff;
	private Vector3 sliderpos;
	private float outspeed;
	private bool directclick = false;
	public Texture[] aa;
	public static SliderControlHorizontal mee;
	public GameObject[] itemArray ;
	public GameObject refObj;
	public Texture2D RandomProfilePic;
	private int resultIndex = -1;
	public static bool[] locks = new bool[]{false , true , true, true, true, true, true, true, true, true, true, true, true, true, true, true};
	public int levelNumber;
	public IEnumerable<ParseUser> usersList;
	public bool itemsCreated = false;
	public Camera ScrollCamera;
	private Ray ray;
	private RaycastHit hit;
	private BoxCollider ScrollerCollider;

	private float maxXLimit;
	private float minXLimit;
	private string[] allCreatedItes;
	public static bool levelsCreated = false;
	private List <string> displayedIds;
	private float yDeff = -0.09f;

	void Awake()
	{
		mee = this;
		// With multi-touch off, the drag logic follows a single touch through Input.mousePosition.
		Input.multiTouchEnabled = false;
		levelsCreated = false;
		ScrollerCollider = GetComponentInChildren<BoxCollider> ();
		// The drag collider stays off until tiles exist.
		ScrollerCollider.gameObject.SetActive (false);
		

	}
	/// <summary>
	/// Static, so after HideMe sets it, every later createStoredLevels returns before building
	/// tiles; nothing in this class clears it.
	/// </summary>
	public static bool IsForcedHide;
	
	public void HideMe()
	{
		IsForcedHide = true;
		parseScoreLoaderScript.obj.callSlider = false;
		parseScoreLoaderScript.obj.visibleList = false;
		ScrollerCollider.gameObject.SetActive (false);
		destroyObjects ();
	}
	
	void Update () 
	{
		ray = ScrollCamera.ScreenPointToRay (Input.mousePosition);


		if(itemsCreated)
		{

			if(Application.loadedLevelName == "TryAgain")
			{
				sliderpos = sliderpage.transform.position;
				sliderpos.y = 0.8f;
				sliderpage.transform.position = sliderpos;
			}

			if(mousedown == true)
			{
				finx = Input.mousePosition.x;
				diff = finx - inix;
				inix = finx;
				// The strip moves 1/100 of the pointer's horizontal pixel change per frame, so 40
				// pixels right moves it 0.4 units.
				outspeed = (diff*0.01f);
				sliderpos = sliderpage.transform.position;
				sliderpos.x = sliderpos.x+outspeed;
				if(sliderpos.x < minXLimit)
					sliderpos.x = minXLimit;
				if(sliderpos.x > maxXLimit)
					sliderpos.x = maxXLimit;
				sliderpage.transform.position = sliderpos;
				// Moving more than 5 pixels in one frame cancels the tap, so releasing after a
				// drag is not treated as a click.
				if(diff > 5 || diff < -5)
				directclick = false;
			}else{
				sliderpos = sliderpage.transform.position;
				// After release, the last step is halved and applied every frame, so the strip
				// glides on about as far again and comes to rest.
				outspeed = outspeed*0.5f;
				sliderpos.x = sliderpos.x + outspeed;
				if(sliderpos.x < minXLimit)
					sliderpos.x = minXLimit;
				if(sliderpos.x > maxXLimit)
					sliderpos.x = maxXLimit;
				sliderpage.transform.position = sliderpos;
			}

			if(Input.GetMouseButtonUp(0) ) 
			{

				mousedown = false;
				if(directclick)
				{
						print ("clicked" + clickedon);
						// A tap only prints which button was hit.
						for (int i = 1; i < totalButtons + 1; i++) {
								if (clickedon == "Button" + i) {
										print ("do work of " + clickedon);
										break;
								}
						}
				}
				directclick = false;
				clickedon = "none";
			}
			if (Input.GetMouseButtonDown(0))
			{
			
				float ClikedYPOS = Input.mousePosition.y/Screen.height; 
				if (Physics.Raycast (ray, out hit))
				{
					if(hit.collider.tag == "ParseProfile")
					{
					print ("limits::" + bottomLimit + ":::" + topLimit + "::::" + ClikedYPOS);
						mousedown = true;
						inix = Input.mousePosition.x;
					}
				}

				for (int i = 1; i < totalButtons + 1; i++) 
				{
					if(itemArray[i-1].guiTexture.GetScreenRect().Contains( Input.mousePosition ))
					{
						clickedon = "Button" + i;
						directclick = true;
					}
				}
			}
		
		}
}



	public void createStoredLevels()
	{
		print ("------- createStoredLevels totalButtons::" + totalButtons);
		// displayedIds is cleared per build so a Facebook user listed more than once gets a single
		// tile.
		displayedIds = new List<string>();
		itemArray = new GameObject[totalButtons];
		resultIndex = 0;

		// In LevelSelection the build is cancelled while the missionsScript object is not at unit
		// scale, and the list is marked not visible.
		if (Application.loadedLevelName == "LevelSelection") {
			if (Object.FindObjectOfType<missionsScript> ().transform.localScale != Vector3.one) {
				parseScoreLoaderScript.obj.visibleList = false;			
				return;
			}
		}
		if(Application.loadedLevelName == "TryAgain")
		{
			Vector3 temp;
			temp = sliderpage.transform.position;
			temp.y = 0.8f	;
			sliderpage.transform.position = temp;
		}
		if(IsForcedHide)
		{
			return;
		}

		foreach (ParseUser user in usersList) 
		{
			print ("resultIndex:::" + resultIndex);
			// The score comes from the user field "level" plus levelNumber, for example "level3".
			int currentScore = user.Get<int>("level"+levelNumber);
			string playerName = user.Get<string>("myname");
				string FBUserID = string.Empty;
			if(FB.IsLoggedIn)
			{
				FBUserID =  user.Get<string>("FBUserID");
				if(FBUserID == FB.UserId)
				{
					playerName = MainMenu.Instance.GetPlayerName(FBUserID);
				}
			}
			Debug.Log("slider playerName::: " +  playerName + ":::player level" + levelNumber+ "score:::" + currentScore);
				if(FB.IsLoggedIn)
				{
					if(displayedIds.Contains(FBUserID))
					{
						// A skipped duplicate also lowers totalButtons, so the scroll limits below
						// count only tiles actually made.
						totalButtons--;
						continue;
					}
					else
					{
						displayedIds.Add(FBUserID);
					}
				}
		    	itemArray[resultIndex] =  Instantiate(refObj) as GameObject;
		    	print ("------ gapBetween-------" + gapBetween);
		    	itemArray[resultIndex].transform.parent = sliderpage.transform;
			    // Tiles sit gapBetween apart, starting at local x 0.
			    itemArray[resultIndex].transform.localPosition = new Vector3(resultIndex*gapBetween,0,0);

			    itemArray[resultIndex].name = "Button" + resultIndex;
				// Names of 7 or more characters are cut to their first 7.
				itemArray[resultIndex].GetComponent<LevelTile>()._name.text = playerName.Length >= 7 ? playerName.Substring(0, 7) : playerName;
				itemArray[resultIndex].GetComponent<LevelTile>()._score.text =  "" + currentScore;
				if(FB.IsLoggedIn)
				{
					itemArray[resultIndex].GetComponent<LevelTile>()._profilePic.material.mainTexture =  MainMenu.Instance.GetProfilePic(FBUserID);
				}
				else
				{
					// Random.Range(0, 2) returns 0 or 1, so roughly half the tiles get
					// RandomProfilePic as their background.
					int hasProfilePic = Random.Range (0, 2);
					if (hasProfilePic == 1) {
						itemArray[resultIndex].GetComponent<LevelTile> ()._profilePicBG.material.mainTexture = RandomProfilePic;
					}
				}

	
			resultIndex++;
		}

		itemsCreated = true;
		ScrollerCollider.gameObject.SetActive (true);
		if (totalButtons >= 3) 
		{
			// The strip may move left by one gap for each tile beyond three. With gapBetween 5 and
			// 6 tiles, minXLimit is 5 - 15 = -10 and maxXLimit is 5.5. With fewer than 3 tiles
			// both limits are equal, so the strip cannot move.
			minXLimit = gapBetween - ((totalButtons - 3) * gapBetween);
		} 
		else 
		{
			minXLimit = gapBetween + 0.5f;
		}
		maxXLimit = gapBetween + 0.5f;
		print ("minXLimit" + minXLimit);
		print ("maxXLimit" + maxXLimit);
		print ("bofore pos" + transform.position);
		transform.position = new Vector3 (maxXLimit, 1.54f, transform.position.z);
		print ("after pos" + transform.position);

		// The hide checks run again after building, so tiles made while the missions view is
		// scaled or the strip is forced hidden are removed at once.
		if (Application.loadedLevelName == "LevelSelection") {
			if (Object.FindObjectOfType<missionsScript> ().transform.localScale != Vector3.one) {
				mee.HideMe ();			
				return;
			}
		}
		if (IsForcedHide) {
			mee.HideMe ();
		}
	}

	public void destroyObjects()
	{
		print("SliderControlHorizontal destroyObjects");
		for (int i = 0; i < totalButtons; i++) 
		{
			print ("destroy::"+i);
			Destroy (itemArray [i]);
		}
		itemsCreated = false;
		itemArray = null;
		// totalButtons ends at 0, so it has to be set again before the next createStoredLevels,
		// which sizes itemArray from it.
		totalButtons = 0;
		mousedown = false;
		inix = 0;
		finx = 0;
		diff = 0;
		outspeed = 0;
		minXLimit = 0;
		maxXLimit = 0;
		resultIndex = -1;
		directclick = false;
		transform.position = Vector3.zero;
	}

}
