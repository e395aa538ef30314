/*
 * Holds a reference to the SendLives object assigned in the Inspector.
 */
using UnityEngine;

public class RequestListDat : MonoBehaviour
{
		public GameObject SendLives;

}
