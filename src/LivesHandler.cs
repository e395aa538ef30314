/*
 * Keeps this renderer and two textures in statics: index 0 is the original texture and index 1 is
 * AcceptTexture. SetTexture picks one by MainMenu.ActiveRequestsList, and a click asks MainMenu to
 * send or accept lives.
 */
using UnityEngine;

public class LivesHandler : MonoBehaviour
{
		public Texture AcceptTexture;
		public static Texture[] SendAcceptTexture;
		public static Renderer CurrentObj;
	
		// Use this for initialization
		void Start ()
		{
				CurrentObj = transform.renderer;
				SendAcceptTexture = new [] {renderer.material.mainTexture, AcceptTexture};
		}
	
		void OnMouseUpAsButton ()
		{
				FindObjectOfType<MainMenu>().SendOrAcceptLives();
		}
		public static void SetTexture ()
		{
				CurrentObj.material.mainTexture = SendAcceptTexture [MainMenu.ActiveRequestsList];
		}
}
