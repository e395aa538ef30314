/*
 * Holds one request's user id, request id, picture, texts and selection flags for a list row.
 */
using UnityEngine;

public class Request : MonoBehaviour
{
		public	string UserID;
		public	string RequestID;
		public 	Renderer ProfilePic;
		public 	TextMesh NameText;
		public 	TextMesh InfoText;
		[HideInInspector]public bool IsSelected = false;
		[HideInInspector]public bool IsExistedToSent = false;
	
	
		void Start ()
		{
		}
}
