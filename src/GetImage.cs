using System.Collections;
using UnityEngine;

public class GetImage : MonoBehaviour
{
		[HideInInspector] public string ImageURL;
		[HideInInspector] public string Name;
		[HideInInspector] public bool   IsAnInvite;
		[HideInInspector] public bool   IsSelected;
		[HideInInspector] public string ID;
		[HideInInspector] public bool   IsExistedInAll;
	
		public Texture	Image;
	    public Renderer FriendImg;
		public TextMesh NameText;

		/// <summary>
		/// Shows the shortened name first, then waits for the download and applies the result as
		/// the friend picture; a failed download keeps the picture there.
		/// </summary>
		public IEnumerator LoadPictureEnumerator ()
		{ SetDefaults();
				using (var www = new WWW (ImageURL)) {
					yield return www;
					if (www.error == null)
						FriendImg.material.mainTexture = www.texture;
				}
		}

		public void SetDefaults ()
		{
				// Names longer than 8 characters are cut to the first 8.
				NameText.text = Name.Length > 8 ? Name.Substring(0, 8) : Name;
		}
}
