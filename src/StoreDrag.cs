/*
 * Scrolls dragObj vertically with the mouse: while pressed, each frame's vertical delta moves it,
 * and after release the last offset decays by 10% per frame. Near -2 and -5.7 in y it is eased
 * back toward those bounds. isMoving lets other scripts tell a drag from a tap, and Start hides
 * all popups through PopupManager if one exists.
 */
using UnityEngine;

public class StoreDrag : MonoBehaviour
{
	public GameObject dragObj;
	public static StoreDrag Mee;
	float Pos1,Pos2;
	bool ishold;
	public float diff;
	float ydiff;
	float lastMouseY;

	float offset;
	
	float  Maxlimit;
	float Minlimit;
	
	
	
	public bool onpress;
	
	public bool isMoving;
	
	void Start () 
	{
		Mee=this;
		if(PopupManager.mee)
		PopupManager.mee.hideAllPopups();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Input.GetMouseButtonDown(0))
		{
			// Holds the last mouse y; it is reset every frame, so ydiff is a per-frame delta.
			lastMouseY=Input.mousePosition.y;
			onpress=true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			onpress=false;
		}
		
		if(onpress)
		{
			ydiff=Input.mousePosition.y-lastMouseY;
			lastMouseY=Input.mousePosition.y;
			
			// A 100-pixel move gives offset 0.53, which is applied doubled as 1.06 units.
			offset=ydiff*0.0053f;
			
			// Movement under 0.1 pixel counts as standing still.
			if(ydiff < 0.1f && ydiff > -0.1f )
			isMoving=false;
			else
			isMoving=true;
			}
		else
		{
			
			offset=offset*0.9f;
						
		}
		
		dragObj.transform.position=new Vector3(dragObj.transform.position.x,offset*2 +dragObj.transform.position.y,dragObj.transform.position.z);
		
		// Bounds are soft: the object can pass -2 or -5.7 and is then pulled back by 10*deltaTime
		// of the gap each frame.
		if(dragObj.transform.position.y>= -2f)
		{
			dragObj.transform.position= Vector3.Lerp(dragObj.transform.position,new Vector3(dragObj.transform.position.x,-2f,dragObj.transform.position.z),10*Time.deltaTime);
		}
		
		if(dragObj.transform.position.y <= -5.7f)
		{
			dragObj.transform.position= Vector3.Lerp(dragObj.transform.position,new Vector3(dragObj.transform.position.x,-5.7f,dragObj.transform.position.z),10*Time.deltaTime);
		}
		
	}
}
