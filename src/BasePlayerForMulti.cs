/*
 * Shared base of the racers in a run: the local runner (PlyerMStright), a remote opponent
 * (Opponent) and the computer rival (AIPlayerController). Holds the lane index and lane
 * positions, the run switch, the model, the animator and the minimap marker, and the moves every
 * racer answers to.
 */
using UnityEngine;

public abstract class BasePlayerForMulti : MonoBehaviour
{
	// The last racer that registered itself as the local runner.
	public static BasePlayerForMulti mee;

	// Lane 0..2, an index into positionArray.
	public int currentIndex;
	// While true the racer does not move forward.
	public bool StopRun;
	// The model that slides between the lanes.
	public GameObject myplayer;
	public Vector3[] positionArray;
	public Animator anim;
	public GameObject boosterRocket;
	// The racer's marker on the minimap and its picture.
	public GameObject mytt;
	public GameObject myttpic;

	public abstract void LeftTurn();
	public abstract void RightTurn();
	public abstract void Jump();
	public abstract void Roll();

	// Stops the racer where it crossed the finish.
	public void finishGameNew()
	{
		StopRun = true;
		if (rigidbody) {
			rigidbody.velocity = Vector3.zero;
		}
		idleAnimation();
	}

	public void idleAnimation()
	{
		if (anim) {
			anim.SetBool("Idle", true);
		}
	}

	public void runAnimation()
	{
		if (anim) {
			anim.SetBool("Idle", false);
		}
	}
}
