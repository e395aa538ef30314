/*
 * Once the player is more than 150 units past this coin group along z, each frame has an even
 * chance (Random.Range(0, 2) returning 1) of reactivating every child coin.
 */
using UnityEngine;

public class coinsVisibleCheck : MonoBehaviour {

	GameObject coinSet;
	float restoreZ;
	int roll;
	bool temp;
	void Start () {

		coinSet = this.gameObject;
																	}
	

	void Update () {
		if (LoopTrackCs.looptrackCs.Player) {
			restoreZ = LoopTrackCs.looptrackCs.Player.transform.position.z - 150;
			if (restoreZ > this.transform.position.z) {
				roll = Random.Range (0, 2);
				if (roll == 1) {
					restoreCoins ();
				}
			}
		}
	}

	void restoreCoins(){
		for(int j=0;j<coinSet.transform.GetChildCount();j++){
			coinSet.transform.GetChild(j).gameObject.SetActive(true);
		}
	}
}
