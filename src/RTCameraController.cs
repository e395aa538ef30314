/*
 * Turns vertical drags into camera movement along z: while the button is held, each frame's
 * vertical mouse delta nudges Camera.main, and on release that delta becomes a speed that decays
 * by 10% per frame. Mostly horizontal motion is ignored, and so are drags while the mission popup
 * is at full scale. The camera's z is always clamped between Bottomlimit and Toplimit, and Start
 * publishes the instance in mee for other scripts.
 */
using UnityEngine;




public class RTCameraController : MonoBehaviour {
	
		bool mouseDown;
		float initx,currentx,currenty,inity,xdiff,XoutSpeed,YoutSpeed;
		public float ydiff;
		public float XLimit;
		public static RTCameraController mee;
		public float Toplimit;
		public GameObject limitObj;
		public int Bottomlimit;
		public float YLimit=-10;
		
		bool cameraSliderOn=true;
		
		/// <summary>
		/// Setting this also zeroes all drag state and rebases the start point on the current mouse
		/// position, so toggling the slider causes no jump or leftover glide.
		/// </summary>
		public bool cameraSliderOnn
		{
			set{
				XoutSpeed=YoutSpeed=0;
				xdiff=ydiff=0;
				
				initx=inity=0;
				initx=currentx=Input.mousePosition.x;
				inity=currenty=Input.mousePosition.y;
			cameraSliderOn=value;	
			
			}
		}

		float moveOffset=0.1f;
		// Use this for initialization
		void Start () {
			mee=this;
			Bottomlimit=0;
		}
		
		void swipedit()
		{
		}
		
		// Update is called once per frame
		void Update () {
			

			
			if(cameraSliderOn)
			{
				
			if(Input.GetMouseButtonDown(0))
			{
				mouseDown=true;
				initx = Input.mousePosition.x;
				inity = Input.mousePosition.y;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				// The last frame's delta times moveOffset becomes the glide speed; a 50-pixel
				// final move gives 5 units before decay.
				XoutSpeed = xdiff * moveOffset;
				YoutSpeed = ydiff * moveOffset;
				mouseDown = false;
			}
			
			if(mouseDown)
			{
				
			if(LevelsManager.mee.missionPopup.transform.localScale == Vector3.one)
				return;
			
			currentx = Input.mousePosition.x;
			currenty = Input.mousePosition.y;
					
					xdiff = currentx - initx;
					ydiff = currenty - inity;
					
					// The start point moves every frame, so the delta is per frame rather than
					// from the press.
					initx = currentx;
					inity = currenty;
					
					if(Mathf.Abs(xdiff) > Mathf.Abs(ydiff))
					return;
					
					Vector3 position = Camera.main.transform.position;
				// Dragging up (positive ydiff) moves the camera toward lower z.
				position -= new Vector3(0, 0, ydiff * moveOffset);
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, position, 6 * Time.deltaTime);
			
			}
			else
			{
				if(Mathf.Abs(xdiff) > Mathf.Abs(ydiff))
					return;
				{
					Vector3 position = Camera.main.transform.position;
				position -= new Vector3(0, 0, YoutSpeed);
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, position, 6 * Time.deltaTime);
				// Shrinks by 10% each frame, so the glide fades out gradually.
				YoutSpeed *= 0.9f;
				}
			
			
			}
		// Clamping zeroes the deltas, so a glide stops at the edge instead of pushing against it
		// every frame.
		if(Camera.main.transform.position.z < Bottomlimit)
		{
			Camera.main.transform.position= new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Bottomlimit);
			XoutSpeed=0;
			xdiff=ydiff=0;
		}
		
		if(Camera.main.transform.position.z > Toplimit)
		{
			Camera.main.transform.position= new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Toplimit);
			XoutSpeed=0;
			xdiff=ydiff=0;
			
		}
		
			}
		}



}
