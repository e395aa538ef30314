/*
 * Runs the in-app store screen. Start initialises Google Play billing through Prime31's GoogleIAB,
 * attaches handlers to its events and queries the products in skus. Taps on named objects start
 * purchases or grant one-time coin rewards saved in PlayerPrefs. Coins and keys come only after a
 * consume succeeds: finished purchases and owned items from the inventory query are consumed, and
 * the consume-success handler hands the product id to checkWithProductId.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class storeTween : MonoBehaviour {
	public Transform[] place;
	public Material[] levels;
	public float speed;
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	/// <summary>
	/// Static, reset to 0 in Start; release swipes move it within 0 to 4, and Swipe passes it to
	/// checkCharacterLocks each frame.
	/// </summary>
	public static int index = 0;
	GUITexture[] allChildren;
	private float screenWidth;
	private float screenHight;
	public GameObject playOrBuy;
	private Texture2D playTexture;
	private Texture2D buyTexture;
	public Camera clickcam;
	public float FadeTime=0.5f;
	
	public static bool isLoggedinOnFacebook = false;
	public static bool haspublishpermissions = false;
	public static bool friendsInvited = false;

	static Dictionary<string,int>dk;
	
	/// <summary>
	/// Product ids sent to the inventory query; the buy buttons in Swipe and the switch in
	/// checkWithProductId use the same literals, so a product change must be made in all three.
	/// </summary>
	string[] skus=new string[]
	{
		"com.calvivia.runrun3d2.propack","com.calvivia.runrun3d2.boosterpack","com.calvivia.runrun3d2.superpack",
	"com.calvivia.runrun3d2.megapack","com.calvivia.runrun3d2.ultrapack","com.calvivia.runrun3d2.supersurpluspack",
	"com.calvivia.runrun3d2.supersmashpack","com.calvivia.runrun3d2.minikeypack","com.calvivia.runrun3d2.megakeyspack"
		}	;	
	
	float scalingObj = 1.5f;
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	void Start () {		
		index = 0;
		speed = 20.0f;
		if(!PlayerPrefs.HasKey(GameEnums.TotalUnlockedChars)){
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,0);
		}

		string Base64EncodedPublicKey=
			"YOUR_GOOGLE_PLAY_LICENSE_KEY";
			
		// Handlers are attached right after init and before queryInventory is called, so its
		// result events find them in place.
		GoogleIAB.init( Base64EncodedPublicKey );
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		
		// Items still owned from an earlier purchase come back here and are consumed in
		// queryInventorySucceededEvent, which then pays them out.
		GoogleIAB.queryInventory( skus );
		
		// ShareDone and ShareDone2 mark the one-time share and invite rewards; 0 means not yet
		// paid.
		if(!PlayerPrefs.HasKey("ShareDone")){
			PlayerPrefs.SetInt("ShareDone",0);
		}
		
		if(!PlayerPrefs.HasKey("ShareDone2")){
			PlayerPrefs.SetInt("ShareDone2",0);
		}
		
		gameConfigs.mee.runActions(gameConfigs.INGAME_page);
		gameConfigs.mee.hidePoup();
				
	}
	
	// The events outlive the scene: a store left behind would take each purchase again.
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}
	
	/// <summary>
	/// Every reward starts here, after a successful consume, whether the purchase was just made or
	/// found at startup.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase obj )
	{
		checkWithProductId(obj.productId);		
	}
	
	void Update()
	{
		if(Application.loadedLevelName!="StorePage"){
			return;
		}
		Swipe();
		
	}
	

	
	public void checkCharacterLocks(int checkLock){
		if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars) >= checkLock){
			
		}
	}
	
	/// <summary>
	/// On press, raycasts from the main camera and acts on the hit object's name; on release, a
	/// near-vertical currentSwipe steps index up for y above 0 or down for y below 0.
	/// </summary>
	public void Swipe () {
		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Ray _ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			
			if (Physics.Raycast(_ray1, out hit))
			{				
				
					// Pays 2000 coins once; RecommendDone is not seeded in Start, but GetInt
					// returns 0 for a missing key, so the first tap still pays.
					if(hit.transform.name == "Recommend" && PlayerPrefs.GetInt("RecommendDone")==0)
					{
						print("isclicked on google............");
						PlayerPrefs.SetInt("RecommendDone",1);
						PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) +2000);
					}
					if(hit.transform.name == "Share")
					{
						print("isclicked on FB.............");
						// Share and invite pay through giveCoins and giveCoins2 after two seconds;
						// Invoke finds them by name, so renaming either method stops the reward
						// with no compile error.
						Invoke("giveCoins", 2f);
					}
					if(hit.transform.name == "invite")
					{
						Invoke("giveCoins2", 2f);
					}
									if(hit.transform.name == "BoosterPackBuy")
									{
										print("Booster pack...........");
										// Only starts the purchase; coins are added later, once
										// purchaseSucceededEvent has consumed the product and the
										// consume has succeeded.
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.boosterpack", "payload that gets stored and returned");
									}
									
									if(hit.transform.name == "ProPackBuy")
									{
										print("PRO pack...........");
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.propack", "payload that gets stored and returned");
									}
									
									if(hit.transform.name == "SuperPackBuy")
									{
										print("SuperPackBuy pack...........");
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.superpack", "payload that gets stored and returned");
									}
									
									if(hit.transform.name == "MegaPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.megapack", "payload that gets stored and returned");
										print("MegaPackBuy pack...........");
									}
									
									if(hit.transform.name == "UltraPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.ultrapack", "payload that gets stored and returned");										
										print("UltraPackBuy pack...........");
										
									}
									
									if(hit.transform.name == "SuperSurplusPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.supersurpluspack", "payload that gets stored and returned");
										print("SuperSurplusPackBuy pack...........");
									}
									
									if(hit.transform.name == "SuperSmashPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.supersmashpack", "payload that gets stored and returned");
										print("SuperSmash pack...........");
									}
									
									if(hit.transform.name == "MiniKeysPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.minikeypack", "payload that gets stored and returned");
										print("MiniKeys pack...........");
									}
									
									if(hit.transform.name == "MegaKeysPackBuy")
									{
										GoogleIAB.purchaseProduct ("com.calvivia.runrun3d2.megakeyspack", "payload that gets stored and returned");
										print("mega pack...........");
									}
			
									if(hit.transform.name == "Home")
									{
									
									}
				
			}			
			
			
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.transform.name == "BuyBtn")
				{
					if(index==0){
					}
					if(index==1){
					}
				}
				
				
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{	
			if(currentSwipe.y>0)
			{	
				// Only near-vertical swipes count: x must lie strictly between -0.5 and 0.5.
				if(currentSwipe.x>-0.5f && currentSwipe.x<0.5f)
				{
					// The bound keeps index at most 4; e.g. an upward swipe at 4 leaves it at 4,
					// while one at 3 makes it 4.
					if(index<4){
						index++;
						if(index==0){
						}
						if(index==1){
						}
						if(index==2)
						{
						}
					}
				}
			}
			
			if(currentSwipe.y<0)
			{
				
				if(currentSwipe.x>-0.5f && currentSwipe.x<0.5f)
				{
					if(index>0){
						index--;
						if(index==0){
						}
						if(index==1){
						}
						if(index==2)
						{
						}
					}
				}	
			}
			
		}
		checkCharacterLocks(index);
	}
	
	void giveCoins(){
		// The flag is set before coins are added, so only the first call pays; e.g. 500 coins
		// become 2500, and a later share leaves them there.
		if(PlayerPrefs.GetInt("ShareDone")==0){
			PlayerPrefs.SetInt("ShareDone",1);
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) +2000);
		}
	}
	
	void giveCoins2(){
		if(PlayerPrefs.GetInt("ShareDone2")==0){
			PlayerPrefs.SetInt("ShareDone2",1);
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) +5000);
		}
	}
	
	void purchaseFailedEvent( string error, int code )
	{
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Each owned product is consumed, so each passes through consumePurchaseSucceededEvent and
		// gets its reward.
		foreach(GooglePurchase itm in purchases)
		{
			GoogleIAB.consumeProduct(itm.productId);
		}
		
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{			
		// Consuming makes the product buyable again and, on success, triggers the payout in
		// consumePurchaseSucceededEvent.
		GoogleIAB.consumeProduct(purchase.productId);
		
	}
	
	
	void dialogCompletedWithUrlEvent( string url )
	{
		string[] requestIds = url.Split( '&' );
			print("unityy friends="+requestIds.Length);
			
			// friendsInvited is static and not stored in PlayerPrefs, so this 5000-coin bonus is
			// paid at most once per run of the app.
			if(!friendsInvited)
			{
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) +5000);
			friendsInvited=true;
		}
		

	}
	
			
	/// <summary>
	/// Maps a consumed product id to its reward: coin packs set coinsAddAmount, the two key packs
	/// add 25 or 50 keys, and an unknown id adds nothing.
	/// </summary>
	void checkWithProductId(string _productId)
	{
		//handling from GooglePlay
		int  coinsAddAmount = 0;
		Debug.Log("checking with product "+_productId);
		switch(_productId)
		{
		case "com.calvivia.runrun3d2.boosterpack":			
			coinsAddAmount = 10000;
			break;
			
		case "com.calvivia.runrun3d2.propack":
			coinsAddAmount = 20000;
			break;
			
		case "com.calvivia.runrun3d2.superpack":
			coinsAddAmount = 30000;
			break;
			
		case "com.calvivia.runrun3d2.megapack":
			coinsAddAmount = 75000;
			break;
			
		case "com.calvivia.runrun3d2.ultrapack":
			coinsAddAmount = 125000;
			break;
			
		case "com.calvivia.runrun3d2.supersurpluspack":
			coinsAddAmount = 750000;
			break;
			
		case "com.calvivia.runrun3d2.supersmashpack":
			coinsAddAmount = 2000000;
			break;
		}
		
		// Runs for every id; for key packs and unknown ids coinsAddAmount is still 0, so coins are
		// unchanged.
		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) +coinsAddAmount);
		
		int keysAmount = 0;
		// e.g. minikeypack: coins stay the same, Keys rises by 25, and the alert reads Added 25
		// Keys Successfully.
		if(_productId == "com.calvivia.runrun3d2.minikeypack")
		{
			keysAmount = 25;			
			PlayerPrefs.SetInt(GameEnums.Keys,PlayerPrefs.GetInt(GameEnums.Keys) +25);
		}
		if(_productId == "com.calvivia.runrun3d2.megakeyspack")
		{
			keysAmount = 50;			
			PlayerPrefs.SetInt(GameEnums.Keys,PlayerPrefs.GetInt(GameEnums.Keys) +50);
		}
		// Rewards are already saved; the alert shows only if AlertPopUp's shared instance exists,
		// e.g. superpack reads Added 30000 Coins Successfully.
		if(AlertPopUp.mee)
		{
			if(keysAmount >0)
			{
				AlertPopUp.mee.AlertTxt.text="Added "+keysAmount+" Keys Successfully";
			}
			
			else
			{
				AlertPopUp.mee.AlertTxt.text="Added "+coinsAddAmount+" Coins Successfully";
			}
			AlertPopUp.mee.showStoreAletPop();
		}		
		
	}
	
	public static void postOnFacebook()
	{

	}
}
