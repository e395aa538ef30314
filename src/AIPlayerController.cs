/*
 * Drives a computer-controlled racer along a three-lane track. While StopRun is clear, each Update
 * eases the racer's x toward the lane that currentIndex picks from positionArray, raycasts
 * downward to set isGround, starts a fall once airborne below y=-4, and forces forward speed to
 * PlayerVelocity. The lane, jump and roll overrides set animator flags, and the comeDown or
 * SlideDown coroutines clear them after a delay. Obstacle contacts call Fall, which goes straight
 * into Restart2 to put the racer back at the last startPoint it touched. In multiplayer, Update
 * also pulls a racer that lags far behind the main player back up to it.
 */
using UnityEngine;
using System.Collections;

public class AIPlayerController : BasePlayerForMulti {
	
	public GameObject Coineffect;
	
	private int tapDistance;
	
	private float force = 1000f;

	public AudioClip fallClip;
	public AudioClip coinClip;
	public AudioClip jumpClip;
	public AudioClip runClip;
	public AudioClip slideClip;
	public AudioClip loopcoinClip;
	public AudioClip magnetClip;

	public float speed = 1f;
	public float[] myPlayerPos;
	
	private GameObject testCoin;
	private Vector3 axis = Vector3.up;
	public float rotationSpeed = 10f;

	public GameObject playerArrow;

	public static AIPlayerController mee;
	public float PlayerVelocity  = 250f;
	private Collider plyerCollider;
	public Transform center;
	public static  AIPlayerController playerStraight;

	private int turnRight;
	private int turnLeft;
	private float minimumDrag = 20f;
	public GameObject L;
	public GameObject R; 
	public bool isGround;
	private Ray ray;
	private LoopTrackCs lt;
	private bool feltDown;
	public ParticleEmitter waterPartcls;
	//TouchPad..........
	float XX;
	float YY;
	float tempx;
	float tempy;
	private bool canPlayerMove;
	float currentTime;
	float syncTime;
	bool addedEvent = false;
	bool once = false;

	private float settledowntime;
	public bool iwonmatch = false;
	
	Vector3 tempPoss;
	Vector3 fallPos;
	public static float inputNumber;
	
	private byte[] readyPacket		    = new byte[1];
	private byte[] mPosPacket		    = new byte[1];

	public static bool runningfirst;
	private bool activeInput;
	
	float  spee = 1f;
	Vector2 currentPos;
	bool moveIt = true;
	
	bool InAir = false;
	float tempBoosterSpeed;
	public static bool boosterEnabled;
	Vector3 playerRestore;
	Vector3 playerRestore2;
	int restoreIndex;
	bool playlooptrack;
	
	public static bool magnetEnabled;
	public float playerY;
	float currentCoinsYPos;
	float currentPlayerSpeed;

	public static bool gototry = false;
	
	void Start () {

		mee = this;
		// The racer begins in the middle of the three lanes, index 1.
		currentIndex = 1;
		print("**change Player StartIndex to "+currentIndex);

		// In multiplayer, StopRun starts set, so Update skips the whole movement block until
		// StopRun is cleared.
		if(!MenuPage.isSinglePlayer)
		{
			StopRun= true;
		}

		// These are the lane targets. Only x comes from myPlayerPos, so that array needs at least
		// three entries, and Update reads only x from each target.
		positionArray = new Vector3[] {
			new Vector3(myPlayerPos[0], myplayer.transform.position.y, myplayer.transform.position.z),
			new Vector3(myPlayerPos[1], myplayer.transform.position.y,  myplayer.transform.position.z),
			new Vector3(myPlayerPos[2], myplayer.transform.position.y,  myplayer.transform.position.z)
		};
		playerStraight = this;
		
		// Both values scale with screen width: at 800 px, tapDistance is 40 and minimumDrag is 26.
		tapDistance = Screen.width / 20; 
		minimumDrag = Screen.width / 30;
		waterPartcls = LoopTrackCs.looptrackCs.waterDrops;
		feltDown =  false;

		testCoin = GameObject.FindGameObjectWithTag("Coin");
		playerArrow.SetActive(false);
		
		print("balamu my game mode is "+MenuPage.isSinglePlayer);
		MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
		settledowntime = Time.time;
		mee = this;
		myttpic.SetActive(false);
		// The layer 10 and 11 collision ignore is global and is applied one second after Start.
		Invoke("IgnoreColsWithPlayer",1f);
	}	
	
	void  IgnoreColsWithPlayer (){
		Physics.IgnoreLayerCollision(11,10);
	}
	
