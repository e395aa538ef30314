/*
 * Drives the local runner in a three-lane endless-runner race, in single-player or in multiplayer
 * over real-time messages. Update turns a press-drag-release swipe into a lane change, jump or
 * roll. It broadcasts a one-byte code for that action, then calls the matching override. Each
 * frame it also forces the forward speed, strengthens gravity and casts a downward ray for ground.
 * Trigger hits collect coins and pickups, start timed power-ups through Invoke or coroutines,
 * record restart points and end the race. A fall sets StopRun, and Restart2 puts the runner back
 * at the last recorded point, with a countdown in single-player.
 */
using UnityEngine;
using System.Collections;

public class PlyerMStright : BasePlayerForMulti
{
	public static bool gototry=false;
	public GameObject Coineffect;
	private int tapDistance;
	public AudioClip fallClip;
	public AudioClip coinClip;
	public AudioClip jumpClip;
	public AudioClip rightLeftSlide;
	public AudioClip runClip;
	public AudioClip slideClip;
	public AudioClip loopcoinClip;
	public AudioClip powerUpClip;
	/// <summary>
	/// Theme index written to LoopTrackCs.randomTheme while a booster is active.
	/// </summary>
	int safeTheme=18;
	/// <summary>
	/// Lane x positions; Start reads entries 0, 1 and 2 into positionArray, so at least three are
	/// needed.
	/// </summary>
	public float[] myPlayerPos;
	GameObject testCoin;
	public GameObject playerArrow;
	public Transform center;
	/// <summary>
	/// Static handle to the running instance, assigned in Start.
	/// </summary>
	public static PlyerMStright playerStraight;
	int turnRight;
	int turnLeft;
	public GameObject L;
	public GameObject R;

	/// <summary>
	/// Recomputed every running frame: cleared first, then set only when the downward ray hits a
	/// collider tagged Ground.
	/// </summary>
	public bool isGround;
	Ray ray;
	LoopTrackCs lt;
	public float PlayerVelocity;
	bool feltDown;
	public ParticleEmitter waterPartcls;
	float dragX;
	float dragY;
	float absDragX;
	float absDragY;
	/// <summary>
	/// Allows one swipe action per press: cleared when an action fires, set again on the next press
	/// or release.
	/// </summary>
	bool canPlayerMove;
	float currentTime;
	/// <summary>
	/// Time of the last position broadcast; Update sends a sync message when more than 2 s have
	/// passed.
	/// </summary>
	float syncTime;
	bool addedEvent;
	bool once;
	public GameObject playerTube;
	public static bool IsStarted;
	Vector3 fallPos;
	/// <summary>
	/// Last action taken: 1 left, 2 right, 3 jump, 4 roll.
	/// </summary>
	public static float inputNumber;
	public static bool runningfirst;
	public bool justRestarted;
	bool activeInput;
	Vector2 currentPos;
	bool InAir;
	float tempBoosterSpeed;
	public static bool boosterEnabled;
	public static bool shieldEnabled;
	/// <summary>
	/// Position of the last startPoint trigger; Restart2 and setPlayerSafePosition reuse its x and
	/// z.
	/// </summary>
	Vector3 playerRestore;
	Vector3 playerRestore2;
	/// <summary>
	/// Lane (0, 1 or 2) picked from that startPoint's x.
	/// </summary>
	int restoreIndex;
	Vector3 oldGravity;
	public static bool magnetEnabled;
	public float playerY;
	float currentCoinsYPos;
	float currentPlayerSpeed;
	/// <summary>
	/// Speed saved by storeVelocityAndStop and handed back by GetStoredVelocity.
	/// </summary>
	public static float storedVelocity;
	float storedAnimSpeed;
	bool moveIt=true;
	/// <summary>
	/// Booster length in seconds; the same value times BoosterEnd and the shrinking bar.
	/// </summary>
	int boosterDelay=16;

	// Use this for initialization
	void Start ()
	{
		
		// Every run begins in the middle lane, index 1 of positionArray.
		currentIndex=1;
		printMy.printMyResult("**change Player StartIndex to "+currentIndex);
		if(boosterRocket)
		{
			boosterRocket.SetActive(false);
		}
		// Multiplayer takes its speed from the track so all runners match; single-player uses a
		// fixed 70.
		if(!MenuPage.isSinglePlayer)
		{
			PlayerVelocity=LoopTrackCs.looptrackCs.characterSpeed;
		}
		else
		{
			PlayerVelocity=70;
		}
		// In multiplayer the runner starts stopped, and Update skips all movement until StopRun is
		// cleared.
		if(!MenuPage.isSinglePlayer)
		{
			StopRun=true;
		}
		// The three lane targets share the start y and z, and only their x is used by the lerp in
		// Update.
		positionArray=new Vector3[] {new Vector3(myPlayerPos[0],myplayer.transform.position.y,myplayer.transform.position.z),new Vector3(myPlayerPos[1],myplayer.transform.position.y,myplayer.transform.position.z),new Vector3(myPlayerPos[2],myplayer.transform.position.y,myplayer.transform.position.z)};
		playerStraight=this;
		// Thresholds scale with screen width, so a 1080-pixel-wide screen gets a 36-pixel minimum
		// drag (1080 / 30).
		tapDistance=Screen.width/20;
		minimumDrag=Screen.width/30;
		waterPartcls=LoopTrackCs.looptrackCs.waterDrops;
		feltDown=false;
		
		testCoin=GameObject.FindGameObjectWithTag("Coin");
		if(MenuPage.isSinglePlayer)
		{
			playerArrow.SetActive(false);
		}
		printMy.printMyResult("balamu my game mode is "+MenuPage.isSinglePlayer);
		
		MironoMultiManager.MyGameState=MironoMultiManager.GameState.Playing;
		
		// Start of the 2-second settle delay before this player announces it is ready.
		settledowntime=Time.time;

		mee=this;
		myttpic.SetActive(false);
	
		// These flags are static and would otherwise keep their values from an earlier scene, so
		// they are reset here.
		magnetEnabled = false;
		shieldEnabled = false;
		IsStarted = false;
	
	}
	
	
	// Update is called once per frame
	float force=1000f;
	public float speed=1.0f;
	Vector3 axis = Vector3.up;
	public float rotationSpeed=10f;
	/// <summary>
	/// Default only; Start replaces it with a width-based value.
	/// </summary>
	float minimumDrag=20f;

