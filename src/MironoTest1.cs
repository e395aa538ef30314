/*
 * Stores a string passed to fromJavaCall in the static MyMailID so that other scripts can read it.
 */
using UnityEngine;

public class MironoTest1 : MonoBehaviour {
	
	
   public static string MyMailID  = string.Empty;   
	
	void Start() {

		CancelInvoke("canshowNowfun");
		print("no error..?");
		
	}

  public void fromJavaCall(string str)
  {
    MyMailID = str;
	print("balatm got from JAVA MironoTest1" + MyMailID);
  }
	
	public void canshowNowfun ()
	{
		  
	}
}
