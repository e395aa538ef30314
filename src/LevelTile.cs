/*
 * Holds references to a level tile's textures, labels and profile pictures.
 */
using UnityEngine;

public class LevelTile : MonoBehaviour {

	public GUITexture[] Gtextures;
	public TextMesh _name,_score;
	public Renderer _profilePic, _profilePicBG;

}
