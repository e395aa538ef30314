/*
 * Drives the opponent runner through inherited state such as StopRun, currentIndex, positionArray,
 * myplayer and anim. While StopRun is false, each frame casts a ray down to set isGround, checks
 * for a fall into water, then sets forward velocity and eases the child myplayer toward the x of
 * the current lane. The overridden RightTurn, LeftTurn, Jump and Roll change the lane or apply
 * forces and set animator flags that later coroutines clear. Fall stops the run, and in a
 * multiplayer game still Playing it calls Restart2 at once to put the opponent back. Triggers and
 * collisions decide falls, record restore points and set camera flags on SmoothFollowCs.mee.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Opponent : BasePlayerForMulti {
	
	public GameObject Coineffect;
	
	int safeTheme = 18;
	int tapDistance;
	
	public AudioClip fallClip, coinClip, jumpClip, runClip, slideClip, loopcoinClip, magnetClip;
	
	/// <summary>
	/// Three lane x positions, read in Start by index 0 to 2 to build positionArray.
	/// </summary>
	public float[] myPlayerPos;
	
	private GameObject testCoin;
	public GameObject opponentArrow;
	public Transform center;
	private int turnRight, turnLeft;
	public GameObject L,R;
	public bool isGround;
	
	Ray ray;
	LoopTrackCs lt;
	public float PlayerVelocity;
	float force = 1000f;
	public float speed = 1f;
	Vector3 axis = Vector3.up;
	public float rotationSpeed = 10f;
	float minimumDrag = 20f;
	float spee = 1f;
	Vector3 tempVec = new Vector3();
	bool moveIt = true;
	
	float maxJumpHeight = 10f;
	float jumpSpeed = 7f;
	float fallSpeed = 12f;
	
	
	
	public float playerY; bool feltDown;
	public ParticleEmitter waterPartcls;
	float XX;  
	float YY;
	float tempx,tempy;
	
	bool canPlayerMove = false;
	public static bool gototry=false;
	
	Vector3 fallPos;
	public static float inputNumber;
	public static bool runningfirst;
	
	bool activeInput = false;
	
	Vector2 currentPos;
	
	bool InAir = false;
	float groundHeight = 0.0f;
	Vector3 groundPos;
	
	
	
	public bool inputJump = false;
	
	
	
	
	public static bool boosterEnabled = false;
	float tempBoosterSpeed;
	/// <summary>
	/// Captured at the last startPoint trigger: the root's restore point and the child's position
	/// at that moment.
	/// </summary>
	Vector3 playerRestore, playerRestore2;
	int restoreIndex;
	
	bool playlooptrack;
	float currentCoinsYPos;
	float currentPlayerSpeed;
	
	void Start() {
		// Index 1 is the middle of the three lanes.
		currentIndex = 1;
		printMy.printMyResult("**change Player StartIndex to " + currentIndex);
		
		if (boosterRocket) { boosterRocket.SetActive(false); }
		
		
		if (!MenuPage.isSinglePlayer) {
			PlayerVelocity = LoopTrackCs.looptrackCs.characterSpeed;
		} else {
			PlayerVelocity = 60;
		}
		
		
		// In multiplayer the opponent starts stopped and Update skips all movement until StopRun
		// is cleared.
		if (!MenuPage.isSinglePlayer) { StopRun = true; }
		
		// Only the x of each entry is read later, so the stored y and z stay at their Start values
		// unused.
		positionArray = new Vector3[3] { new Vector3(myPlayerPos[0], myplayer.transform.position.y, myplayer.transform.position.z),
			new Vector3(myPlayerPos[1], myplayer.transform.position.y, myplayer.transform.position.z), new Vector3(myPlayerPos[2], myplayer.transform.position.y, myplayer.transform.position.z) };
		
		tapDistance = Screen.width / 20;
		// Integer division before the float store: a 1280-pixel screen gives 64 for tapDistance
		// and 42 for minimumDrag.
		minimumDrag = Screen.width / 30;
		
		
		waterPartcls = LoopTrackCs.looptrackCs.waterDrops;
		
		feltDown = false;
		
		
		testCoin = GameObject.FindGameObjectWithTag("Coin");
		
		opponentArrow.SetActive(false);
	}
	
	
	void Update() {
		if (!StopRun) {
			// Cleared every frame because rayGround only writes the flag when its ray hits
			// something; a miss leaves it false.
			isGround = false;
			rayGround();
			groundCode();
			velocityCode();
		}
		
		
		
		
	}
	
	
	
	void velocityCode() {
		
		
		// Keeps the physics y velocity so jumps and gravity still act, zeroes sideways drift and
		// drives z at PlayerVelocity.
		if (rigidbody) { rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, PlayerVelocity); }
		if (moveIt) {
			// Lerp by 5 * deltaTime closes about 8% of the gap per frame at 60 fps, so a lane
			// change eases in.
			myplayer.transform.position = Vector3.Lerp(myplayer.transform.position,
			                                           new Vector3(positionArray[currentIndex].x, myplayer.transform.position.y, myplayer.transform.position.z), 5 * Time.deltaTime);
		}
		
		
	}
	
	
	void rayGround() {
		RaycastHit hit;
		// Ray length 4 from the child's position; only a collider tagged Ground counts as
		// standing.
		if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4)) {
			Debug.DrawRay(myplayer.transform.position, -transform.up, Color.red);
			if (hit.collider.tag == "Ground") {
				isGround = true;
			} else {
				isGround = false;
				
			}
		}
		
	}
	
	void groundCode() {
		if (!isGround) {
			// Below y -6 with no ground counts as falling into water, once until Restart2
			// runs.
			if (transform.position.y < -6 && !feltDown) {
				// FallDown waits 0.1 seconds, stops the water emitter and calls Fall; feltDown
				// keeps this from starting again each frame.
				StartCoroutine(FallDown());
				// The particles are placed just below where the opponent fell.
				fallPos = myplayer.transform.position - new Vector3(0, 2f, 0);
				waterPartcls.transform.position = fallPos;
				feltDown = true;
			}
		}
	}
	
	IEnumerator FallDown() {
		yield return new WaitForSeconds(0.1f);
		waterPartcls.emit = false;
		Fall();
	}
	
	
	public override void RightTurn() {
		
		if (isGround) {
			if (!boosterEnabled) {
				// A small upward hop on a grounded lane change, skipped while the booster is on.
				rigidbody.AddForce(Vector3.up * 20000);
			}
		}
		
		// Clamped to 0 to 2, so turning right from lane 2 stays in lane 2.
		currentIndex++;
		if (currentIndex <= 0) { currentIndex = 0; }
		if (currentIndex >= 2) { currentIndex = 2; }
		anim.SetBool("RightTurn", true);
		StartCoroutine(comeDown(0.2f));
		
		
	}
	
	public override void LeftTurn() {
		
		if (isGround) {
			if (!boosterEnabled) {
				rigidbody.AddForce(Vector3.up * 20000);
			}
		}
		
		currentIndex--;
		if (currentIndex <= 0) { currentIndex = 0; }
		if (currentIndex >= 2) { currentIndex = 2; }
		
		anim.SetBool("LeftTurn", true);
		StartCoroutine(comeDown(0.2f));
	}
	
	public override void Jump() {
		
		if (isGround) {
			if (!boosterEnabled) {
				rigidbody.AddForce(Vector3.up * 32000);
				
				if (!StopRun) anim.SetBool("Jump", true);
				
				
				// comeDown clears the Jump flag 0.6 seconds later, longer than the 0.2 used for
				// turns.
				StartCoroutine(comeDown(0.6f));
			}
		}
		
	}
	
	public override void Roll() {
		if (!boosterEnabled) {
			if (!isGround) {
				// In the air a roll pushes the body down quickly instead of animating.
				rigidbody.AddForce(Vector3.down * 30000);
			} else {
				anim.SetBool("Roll", true);
				// Roll stays true for 0.8 seconds, which is the window where a SlideObstacle
				// trigger does not cause a fall.
				StartCoroutine(SlideDown(0.8f));
				
			}
		}
	}
	
	public void Fall() {
		// Setting StopRun makes Update skip ground, fall and velocity work until Restart2 clears
		// it.
		StopRun = true;
		if (rigidbody && anim) {
			rigidbody.AddForce(0, 0, -30000);
			anim.SetBool("Dead", true);
			
			
			anim.SetBool("Jump", false);
			anim.SetBool("LeftTurn", false);
			anim.SetBool("RightTurn", false);
			anim.SetBool("Roll", false);
			anim.SetBool("Idle", false);
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
		
		if (MenuPage.isSinglePlayer) {
		} else {
			// Restarts immediately in the same call, so in multiplayer the stopped state lasts
			// only within this frame.
			if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing) {
				Restart2();
			}
		}
	}
	
	
	
	/// <summary>
	/// Resets feltDown so a later water fall can trigger again, then revives the opponent in one of
	/// two ways depending on distance to the hero.
	/// </summary>
	public void Restart2() {
		feltDown = false;
		if (Vector3.Distance(transform.position, LoopTrackCs.MyHeroTransform.position) < 200) {
			
			print("revertall" + StopRun);
			StopRun = false;
			if (rigidbody) { transform.rigidbody.useGravity = true; }
			
			// Root goes to the saved point's x and z at height 1, and the lane index returns to
			// the one recorded for that point.
			tempVec.x = playerRestore.x; tempVec.y = 1; tempVec.z = playerRestore.z; transform.position = tempVec;
			currentIndex = restoreIndex;
			tempVec.x = playerRestore2.x; tempVec.y = myplayer.transform.position.y;
			tempVec.z = myplayer.transform.position.z; myplayer.transform.position = tempVec;
			
			anim.SetBool("Jump", false);
			anim.SetBool("LeftTurn", false);
			anim.SetBool("RightTurn", false);
			anim.SetBool("Roll", false);
			anim.SetBool("Dead", false);
			
			if (rigidbody) { rigidbody.useGravity = true; }
			
		} else {
			
			StopRun = false;
			if (rigidbody) { transform.rigidbody.useGravity = true; }
			
			anim.SetBool("Jump", false);
			anim.SetBool("LeftTurn", false);
			anim.SetBool("RightTurn", false);
			anim.SetBool("Roll", false);
			anim.SetBool("Dead", false);
			
			// Far from the hero, the opponent keeps its x and z but is put at y -10, below the -6
			// threshold groundCode uses.
			tempVec.x = transform.position.x; tempVec.y = -10; tempVec.z = transform.position.z; transform.position = tempVec;
		}
		
	}
	
	
	IEnumerator SlideDown(float time) {
		yield return new WaitForSeconds(time);
		anim.SetBool("Roll", false);
		if (!StopRun) {
		}
	}
	
	
	IEnumerator comeDown(float delay) {
		yield return new WaitForSeconds(delay);
		// Skipped while stopped so the Dead flag set by Fall stays in place.
		if (!StopRun) {
			anim.SetBool("Jump", false);
			anim.SetBool("LeftTurn", false);
			anim.SetBool("RightTurn", false);
			anim.SetBool("Roll", false);
			anim.SetBool("Dead", false);
		}
	}
	
	
	
	
	
	
	
	IEnumerator stoploopsound() {
		yield return new WaitForSeconds(0.2f);
		playlooptrack = false;
	}
	
	
	
	void OnTriggerEnter(Collider col) {
		
		
		
		// Plain obstacles only fell the opponent in multiplayer and never while boosted.
		if (col.tag == "Obstacle") {
			if (!MenuPage.isSinglePlayer) {
				if (!boosterEnabled) {
					Fall();
					print("Hit with Obstacle in opponent Script");
				}
			}
		}
		
		
		if (col.gameObject.name == "camNormalTrigger") {
			StartCoroutine(getCameraDown());
		}
		
		if (col.tag == "Ramp") {
			SmoothFollowCs.mee.runOnGround = false;
			playerY = myplayer.transform.position.y;
		}
		
		if (col.tag == "SlideObstacle") {
			if (!MenuPage.isSinglePlayer) {
				if (!anim.GetBool("Roll")) {
					Fall();
				}
			}
		}
		// Records where to respawn: x above 1 maps to lane 2, between -1 and 1 to lane 1, below -1
		// to lane 0; x of exactly 1 or -1 keeps the earlier index.
		if (col.tag == "startPoint") {
			playerRestore = col.transform.position;
			playerRestore2 = myplayer.transform.position;
			if (col.transform.position.x > 1) {
				restoreIndex = 2;
				
			} else if (col.transform.position.x > -1 && col.transform.position.x < 1) {
				
				restoreIndex = 1;
				
			} else if (col.transform.position.x < -1) {
				restoreIndex = 0;
				
			}
		}
		
		
	}
	
	
	
	
	
	
	
	
	
	///////////////////////////////////////
	
	public static bool magnetEnabled = false;
	
	/// <summary>
	/// After 15 seconds the shared magnet flag is cleared and the icon moved to the world origin.
	/// </summary>
	IEnumerator magnetDelay() {
		yield return new WaitForSeconds(15f);
		magnetEnabled = false;
		SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		
		// Unlike trigger obstacles, this collision causes a fall in single player too, unless
		// boosted.
		if( collision.gameObject.name == "Box005") {
			if (!boosterEnabled)
				Fall();
		}
		
		
		if (collision.gameObject.tag == "MainPlayer") {
			print("Ignore Collision coz its player");
		}
		
		if (collision.gameObject.name == "ground") {
			
		}
		
		// Landing on any water road piece switches the camera back to ground mode.
		if (collision.gameObject.name == "waterroad" || collision.gameObject.name == "waterroad_small" || collision.gameObject.name == "waterroad_wood" || collision.gameObject.name == "waterroad4") {
			
			SmoothFollowCs.mee.runOnGround = true;
			SmoothFollowCs.mee.runOnballs = false;
		}
		
		if (collision.gameObject.name == "ramp") {
			
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs = false;
			playerY = myplayer.transform.position.y;
		}
		// Both ramps record playerY; ramp2 alone sets runOnballs.
		if (collision.gameObject.name == "ramp2") {
			
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs = true;
			playerY = myplayer.transform.position.y;
		}
		
	}
	
	
	IEnumerator getCameraDown() {
		
		yield return new WaitForSeconds(1.5f);
		SmoothFollowCs.mee.runOnGround = true;
	}
	
	/// <summary>
	/// Ten seconds after a boost, gravity and the run animation return, PlayerVelocity ends at
	/// currentPlayerSpeed, and the ground camera follows a second later.
	/// </summary>
	IEnumerator removeBooster() {
		yield return new WaitForSeconds(10);
		PlayerVelocity = tempBoosterSpeed;
		boosterEnabled = false;
		rigidbody.useGravity = true;
		anim.SetBool("Fly", false);
		PlayerVelocity = currentPlayerSpeed;
		
		StartCoroutine(changeCamAngle("cam1"));
	}
	
	/// <summary>
	/// Only "cam1" and "cam2" change the camera flag; any other string leaves it as it is.
	/// </summary>
	IEnumerator changeCamAngle(string str) {
		yield return new WaitForSeconds(1f);
		if (str == "cam1") {
			SmoothFollowCs.mee.runOnGround = true;
		} else if (str == "cam2") {
			SmoothFollowCs.mee.runOnGround = false;
		}
	}
	
	
	
}
