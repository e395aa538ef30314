using UnityEngine;

/// <summary>
/// Re-enables every child coin once the player is more than 150 units past this set on z.
/// </summary>
public class coinsVisibleCheck : MonoBehaviour {

	GameObject coinSet;
	float PlayerXpos;
	int tempNum;
	bool temp;
	void Start () {

		coinSet = this.gameObject;
																	}
	

	void Update () {
		if (LoopTrackCs.looptrackCs.Player) {
			PlayerXpos = LoopTrackCs.looptrackCs.Player.transform.position.z - 150;
			if (PlayerXpos > this.transform.position.z) {
				// Each frame past that point has a one-in-two chance, so children come back within
				// a few frames.
				tempNum = Random.Range (0, 2);
				if (tempNum == 1) {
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
