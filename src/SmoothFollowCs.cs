/*
 * Follows the runner from behind while the game state is Playing, derives a rounded distance from
 * the player's z position and shows it in the play-area text. If that distance stops changing
 * while the player moves fast, it calls the player's Fall. When the player stops running, it drops
 * the camera once and plays a drops effect. In Finished or ranking states it eases toward
 * EndCamPos, and distanceTraveled and firstPoint are static, so they outlive this instance.
 */
using UnityEngine;
using Parse;
public class SmoothFollowCs : MonoBehaviour {

	
	
	public float distance = 14.43f;
	public float height = -4.3f;
	public float damping = 7.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 7.0f;
	
	public Transform target;
	public GameObject dropsEffect;
	public GameObject magnetIcon;
	public GameObject endParticle;
	bool failed;
	/// <summary>
	/// Static, so other scripts read it without the instance; distanceFun compares it with the best
	/// saved under GameEnums.Distance.
	/// </summary>
	public static int distanceTraveled;
	public float distanceTravelledFloat;
	public int distanceTraveled2;
	public float startPoint;
	
	public float smooth1 = 6.0f;
	
	public static SmoothFollowCs mee=null;
	
	GameObject gm;
	
	/// <summary>
	/// Counts Start calls across instances because it is static; only when it equals 1 does
	/// startPoint get added to the distance.
	/// </summary>
	static int firstPoint;
	
	public bool runOnGround;
	
	public bool runOnballs;
	
	public bool onTop;
	void Start () 
	{
		if(PlyerMStright.playerStraight)
		PlyerMStright.playerStraight.StopRun=false;
		mee=this;

		runOnGround=true;		
		startPoint=transform.position.z;
		firstPoint++;
		if(endParticle)
		if(endParticle.activeInHierarchy)
		endParticle.SetActive(false);
	}
	Vector3 requiredPos;
	bool airHeightHeld;
	float airHeight;
	
	public GameObject EndCamPos;
	public Transform[] rankspos;
	void Update () 
	{
		// The target is taken from the player lazily, since the player may not exist yet when
		// Start runs.
		if(!target)
		{
		
			if(PlyerMStright.playerStraight)
			target=PlyerMStright.playerStraight.myplayer.transform;
		}
		
		if(MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
		{
			if(target && PlyerMStright.playerStraight)
			{	
				if(!PlyerMStright.playerStraight.StopRun)
				{
					
					// A point 5 units above and distance units behind the target, in the target's
					// local space.
					Vector3 wantedPosition = target.TransformPoint(0, 5.0f, -distance);
					transform.position = Vector3.Lerp(transform.position,wantedPosition , Time.deltaTime * damping);
					
					if(PlyerMStright.playerStraight.isGround && !PlyerMStright.boosterEnabled)
					{
						airHeightHeld=false;
						// On the ground the camera aims 0.5 below its own height and 4.5 behind
						// wantedPosition, at four times the follow damping.
						requiredPos= Vector3.Lerp(transform.position,new Vector3(transform.position.x,transform.position.y -0.5f,wantedPosition.z-4.5f),Time.deltaTime * damping *4);
					}
					
					else if(PlyerMStright.boosterEnabled)
					{
						requiredPos= Vector3.Lerp(transform.position,new Vector3(transform.position.x,40,wantedPosition.z-4.5f),Time.deltaTime * damping *4);
					}
					else
					{
						// In the air the height is captured once when leaving the ground and then
						// held; airHeightHeld resets on landing.
						if(!airHeightHeld)
						{
							airHeight=transform.position.y-0.5f;
							airHeightHeld=true;
						}
						requiredPos= Vector3.Lerp(transform.position,new Vector3(transform.position.x,airHeight,wantedPosition.z-4.5f),Time.deltaTime * damping *4);
					}
					
					transform.position=requiredPos;
		
					// Keeps the previous frame's distance so a stall can be detected below.
					distanceTravelledTemp =distanceTravelledFloat;
					if(MenuPage.isSinglePlayer)
					{	if(firstPoint==1)
						{
							// With startPoint 0 and player z 250 this gives 25.0, shown as 25.
							distanceTravelledFloat = startPoint + PlyerMStright.playerStraight.transform.position.z/10;
							distanceTraveled=Mathf.RoundToInt(distanceTravelledFloat);
						}
						else
						{
							// Later runs subtract 40 instead of adding startPoint, so player z 650
							// also gives 25.
							distanceTravelledFloat = (PlyerMStright.playerStraight.transform.position.z/10)-40;
							distanceTraveled=Mathf.RoundToInt(distanceTravelledFloat);
						}
					}
					else
					{
						distanceTravelledFloat = startPoint + (PlyerMStright.playerStraight.transform.position.z/10);
						// Rounds the previous frame's value held in distanceTravelledTemp.
						distanceTraveled=Mathf.RoundToInt(distanceTravelledTemp);
					}
					
					Gui_PlayArea.gui.distanceTxt.text = distanceTraveled.ToString();
					
					var dif=distanceTravelledTemp-distanceTravelledFloat;
					
					// A change under 0.01 means the player moved less than 0.1 in z this frame;
					// with z velocity above 50, that triggers Fall unless the game is paused or a
					// mission popup is showing.
					if(Mathf.Approximately(distanceTravelledTemp,distanceTravelledFloat) || Mathf.Abs(dif) < 0.01f)
					{
						if(PlyerMStright.playerStraight.rigidbody.velocity.z > 50 && PlyerMStright.IsStarted && !Gui_PlayArea.gamePause && !missionsScript.missionPopShowing)
						{
							PlyerMStright.playerStraight.Fall();
						}
						
					}
					
					dropsEffect.particleSystem.Stop();
				}
				else
				{
					// failed makes the camera drop to y 8 and pull back 10 only once per stop.
					if(!failed)
					{
						
						if(runOnGround)
						{
							transform.position=new Vector3(transform.position.x,8,transform.position.z-10);
						}
						failed=true;
						
					}
					
					if(!dropsEffect.particleSystem.isPlaying)
					dropsEffect.particleSystem.Play();
					
				}
				
				
				
			}

		
		}
		else if(MironoMultiManager.MyGameState == MironoMultiManager.GameState.Finished || MironoMultiManager.MyGameState == MironoMultiManager.GameState.InRankingPage)
		{
			// Half damping makes the end-of-race move slower than normal following.
			transform.position  = Vector3.Lerp(transform.position, EndCamPos.transform.position, Time.deltaTime * damping /2);
			transform.rotation = Quaternion.Slerp(transform.rotation, EndCamPos.transform.rotation, Time.deltaTime * damping/2);
		}
	}
	
	void distanceFun()
	{
		// Saves the distance only when it beats the stored best.
		if( distanceTraveled > PlayerPrefs.GetInt(GameEnums.Distance))
		{
			PlayerPrefs.SetInt(GameEnums.Distance,distanceTraveled);
		}
	}
	
	int BestDistance;
	
	
	float distanceTravelledTemp;
	
	
	
	/// <summary>
	/// Eases rotation toward facing the target at rate smooth1; target has to be set.
	/// </summary>
	void SmoothLookAt () 
	{
		Vector3 relativePos = target.position - transform.position;
		Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, smooth1 * Time.deltaTime);
	}
}
