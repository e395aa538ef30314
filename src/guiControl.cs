/*
 * Static chain of button-size ratios kept in static fields; buttoncalculations runs the steps in
 * order because ydashfun needs xdashval and zfun needs xval and ydashval.
 */
using UnityEngine;

public class guiControl : MonoBehaviour 
{
	public static float zval;
	public static float xval;
	public static float xdashval;
	public static float ydashval;
	public static float buttonwidth;
	public static float buttonheight;
	public static float pageres;
	public static float minscreen;

	public static void xfun(float buttonwidth, float buttonheight)
	{
		xval = buttonwidth/buttonheight;

	}

	public static void xdashfun (float buttonwidth, float pageres, float minscreen)
	{
		xdashval = buttonwidth * minscreen/pageres;
	}

	public static void ydashfun(float minscreen, float xdashval)
	{
		ydashval = minscreen/xdashval;
	}

	public static void zfun()
	{
		zval = xval*ydashval;
	}

	public static void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		// Width 200, height 100, pageres 800 and minscreen 400 give xval 2, xdashval 100, ydashval
		// 4 and zval 8.
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}

	void Start () 
	{
	}

	void Update () 
	{
	}
}