	/// <summary>
	/// Reused one-byte buffers; each send overwrites byte 0 with the code for the message.
	/// </summary>
	byte[] readyPacket=new byte[1];
	byte[] mPosPacket=new byte[1];

	float spee=1f;

	void Update ()
	{

		// While paused nothing runs, including input, networking and physics adjustments.
		if(Gui_PlayArea.gamePause == true){ 
			return;
		}

		// Runs once: multiplayer runners show the idle pose until the race begins.
		if(!once)
		{
			if(!MenuPage.isSinglePlayer)
			{
				idleAnimation();
			}
			once=true;
		}

		// Ready handshake, done once, 2 s after Start. It marks this participant ready, starts the
		// countdown and hides the sync popup if all are ready. It then sends the ready code to
		// everyone.
		if(!addedEvent)
		if(Time.time>settledowntime+2)
		{
			addedEvent=true;
			readyPacket[0]=90;		

			// Readiness is kept per participant id in a shared dictionary, so checkIsAllReady can
			// tell when every player has reported.
			MironoMultiManager.mee.readyStatusDict[GPGMultiplayer.getCurrentPlayerParticipantId()]=true;
			
			
			if(MironoMultiManager.mee.checkIsAllReady())
			{
				MironoMultiManager.mee.gameReady=true;
				Debug.Log("balatm wow all are ready..");
				PopupManager.mee.run123AnimNowFun();
				PopupManager.mee.synicingplayerPop.SetActive(false);
				PopupManager.mee.blurBoard.SetActive(false);
			}
			GPGMultiplayer.sendReliableRealtimeMessageToAll(readyPacket);
			Debug.Log("balatm itold to all iam readyingame");

		}

	

		
		// Everything below is movement and runs only while StopRun is false.
		if(!StopRun) 
			
		{
			
			// Multiplayer only: every 2 s while playing, the root position and lane are broadcast
			// as text so other clients can correct this runner.
			if(!MenuPage.isSinglePlayer)
				if(Time.time>syncTime+2)
				if(MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
			{
				syncTime=Time.time;
				
				
				MironoMultiManager.mee.tellToAll("sync_"+transform.position.ToString()+"_"+currentIndex);
				
			}
			
			
			
			
			
			
			// Lateral motion comes from this lerp, not from physics; each frame closes 5 ×
			// deltaTime of the gap to the lane x, so at 60 fps about 8% of the remaining distance.
			if(moveIt)
				myplayer.transform.position=Vector3.Lerp(myplayer.transform.position,new Vector3(positionArray[currentIndex].x,myplayer.transform.position.y,myplayer.transform.position.z),5*Time.deltaTime);
			
			// A new press records the anchor point that every later drag is measured from.
			if(Input.GetMouseButtonDown(0))
			{
				
				
				
				canPlayerMove = true;
				
				
				
				currentPos=Input.mousePosition;
								

				
				printMy.printMyResult("Kran canPlayerMove"+canPlayerMove);
				
				
			}
			
			
			
			///Mouse see wali stuff
			if(Input.GetMouseButton(0))
			{
				if(missionsScript.missionPopShowing==true)
				{
					return;
				}

				// Offsets from the press point; the absolute values below decide which axis
				// dominates.
				dragX=Input.mousePosition.x-currentPos.x;
				dragY=Input.mousePosition.y-currentPos.y;
				



				if (dragX < 0)
				absDragX = -1 * dragX;
				else 
					absDragX = dragX;


				if (dragY < 0)
				absDragY = -1 * dragY;
				else 
					absDragY = dragY;
				
				
				
				
				
				if (canPlayerMove)  {
					
					//added new for new input controlls
					printMy.printMyResult("tempx="+absDragX+" tempy="+absDragY);
					// Horizontal wins only when strictly larger. A drag of (40, 40) counts as
					// vertical and becomes a jump or roll if it passes minimumDrag.
					if (absDragX > absDragY)   {
						if (absDragX > minimumDrag) { 
							
							// Each action below is gated by the tutorial. If that move's help flag
							// is set and help is on, the move runs and its prompt is dismissed. If
							// the flag is set and help is off, or the flag is clear, the move runs
							// only while help is off. So while help is on, only the prompted move
							// works.
							if (dragX < 0)             //If user Drag Left
							{
								
								
								
								
								// Finishing the left prompt also turns help off entirely and saves
								// that help should not be shown again.
								if(HelpTriggerScript.showLeftHelp==true)
								{
									if (HelpController.isHelpOn==true)
									{
										inputNumber=1;
										
										
										// The action code is broadcast before the move is applied
										// locally.
										mPosPacket[0]=49;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										LeftTurn();
										canPlayerMove = false;  
										
										if (HelpController.isHelpOn==true)
										{
											Time.timeScale = 1.0f;
											
											HelpController.mee.leftHelp.gameObject.SetActive(false);
											
											
											
											HelpController.canShowLeft = false;
											
											HelpTriggerScript.showJumpHelp = false;
											
											
											HelpTriggerScript.showRightHelp = true;
											HelpTriggerScript.showRollHelp = true;
											
											HelpTriggerScript.showJumpHelp = true;
											
											HelpController.isHelpOn = false;
											
											PlayerPrefsX.SetBool(GameEnums.canShowHelp,false);
										}
									}
									else
									{
										
										if (HelpController.isHelpOn==false)
										{
											
											inputNumber=1;
											
											
											mPosPacket[0]=49;
											GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
											
											LeftTurn();
											
											canPlayerMove = false;
										}
									}
								}
								else
								{
									if (HelpController.isHelpOn==false)
									{
										inputNumber=1;
										
										
										mPosPacket[0]=49;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										LeftTurn();
										canPlayerMove = false;
									}
								}
							}
							else 
							{
								// The right prompt restores normal time scale but leaves isHelpOn
								// set.
								if(HelpTriggerScript.showRightHelp==true)
								{
									if (HelpController.isHelpOn==true)
									{
										
										canPlayerMove = false;
										inputNumber=2;
										
										
										mPosPacket[0]=50;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										RightTurn();
										
										if (HelpController.isHelpOn==true)
										{
											
											Time.timeScale = 1.0f;
											
											HelpController.canShowRight = false;
											
											HelpTriggerScript.showRightHelp = false;
										}
									} 
									else
									{
										if (HelpController.isHelpOn==false)
										{
											
											canPlayerMove = false;
											inputNumber=2;
											
											
											mPosPacket[0]=50;
											GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
											
											RightTurn();
										}
									}
								}
								else
								{
									if (HelpController.isHelpOn==false)
									{
										
										canPlayerMove = false;
										inputNumber=2;
										
										
										mPosPacket[0]=50;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										RightTurn();
									}
								}
							}
						}
					}
					else 
					{
						// Vertical branch: dragging down rolls, dragging up jumps.
						if (absDragY > minimumDrag)  {
							
							if (dragY < 0)
							{
								// Roll prompt handling mirrors the right-turn case.
								if(HelpTriggerScript.showRollHelp==true)
								{
									if (HelpController.isHelpOn==true)
									{
										
										
										inputNumber=4;
										
										
										mPosPacket[0]=52;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										Roll(); 
										
										canPlayerMove = false; 
										
										if (HelpController.isHelpOn==true)
										{
											Time.timeScale = 1.0f;
											
											HelpController.canShowRoll = false;
											
											HelpTriggerScript.showRollHelp = false;
										}
									} 
									else
									{
										if (HelpController.isHelpOn==false)
										{
											
											
											inputNumber=4;
											
											
											mPosPacket[0]=52;
											GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
											
											Roll(); 
											
											canPlayerMove = false;
										}
									}
								}
								else
								{
									if (HelpController.isHelpOn==false)
									{
										
										
										inputNumber=4;
										
										
										mPosPacket[0]=52;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										Roll(); 
										
										canPlayerMove = false;
									}
								}
							} 
							else
							{
								// Jump prompt handling mirrors the roll case.
								if(HelpTriggerScript.showJumpHelp==true)
								{
									if (HelpController.isHelpOn==true)
									{
										
										inputNumber=3;
										
										
										mPosPacket[0]=51;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										Jump();  
										
										canPlayerMove = false;  
										
										if (HelpController.isHelpOn==true)
										{
											Time.timeScale = 1.0f;
											
											HelpController.canShowJump = false;
											
											HelpTriggerScript.showJumpHelp = false;
										}
									} 
									else
									{
										if (HelpController.isHelpOn==false)
										{
											
											inputNumber=3;
											
											
											mPosPacket[0]=51;
											GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
											
											Jump();  
											
											canPlayerMove = false;  
										}
									}
								}
								else
								{
									if (HelpController.isHelpOn==false)
									{
										
										inputNumber=3;
										
										
										mPosPacket[0]=51;
										GPGMultiplayer.sendReliableRealtimeMessageToAll(mPosPacket);
										
										Jump();  
										
										canPlayerMove = false;  
									}
								}
							}

	
						}
					}
				} 
			}	
		
			
			// Release re-arms input so the next drag can trigger an action.
			if(Input.GetMouseButtonUp(0))
			{
				
				canPlayerMove = true;
			}
			

			isGround = false;
			
			
			
			
			RaycastHit hit = new RaycastHit();
            
			// Short 4-unit ray straight down from the visible model; anything farther counts as
			// airborne.
			if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4f))
			{
				
				
				Debug.DrawRay(myplayer.transform.position, -transform.up, Color.red);
				
				
				
				if(hit.collider.tag =="Ground")
				{
					isGround = true;
				}
				
			}
			
			
			// Falling off: below y = -6 with no ground, the fall starts once; feltDown blocks
			// repeats until Restart2 clears it.
			if(!isGround)
			{
				
				
				
				
				// Below y = -6 without ground underneath counts as falling off the track, once
				// until Restart2 brings the runner back.
				if(transform.position.y <-6 && !feltDown)
				{
					
					
					// The fall handling runs 0.1 s later in FallDown, after the splash emitter
					// starts below.
					StartCoroutine(FallDown());
					
					
					// The splash is placed just below where the runner fell.
					fallPos=myplayer.transform.position-new Vector3(0,2,0);
					waterPartcls.transform.position=fallPos;
					waterPartcls.emit=true;
					feltDown=true;
					
					
					
				}
				
			}


			// Once forward speed reaches the target, IsStarted is set 2 s later; the IsInvoking
			// check stops a second pending call.
			if(GetComponent<Rigidbody>().velocity.z>=PlayerVelocity && !IsStarted && !HelpController.isHelpOn)
			{
				if(!IsInvoking("isStarted"))
				Invoke("isStarted",2f);
			}
			
			// Forward speed is forced every frame and x velocity zeroed; vertical velocity is kept
			// so jumps and gravity still work.
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,PlayerVelocity);
			
