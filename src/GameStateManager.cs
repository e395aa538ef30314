using UnityEngine;

/// <summary>
/// The logged-in player's state that MainMenu keeps: the score of this session, the best score
/// on the server, the first name and the pictures.
/// </summary>
public static class GameStateManager
{
	public static int Score;
	public static int HighScore;
	public static string Username;
	public static Texture UserTexture;
	public static Texture FriendTexture;
}