	void Update () {
		// The once flag makes the multiplayer idle animation run only on the first Update.
		if(!once){
			if(!MenuPage.isSinglePlayer){
				idleAnimation();
			}
			once= true;
		}
		
		if (!StopRun) 
		{
			if(moveIt){
				// The factor 5*deltaTime is about 0.083 at 60 fps, so each frame closes roughly 8%
				// of the remaining gap to the lane.
				myplayer.transform.position = Vector3.Lerp(myplayer.transform.position, new Vector3(positionArray[currentIndex].x, myplayer.transform.position.y,  myplayer.transform.position.z), 5f * Time.deltaTime);
			}
			isGround = false;
			RaycastHit hit;
			// Only a Ground-tagged hit within 4 units counts as standing. Any other collider below
			// leaves isGround false.
			if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4f)) {
				Debug.DrawRay( myplayer.transform.position, -transform.up, Color.red);
				if (hit.collider.tag == "Ground" ) 
				{
					isGround = true;
				}
			}
			if(!isGround){
				// A fall is detected only while airborne and below y=-4, once until Restart2
				// brings the racer back.
				if (transform.position.y < - 4 && !feltDown) {
					StartCoroutine(FallDown());			
					fallPos = myplayer.transform.position -  new Vector3(0, 2, 0);
					feltDown = true;
				}
			} 
			// x and z velocity are overwritten every frame. Lane changes therefore come only from
			// the position lerp, and keeping y lets gravity and jump forces act.
			rigidbody.velocity =  new Vector3(0, rigidbody.velocity.y, PlayerVelocity);
		}
	
		//when the frame rate drops the player can move out of range; pull it back behind the main player
		if(!MenuPage.isSinglePlayer){
			// For example, if the main player is at z=500 and this racer is behind z=430, it is
			// moved to z=490 and takes the main player's lane.
			if(transform.position.z<PlyerMStright.playerStraight.transform.position.z-70f){
				transform.position = PlyerMStright.playerStraight.transform.position - new Vector3(0, 0, 10f); 
				currentIndex = PlyerMStright.playerStraight.currentIndex;
			}
		}
	}
	
	/// <summary>
	/// The 0.1 s delay runs before the fall sound plays and Fall is called.
	/// </summary>
	private IEnumerator FallDown() {
			yield return new WaitForSeconds(0.1f);
			audio.clip = fallClip;
			audio.Play();
			Fall();
	}
	
	/// <summary>
	/// Grounded turns add a small hop. The index is clamped to 0..2, so a right turn at lane 2
	/// still hops and animates but stays in lane 2.
	/// </summary>
	public override void RightTurn() {
		print(isGround+"isGround");
		if (isGround) {
			rigidbody.AddForce(Vector3.up * 15000);
		}
		
		currentIndex++;
		if (currentIndex <= 0) { currentIndex = 0; }
		if (currentIndex >= 2) { currentIndex =2; }
		anim.SetBool ("RightTurn", true);
		StartCoroutine(comeDown(0.2f));
	}
	
	public override void LeftTurn()
	{
		if (isGround) {
			rigidbody.AddForce(Vector3.up * 15000);
		}
		
		currentIndex--;
		if (currentIndex <= 0) { currentIndex = 0; }
		if (currentIndex >= 2) { currentIndex =2; }
		anim.SetBool ("LeftTurn", true);
		StartCoroutine(comeDown(0.2f));
	}
	
	public override void Jump()
	{
		// A jump happens only when grounded and without a booster. comeDown clears the flags after
		// 0.6 s.
		if(isGround &&!boosterEnabled){
			rigidbody.AddForce( Vector3.up * 32000);
			if(!StopRun){
				anim.SetBool ("Jump", true);
			}
			StartCoroutine(comeDown(0.6f));
		}
	}
	
	/// <summary>
	/// In the air, Roll pushes the racer down. On the ground, the Roll flag is held for 0.8 s, and
	/// that flag is what lets SlideObstacle triggers pass.
	/// </summary>
	public override void Roll()
	{
		if(!boosterEnabled){
			if(!isGround){
				rigidbody.AddForce( Vector3.down * 30000);	
			}else{
				anim.SetBool ("Roll", true);
				StartCoroutine(SlideDown(0.8f));
			}
		}
	}
	
	/// <summary>
	/// Restart2 runs in the same call, so the Dead flag set here is cleared at once and the racer
	/// respawns immediately.
	/// </summary>
	public void Fall() {
		StopRun = true;	
		if(rigidbody && anim){
			rigidbody.AddForce(0, 0, -30000);
			anim.SetBool ("Dead", true);
			anim.SetBool ("Jump", false);
			anim.SetBool ("LeftTurn", false);
			anim.SetBool ("RightTurn", false);
			anim.SetBool ("Roll", false);
			anim.SetBool ("Idle", false);
			rigidbody.velocity = new Vector3(0,0,0);
		}
		Restart2();
	}
	

	IEnumerator delayforTryAgain(){
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("TryAgain");
	}
	
	/// <summary>
	/// Clearing feltDown re-arms fall detection. Until a startPoint is touched, playerRestore is
	/// the zero vector and restoreIndex is 0, so the racer respawns at the origin x,z in lane 0.
	/// </summary>
	public void Restart2() {
		feltDown = false;
		
		StopRun = false;
		transform.rigidbody.useGravity =true;
		StartCoroutine(comeDown(0.1f));
		
		transform.position = new Vector3(playerRestore.x, 1f, playerRestore.z);

		currentIndex = restoreIndex;
		myplayer.transform.position = new Vector3(playerRestore2.x, myplayer.transform.position.y, myplayer.transform.position.z);

		anim.SetBool ("Jump", false);
		anim.SetBool ("LeftTurn", false);
		anim.SetBool ("RightTurn", false);
		anim.SetBool ("Roll", false);
		anim.SetBool ("Idle", false);
		anim.SetBool ("Dead", false);
	}
	
	IEnumerator SlideDown(float time) {
		yield return new WaitForSeconds(time);
		anim.SetBool ("Roll", false);
		if(!StopRun){
		}
	}
	
	/// <summary>
	/// The flags are cleared only if the racer is still running. Idle is never touched here.
	/// </summary>
	IEnumerator comeDown(float delay){
		yield return new WaitForSeconds(delay);
		if(!StopRun){
			anim.SetBool ("Jump", false);
			anim.SetBool ("LeftTurn", false);
			anim.SetBool ("RightTurn", false);
			anim.SetBool ("Roll", false);
			anim.SetBool ("Dead", false);
		}
	}
	
	IEnumerator stoploopsound(){
		yield return new WaitForSeconds(0.2f);
		playlooptrack = false;
	}
	void OnTriggerEnter(Collider col) {
		// While a booster is active, obstacles are ignored.
		if (col.tag == "Obstacle" &&!boosterEnabled) {
			Fall();
		}
		
		// The finish is handled only while the game state is Playing.
		if (col.tag == "TheEnd" &&MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)  {
			finishGameNew();
			MironoMultiManager.mee.FinishRace();
			print("mirono Hits with end tag"+transform.name);
		}
		if(col.gameObject.name=="camNormalTrigger")
		{
			StartCoroutine(getCameraDown());
		}
		
		if (col.tag == "Ramp") {
			SmoothFollowCs.mee.runOnGround = false;
			playerY = myplayer.transform.position.y;
		}
		
		// A slide obstacle causes a fall unless the Roll flag is currently set.
		if (col.tag == "SlideObstacle" &&!boosterEnabled && !anim.GetBool("Roll")) {
			Fall();
		}
		
		if(col.tag == "startPoint"){
			playerRestore = transform.position;
			playerRestore2 = myplayer.transform.position;
			
			// For example, a startPoint at x=7 gives lane 2, x=0 gives lane 1, and x=-7 gives lane
			// 0. Exactly ±5 leaves restoreIndex unchanged.
			if(col.transform.position.x > 5){
				restoreIndex = 2;
			}else if(col.transform.position.x <5 && col.transform.position.x >-5){
				restoreIndex = 1;
			}else if(col.transform.position.x < -5){
				restoreIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// The magnet ends after 15 s, and its icon is parked at the origin.
	/// </summary>
	IEnumerator magnetDelay(){
		yield return new WaitForSeconds(15f);
		magnetEnabled = false;
		SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
	}
	
	void  OnCollisionEnter ( Collision collision   ){ 
		
		// Hitting the object named Box005 without a booster plays the fall sound and falls.
		if(collision.gameObject.name == "Box005" &&!boosterEnabled){	
			audio.clip = fallClip;	
			audio.Play();
			Fall();
		}
		
		if(collision.gameObject.tag == "MainPlayer"){	
		}
		
		if(collision.gameObject.name == "ground"){	
		}
	}
	
	IEnumerator getCameraDown(){
		yield return new WaitForSeconds(1.5f);
		SmoothFollowCs.mee.runOnGround = true;
	}
	
	/// <summary>
	/// After 10 s, PlayerVelocity is set twice, so currentPlayerSpeed is the value that remains.
	/// The camera returns to ground mode one second later.
	/// </summary>
	IEnumerator removeBooster(){
		yield return new WaitForSeconds(10f);
		PlayerVelocity = tempBoosterSpeed;
		boosterEnabled = false;
		transform.rigidbody.useGravity =true;
		anim.SetBool("Fly", false);
		PlayerVelocity = currentPlayerSpeed;
		StartCoroutine(changeCamAngle("cam1"));
	}
	
	/// <summary>
	/// Only "cam1" and "cam2" change the camera; any other string does nothing.
	/// </summary>
	IEnumerator changeCamAngle(string str){
		yield return new WaitForSeconds(1f);
		if(str == "cam1"){
			SmoothFollowCs.mee.runOnGround = true;
		}else if(str == "cam2"){
			SmoothFollowCs.mee.runOnGround = false;
		}
	}
	
}