			// Gravity is global and grows by 1 per frame down to -80; after a booster sets it to
			// zero, that takes 80 frames.
			if(!boosterEnabled)
			{
				if(Physics.gravity.y > -80)
				{
					Physics.gravity -= new Vector3(0,1,0);
				}
			}
			
			
			
		}
	}//update end 
	
	/// <summary>
	/// Time reference for the 2-second ready delay in Update.
	/// </summary>
	float settledowntime;
	
	public bool iwonmatch;
	
	/// <summary>
	/// Invoked by name from Update; the string must match this method's name.
	/// </summary>
	void isStarted()
	{
		IsStarted = true;
	}



	Vector3 tempPoss;
	/// <summary>
	/// Plays the fall sound, stops the splash and runs Fall after a 0.1 s pause.
	/// </summary>
	IEnumerator FallDown()
	{
		
		
		yield return new WaitForSeconds(0.1f);
		
		GetComponent<AudioSource>().clip=fallClip;
		
		
		GetComponent<AudioSource>().Play();
		waterPartcls.emit=false;
		Fall();
	}
	
	
	/// <summary>
	/// Moves one lane right, clamped to lanes 0..2, so from lane 2 it stays at 2 but still plays
	/// the animation and sound. Grounded, non-boosted turns also get a small hop. The lerp in
	/// Update does the actual sideways motion.
	/// </summary>
	public override void RightTurn ()
	{
		
		if (isGround&&!boosterEnabled) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * 20000);
		}
		
		currentIndex++;
		if (currentIndex <=0) {
			currentIndex=0;
		}
		if (currentIndex >=2) {
			currentIndex=2;
		}
		
		anim.SetBool("RightTurn",true);
		StartCoroutine(comeDown(.2f));
		SoundManager.Instance.PlayAudioClip(rightLeftSlide);
	}
	
	/// <summary>
	/// Mirror of RightTurn: one lane left, clamped at 0.
	/// </summary>
	public override void LeftTurn ()
	{
		
		
		if (isGround&&!boosterEnabled) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * 20000);
		}
		
		currentIndex--;
		if (currentIndex <=0) {
			currentIndex=0;
		}
		if (currentIndex >=2) {
			currentIndex=2;
		}
		
		
		anim.SetBool("LeftTurn",true);
		
		StartCoroutine(comeDown(.2f));
		
		SoundManager.Instance.PlayAudioClip(rightLeftSlide);
	}
	
	
	
	/// <summary>
	/// Only works on the ground and without a booster. The 32000 upward force makes the jump, and
	/// the animation flag is reset after 0.6 s by comeDown.
	/// </summary>
	public override void Jump ()
	{
		if (isGround&&!boosterEnabled) {
			SoundManager.Instance.PlayAudioClip(jumpClip);
			SoundManager.Instance.SetVolume(90f);
			
			
			GetComponent<Rigidbody>().AddForce(Vector3.up * 32000);
			
			
			if(!StopRun)
			{
				anim.SetBool("Jump",true);
			}
			
			StartCoroutine(comeDown(.6f));
		}
	}
	
	/// <summary>
	/// In the air, a roll pushes the body down quickly. On the ground it sets the Roll flag for 0.8
	/// s, and that flag also lets the runner pass SlideObstacle triggers.
	/// </summary>
	public override void Roll ()
	{
		
		
		if(!boosterEnabled)
		{
			SoundManager.Instance.PlayAudioClip(slideClip);
			
			if (!isGround) {
				GetComponent<Rigidbody>().AddForce(Vector3.down * 30000);
			} else {
				
				
				anim.SetBool("Roll",true);
				
				
				StartCoroutine(SlideDown(.8f));
			}
		}
		
	}
	
	/// <summary>
	/// Stops the run, shows the dead pose and zeroes velocity. In multiplayer during play, Restart2
	/// is called right away, so the runner is put back at once.
	/// </summary>
	public void Fall()
	{
		if(MenuPage.isSinglePlayer)
		{
			BGSoundManager.Instance.StopPlaying();
		}
		
		
		StopRun=true;

		// Both the rigidbody and the animator are checked, so a missing component skips the pose
		// and velocity reset.
		if(GetComponent<Rigidbody>() && anim)
		{
			GetComponent<Rigidbody>().AddForce(0,0,-30000);
			anim.SetBool("Dead",true);
			anim.SetBool("Jump",false);
			anim.SetBool("LeftTurn",false);
			anim.SetBool("RightTurn",false);
			anim.SetBool("Roll",false);
			anim.SetBool("Idle",false);
			
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		}
		
		if(!MenuPage.isSinglePlayer)
		{
			if(MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
			
			Restart2();
			
		}
		
	}
	
	/// <summary>
	/// Loads the TryAgain scene after a 2-second wait.
	/// </summary>
	IEnumerator delayforTryAgain()
	{
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("TryAgain");
		
	}
	/// <summary>
	/// Puts the runner back on the last startPoint (y = 1) in its recorded lane. It clears the
	/// fall, start and magnet flags and all animation flags, and broadcasts the new position.
	/// Single-player stays stopped through the countdown, while multiplayer resumes at once. Any
	/// shield or booster is ended.
	/// </summary>
	public void Restart2()
	{
		
		StopRun=false;
		feltDown=false;
		IsStarted = false;
		magnetEnabled = false;
		
		transform.rigidbody.useGravity=true;
		StartCoroutine(comeDown(.1f));
		transform.position=new Vector3(playerRestore.x,1,playerRestore.z);
		
		// Lane x values -11, 0 and 11 are set directly on the model; if restoreIndex were outside
		// 0..2, the model keeps its current x.
		if(restoreIndex==0)
		{
			myplayer.transform.position=new Vector3(-11,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		else if(restoreIndex==1)
		{
			myplayer.transform.position=new Vector3(0,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		else if(restoreIndex==2)
		{
			myplayer.transform.position=new Vector3(11,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		
		
		currentIndex=restoreIndex;

		
		anim.SetBool("Jump",false);
		anim.SetBool("LeftTurn",false);
		anim.SetBool("RightTurn",false);
		anim.SetBool("Roll",false);
		anim.SetBool("Idle",false);
		anim.SetBool("Dead",false);
		
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		if(MenuPage.isSinglePlayer)
		{
			StopRun=true;
			justRestarted= true;
			
			StartCoroutine(someDealyToStart()); 
			
			Gui_PlayArea.gui.waitText.gameObject.SetActive(true);
			Gui_PlayArea.gui.waitText.text="Wait";
		}
		else
		{
			
			StopRun=false;
			justRestarted= false;
			BGSoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.GameBgSound);
		}
		// The same text format as the periodic sync, but tagged pos_.
		MironoMultiManager.mee.tellToAll("pos_"+transform.position.ToString()+"_"+currentIndex);
		
		ShieldEnd();
		BoosterEnd();
	}
	
	
	
	/// <summary>
	/// Same repositioning as Restart2, without changing run flags, sound, power-ups or sending a
	/// network message.
	/// </summary>
	public void setPlayerSafePosition() {

		transform.rigidbody.useGravity=true;
		StartCoroutine(comeDown(.1f));
		transform.position=new Vector3(playerRestore.x,1,playerRestore.z);
		
		if(restoreIndex==0)
		{
			myplayer.transform.position=new Vector3(-11,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		else if(restoreIndex==1)
		{
			myplayer.transform.position=new Vector3(0,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		else if(restoreIndex==2)
		{
			myplayer.transform.position=new Vector3(11,myplayer.transform.position.y,myplayer.transform.position.z);
		}
		
		
		currentIndex=restoreIndex;

		
		anim.SetBool("Jump",false);
		anim.SetBool("LeftTurn",false);
		anim.SetBool("RightTurn",false);
		anim.SetBool("Roll",false);
		anim.SetBool("Idle",false);
		anim.SetBool("Dead",false);
		
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		
	}
	
	/// <summary>
	/// Countdown text of Wait, 3, 2, 1, GO, taking 4 s in all (0.3 + 0.6 + 0.9 + 1 + 1.2). Then the
	/// run resumes with a 5-second shield.
	/// </summary>
	IEnumerator someDealyToStart()
	{
		yield return new WaitForSeconds(.3f);
		Gui_PlayArea.gui.waitText.text="3";
		yield return new WaitForSeconds(.6f);
		Gui_PlayArea.gui.waitText.text="2";
		yield return new WaitForSeconds(.9f);
		Gui_PlayArea.gui.waitText.text="1";
		yield return new WaitForSeconds(1);
		Gui_PlayArea.gui.waitText.text="GO";
		yield return new WaitForSeconds(1.2f);
		
		
		StopRun=false;
		justRestarted= false;
		Gui_PlayArea.gui.waitText.gameObject.SetActive(false);
	
		BGSoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.GameBgSound);
		
		shieldEnableFun();
	}
	
	/// <summary>
	/// Ends the roll pose after the given delay, whatever else has happened.
	/// </summary>
	IEnumerator SlideDown (float time) {
		yield return new WaitForSeconds(time);
		anim.SetBool("Roll",false);
		
	}
	
	/// <summary>
	/// Resets action animation flags after a delay, but only while running, so a dead pose set by
	/// Fall is kept.
	/// </summary>
	IEnumerator comeDown (float delay) {
		yield return new WaitForSeconds(delay);
		
		
		
		
		if(!StopRun)
		{
			anim.SetBool("Jump",false);
			anim.SetBool("LeftTurn",false);
			anim.SetBool("RightTurn",false);
			anim.SetBool("Roll",false);
			anim.SetBool("Dead",false);
			
			printMy.printMyResult("CameDown***");
		}
		
	}
	
	/// <summary>
	/// Clears playlooptrack after 0.2 s, so single coin sounds play again.
	/// </summary>
	IEnumerator stoploopsound()
	{
		yield return new WaitForSeconds(0.2f);
		playlooptrack=false;
		
	}
	
	/// <summary>
	/// While set, coin pickups make no sound.
	/// </summary>
	bool playlooptrack;
	
	/// <summary>
	/// While set, each coin counts 2; stopCoinDoubler clears it after 10 s.
	/// </summary>
	bool coinDoubler;
	
	/// <summary>
	/// Tags are checked in turn. A branch that returns early because missions are off skips every
	/// later check for that collider. For Mysterybox, Hat, Fruit, Ball, Dice, Trophy, Umbrella and
	/// Star, it also skips the saved counter increment. Collected pickups are moved 200 units back
	/// along z rather than disabled.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		
		if (col.tag == "alpha")
		{
			LoopTrackCs.looptrackCs.NewCheck();
			
			missionsScript.mee.playEffect();
			if(Gui_PlayArea.gui.powerUpSound)
			{
				SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
				
			}
		}
		
		// Coins alone are disabled, not moved.
		if (col.tag == "Coin")
		{
			col.gameObject.SetActive(false);
			if(!playlooptrack)
			{
				SoundManager.Instance.PlayAudioClip(coinClip);
			}

			if(!coinDoubler)
			{
				Gui_PlayArea.gui.Coins+=1;
				
				
			}
			else
			{
				Gui_PlayArea.gui.Coins+=2;
				
				
			}

			Gui_PlayArea.gui.coinsTxt.text = "" + Gui_PlayArea.gui.Coins + "";
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			// Mission match: the current mission (missionNumber is 1-based) picks a power-up
			// index. If that power-up's name equals this tag, one is taken off the mission count.
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
		}
		// Obstacles end the run unless a booster or shield is active.
		if (col.tag == "Obstacle" && !boosterEnabled && !shieldEnabled)
		{
			Fall();
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.HitSound);
			
			print ("fall now");
		}
		
		
		//potter Race collider calling winner Function
		if ( col.tag == "TheEnd" && MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing )
		{
			// Only while the state is Playing, so the finish is reported once per race.
			finishGameNew();
			
			
			MironoMultiManager.mee.FinishRace();
			printMy.printMyResult ("mirono Hits with end tag"+transform.name);
			
		}
		
		if (col.tag == "Magnet")
		{
			
			// Magnet lasts 15 s through magnetDelay.
			magnetEnabled = true;
			StartCoroutine(magnetDelay());
			col.transform.position-=new Vector3(0,0,200);
			
			if(Gui_PlayArea.gui.powerUpSound)
			{
				SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
				
			}
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
		}
		
		// Matched by object name rather than tag; the camera returns to ground mode 1.5 s later.
		if(col.gameObject.name == "camNormalTrigger")
		{
			StartCoroutine(getCameraDown());
		}
		
		
		if (col.tag == "Key")
		{
			// The key count is saved before the mission check, so it grows whether or not missions
			// are enabled.
			int valKey = PlayerPrefs.GetInt(GameEnums.Keys);
			valKey++;
			PlayerPrefs.SetInt(GameEnums.Keys,valKey);
			
			if(Gui_PlayArea.gui.powerUpSound)
			{
				SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
				
			}
			
			col.transform.position-=new Vector3(0,0,200);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			
			printMy.printMyResult("hits key.. "+missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name);
			
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
		}
		
		// Records the height at the ramp and tells the camera to leave ground mode.
		if (col.tag == "Ramp")
		{
			SmoothFollowCs.mee.runOnGround = false;
			playerY = myplayer.transform.position.y;
		}
		// A slide obstacle is passed only while rolling, boosted or shielded.
		if (col.tag == "SlideObstacle" && !boosterEnabled && !shieldEnabled && !anim.GetBool("Roll"))
		{
			Fall();
		}
		// Checkpoint: stores where and in which lane a restart should put the runner. An x of
		// exactly 1 or -1 matches no branch and keeps the previous lane.
		if(col.tag == "startPoint")
		{
			playerRestore=col.transform.position;
			playerRestore2=myplayer.transform.position;
			if(col.transform.position.x>1)
			{
				restoreIndex=2;
			}
			else if(col.transform.position.x<1 && col.transform.position.x>-1)
			{
				restoreIndex=1;
			}
			else if(col.transform.position.x<-1)
			{
				restoreIndex=0;
			}
			
			
		}
		if (col.tag == "Booster")
		{
			// A second booster while one is active is ignored, so speed is not doubled twice.
			if(boosterEnabled)
			{
				return;
			}
			
			GetComponent<Rigidbody>().velocity=Vector3.zero;
			
			boosterEnabled = true;
			
			
			// Gravity is switched off for flight; BoosterEnd does not restore it, and Update
			// lowers it again frame by frame afterwards.
			Physics.gravity=Vector3.zero;
			anim.SetBool("Fly",true);
			
			if(Gui_PlayArea.gui.powerUpSound)
			{
				SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
				
			}
			
			// Near the ground, the model rises to local y 57 while the root drops to -2; from
			// higher up it rises 15 units.
			if(gameObject.transform.position.y <5)
			{
				
				iTween.MoveTo(myplayer,iTween.Hash("y",57,"time",2,"delay",0,"isLocal",true));
				
				gameObject.transform.position=new Vector3(gameObject.transform.position.x,-2,gameObject.transform.position.z);
				
				
				
			}else
			{
				iTween.MoveTo(myplayer,iTween.Hash("y",myplayer.transform.localPosition.y+15,"time",2,"delay",0,"isLocal",true));
				
			}		
			
			
			
			
			if(Gui_PlayArea.gui.boosterIcon)
			{
				Gui_PlayArea.gui.boosterIcon.SetActive(true);
				
			}
			
			Invoke("BoosterEnd",boosterDelay);
			
			
			// Speed is doubled here and halved in BoosterEnd, so 70 becomes 140 for 16 s and then
			// 70 again.
			PlayerVelocity = PlayerVelocity*2.0f;
			
			
			Gui_PlayArea.gui.boosterBar.transform.localScale=Vector3.one;
			// The shared bar empties linearly over the booster time as a timer.
			iTween.ScaleTo(Gui_PlayArea.gui.boosterBar,iTween.Hash("x",0,"time",boosterDelay,"easetype","linear"));
			
			printMy.printMyResult("decrease mission Count");
			
			
			col.transform.position-=new Vector3(0,0,200);
			
			
			// The track switches to the booster theme while flying.
			LoopTrackCs.looptrackCs.isSpecialTheme=true;
			LoopTrackCs.randomTheme = safeTheme;
			
			boosterRocket.SetActive(true);
			
			
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
		}
		if(col.tag == "CoinDoubler")
		{
			col.transform.position-=new Vector3(0,0,200);
			
			coinDoubler=true;
		
			if(Gui_PlayArea.gui.CDoubleIcon)
			{
				Gui_PlayArea.gui.CDoubleIcon.SetActive(true);
				
			}
			
			// Doubler lasts 10 s and reuses the same timer bar.
			Invoke("stopCoinDoubler",10f);
			
			Gui_PlayArea.gui.boosterBar.transform.localScale=Vector3.one;
			iTween.ScaleTo(Gui_PlayArea.gui.boosterBar,iTween.Hash("x",0,"time",10,"easetype","linear"));
		
			
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);

		}
		
		if (col.tag == "Mysterybox")
		{
			
			// Adds 1000 coins without updating the coin text.
			Gui_PlayArea.gui.Coins+=1000;
			
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			int mysteryBox=PlayerPrefs.GetInt(GameEnums.MysteryBoxes,0);
			mysteryBox++;
			PlayerPrefs.SetInt(GameEnums.MysteryBoxes,mysteryBox);
			
		}
		if (col.tag == "Hat")
		{
			
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			int valHat=PlayerPrefs.GetInt(GameEnums.Hats,0);
			valHat++;
			PlayerPrefs.SetInt(GameEnums.Hats,valHat);
		}
		
		
		
		
		
		if (col.tag == "Fruit")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.FruitSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			print ("mis Name "+missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name+
			       " coldName "+col.tag);
			
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
				print ("now decrease");
			}
			
			int val=PlayerPrefs.GetInt(GameEnums.Fruits,0);
			val++;
			PlayerPrefs.SetInt(GameEnums.Fruits,val);
		}
		
		
		
		
		
		
		
		if (col.tag == "Ball")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			
			int valBall=PlayerPrefs.GetInt(GameEnums.Balls,0);
			valBall++;
			PlayerPrefs.SetInt(GameEnums.Balls,valBall);
		}
		if (col.tag == "Dice")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			int valDice=PlayerPrefs.GetInt(GameEnums.Dice,0);
			valDice++;
			PlayerPrefs.SetInt(GameEnums.Dice,valDice);
		}
		if (col.tag == "Trophy")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			int valTrophy=PlayerPrefs.GetInt(GameEnums.Trophies,0);
			valTrophy++;
			PlayerPrefs.SetInt(GameEnums.Trophies,valTrophy);
		}
		
		if (col.tag == "Umbrella")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			int valUmbrella=PlayerPrefs.GetInt(GameEnums.Umbrells,0);
			valUmbrella++;
			PlayerPrefs.SetInt(GameEnums.Umbrells,valUmbrella);
		}
		
		
		if (col.tag == "Star")
		{
			col.transform.position-=new Vector3(0,0,200);
			SoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.powerUpSound);
			if(!missionsScript.missionsEnabled)
			{
				return;
			}
			if(missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			int valStar=PlayerPrefs.GetInt(GameEnums.collectableStars,0);
			valStar++;
			PlayerPrefs.SetInt(GameEnums.collectableStars,valStar);
			
		}
		// Matched by name. A roll already in progress blocks the swim start. Otherwise it shows
		// the tube, sets speed to 40 and keeps the Roll flag on. It also lowers the model to local
		// y 0 with an elastic ease.
		if(col.name == "Swim")
		{
			if(anim.GetBool("Roll"))
			{
				return;
			}
			
			playerTube.SetActive(true);
			
			
			
			PlayerVelocity=40;
			
			col.transform.position-=new Vector3(0,0,200);
			
			
			anim.SetBool("Roll",true);
			
			
			iTween.MoveTo(myplayer,iTween.Hash("y",0,"time",2,"delay",0,"easetype","easeOutElastic",
			                                   "isLocal",true));
			
			
			// Missions are checked inline here, so this branch does not return and later checks
			// still run.
			if(missionsScript.missionsEnabled && missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber-1]].name == col.tag)
			{
				missionsScript.mee.currentCount-=1;
			}
			
			
			
		}
		// Switches the track to theme 15.
		if(col.name =="SwimTrigger")
		{
			
			col.transform.position-=new Vector3(0,0,200);
			
			
			
			LoopTrackCs.looptrackCs.isSpecialTheme=true;
			LoopTrackCs.randomTheme = 15;
			
		}
		
		
		
	}
	
	/// <summary>
	/// Invoked by name 10 s after a CoinDoubler pickup.
	/// </summary>
	void stopCoinDoubler()
	{
		coinDoubler = false;
		if(Gui_PlayArea.gui.CDoubleIcon)
		{
			Gui_PlayArea.gui.CDoubleIcon.SetActive(false);
		}
	}
	
	/// <summary>
	/// Ends a booster. Speed is halved only if one is active, so calling this with no booster
	/// leaves the speed alone. It always clears the flight pose, lowers the model to local y -2.5
	/// and hides the rocket.
	/// </summary>
	public void BoosterEnd()
	{
		if(boosterEnabled)
		{
			PlayerVelocity=PlayerVelocity*0.5f;
		}
		
		if( Gui_PlayArea.gui.boosterIcon)
		{
			Gui_PlayArea.gui.boosterIcon.SetActive(false);
			
		}
		
		LoopTrackCs.looptrackCs.isSpecialTheme=false;
		boosterEnabled = false;
		anim.SetBool("Fly",false);
		
		
		iTween.MoveTo(myplayer,iTween.Hash("y",-2.5f,"time",2,"delay",0,
		                                   "isLocal",true));
		
		
		boosterRocket.SetActive(false);
		
		StartCoroutine(comeDown(.1f));
	}
	/// <summary>
	/// Clears the shield flag and hides its icon; invoked 5 s after shieldEnableFun and also by
	/// Restart2.
	/// </summary>
	public void ShieldEnd()
	{
	
		
		shieldEnabled = false;
		
		
		if(Gui_PlayArea.gui.shieldIcon)
		{
			Gui_PlayArea.gui.shieldIcon.SetActive(false);
			
		}
		
		
	}
	
	/// <summary>
	/// Gives 5 s of shield with the shared timer bar, unless a booster is already active.
	/// </summary>
	void shieldEnableFun()
	{
		if(boosterEnabled)
		{
			return;
		}
		
		if(Gui_PlayArea.gui.shieldIcon)
		{
			Gui_PlayArea.gui.shieldIcon.SetActive(true);
			
		}
		
		
		
		
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		shieldEnabled = true;
		
		Invoke("ShieldEnd",5);
		
		
		
		Gui_PlayArea.gui.boosterBar.transform.localScale=Vector3.one;
		iTween.ScaleTo(Gui_PlayArea.gui.boosterBar,iTween.Hash("x",0,"time",5,"easetype","linear"));
		
		
	}
	
	/// <summary>
	/// Turns the magnet off after 15 s and moves the magnet icon to the world origin.
	/// </summary>
	IEnumerator magnetDelay()
	{
		yield return new WaitForSeconds(15);
		
		magnetEnabled = false;
		
		SmoothFollowCs.mee.magnetIcon.transform.position=Vector3.zero;
		
	}
	
	/// <summary>
	/// Solid collisions are matched by object name. Hitting Box005 ends the run unless boosted. The
	/// two ramps switch the camera off ground mode, with ramp2 also setting runOnballs.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name == "Box005" && !boosterEnabled)
		{
			
			Fall();
			
		}
		
		
		if(collision.gameObject.name =="ramp")
		{
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs=false;
			
			playerY = myplayer.transform.position.y;
		}
		
		if(collision.gameObject.name =="ramp2")
		{
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs=true;
			
			playerY = myplayer.transform.position.y;
		}
		
	}
	
	/// <summary>
	/// Returns the camera to ground mode after 1.5 s.
	/// </summary>
	IEnumerator getCameraDown()
	{
		yield return new WaitForSeconds(1.5f);
		SmoothFollowCs.mee.runOnGround = true;
	}
	
	
	/// <summary>
	/// After 10 s, restores speed and gravity use and clears the flight pose. PlayerVelocity ends
	/// as currentPlayerSpeed, since that assignment comes second.
	/// </summary>
	IEnumerator removeBooster()
	{
		yield return new WaitForSeconds(10);
		PlayerVelocity = tempBoosterSpeed;
		boosterEnabled = false;
		GetComponent<Rigidbody>().useGravity = true;
		anim.SetBool("Fly",false);
		
		PlayerVelocity = currentPlayerSpeed;
		
		StartCoroutine(changeCamAngle("cam1"));
	}
	
	
	/// <summary>
	/// After 1 s, cam1 puts the camera in ground mode and cam2 takes it out; other strings do
	/// nothing.
	/// </summary>
	IEnumerator changeCamAngle(string str)
	{
		yield return new WaitForSeconds(1);
		
		if(str == "cam1")
		{
			SmoothFollowCs.mee.runOnGround = true;
		}
		else if(str == "cam2")
		{
			SmoothFollowCs.mee.runOnGround = false;
		}
	}
	
	/// <summary>
	/// Freezes forward speed at 0, slows the animator to 0.1 and saves both values for
	/// GetStoredVelocity.
	/// </summary>
	public void storeVelocityAndStop()
	{
		IsStarted = false;
		storedVelocity = PlayerVelocity;
		PlayerVelocity = 0;
	
		storedAnimSpeed=anim.speed;
		anim.speed=0.1f;
	}
	
	/// <summary>
	/// Restores the animator speed and returns the saved velocity. PlayerVelocity is left at 0, so
	/// the caller has to assign the returned value back.
	/// </summary>
	public float GetStoredVelocity()
	{
		anim.speed=storedAnimSpeed;
		
		return storedVelocity;
	}
}
