/*
 * Recycles the obstacle ahead of the player: once it falls more than 100 units behind the player's
 * z, it jumps to a random lane and a random distance ahead. The player is fetched after a
 * one-second delay, and until then Update does nothing. Overlapping another obstacle or wood
 * pushes it further ahead.
 */
using UnityEngine;
using System.Collections;
public class Obstacle : MonoBehaviour {

    Transform player;
    float recycleZ;

    int[] laneX = new int[3] { 10, 0, -10 };
    int laneIndex;
    float RandomZ;

    void Start() {
        StartCoroutine(wait());

    }


    void Update() {

        if (player) {
            recycleZ = player.transform.position.z - 100;
            if (recycleZ > transform.position.z) {
                // Integer Random.Range excludes the max, giving lane 0 to 2 and an offset of 500
                // to 999; player at z 1000 gives recycleZ 900, so the new z is about 1400 to 1899.
                laneIndex = Random.Range(0, 3); RandomZ = Random.Range(500, 1000);
                transform.position = new Vector3(laneX[laneIndex], transform.position.y, recycleZ + RandomZ);



            }

        }


    }

    /// <summary>
    /// Runs on every physics step while overlapping, so the push repeats until the trigger volumes
    /// separate.
    /// </summary>
    void OnTriggerStay(Collider col) {

        if (col.tag == "Obstacle") {
            transform.position = transform.position + new Vector3(0, 0, 30);
        }
        if (col.tag == "Wood") {
            transform.position = transform.position + new Vector3(0, 0, 40);

        }
    }

    IEnumerator wait() {

        yield return new WaitForSeconds(1);
        player = LoopTrackCs.looptrackCs.Player;

    }



}
