/*
 * Spins a coin about x at a random 1.2 to 1.6 degrees per frame and, while the magnet flag is on,
 * pulls it toward the player at 200 units per second once within 30 units. The player transform is
 * set by a coroutine two seconds after Start, so no pulling happens before then; touching the
 * player puts the coin back at its starting local position.
 */
using UnityEngine;
using System.Collections;

public class cointRotation : MonoBehaviour {
	
	float rotVal;
	public static bool magnetEnabled;
	Transform player;
	float playerDistance;
	Vector3 oldPos;
	int magDelay;
	public AudioClip ac;
	// Use this for initialization
	void Start () {
		StartCoroutine(wait("start"));
		rotVal = Random.Range (1.2f, 1.6f);
		oldPos = this.transform.localPosition;
	
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate (rotVal, 0, 0);
		if (PlyerMStright.magnetEnabled && player) {
			// Keeps the magnet icon 6 units above the player while the magnet is on.
			SmoothFollowCs.mee.magnetIcon.transform.position=player.position+new Vector3(0,6,0);
			playerDistance = Vector3.Distance (player.position, this.transform.position);
			if (playerDistance < 30) {
							this.transform.position = Vector3.MoveTowards (
				this.transform.position, new Vector3 (player.position.x, player.position.y, player.position.z), Time.deltaTime * 200);
			}
		}
	}
	
	void OnEnabled()
	{
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") {
			this.transform.localPosition=oldPos;
		}
	}
	
	IEnumerator wait(string str){
		yield return new WaitForSeconds(2);
		if(str=="start"){
			player =SmoothFollowCs.mee.target.transform;
		}
		if(str=="resetPos"){
			print("restor coin Pos");
			this.transform.position=oldPos;
		}
		if (str =="magnetDelay"){
			print("magnetDisable");
		}
	}
	
	
}
