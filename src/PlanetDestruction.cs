/*
 * Deactivates its own game object when it collides with an object named exactly "Blackhole".
 */
using UnityEngine;

[AddComponentMenu("PrileTec/Add Planet Destruction due to blackhole")]
public class PlanetDestruction : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}	

	void OnCollisionEnter (Collision c)
	{
		if(c.gameObject.name == "Blackhole")
			gameObject.SetActive(false);
	}
}
