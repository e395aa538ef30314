/*
 * Keeps the attached object alive when new scenes load.
 */
using UnityEngine;


public class DontDestroy : MonoBehaviour {
		void Awake() {
			DontDestroyOnLoad(this.gameObject);
		}
	}
