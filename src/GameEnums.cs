/*
 * PlayerPrefs key names. missionsUnlocked is also the cloud profile's field for unlocked missions.
 */
public class GameEnums {

	/// <summary>
	/// Saved coin balance; characterSelTween deducts a character's price from it on unlock, only
	/// when the balance covers that price.
	/// </summary>
	public const string Coins = "Coins";
	public const string Keys = "Keys";
	public const string Distance = "Distance";
	/// <summary>
	/// The stored key differs from the constant's name, so values live under "unLockedLevelsCount".
	/// </summary>
	public const string missionsUnlocked = "unLockedLevelsCount";
	public const string missionStars = "missionStars";
	/// <summary>
	/// Holds one int per character through PlayerPrefsX: 1 playable, 0 locked, with missing slots
	/// read as 0.
	/// </summary>
	public const string charsLockStatus = "charsLockStatus";
	public const string TotalUnlockedChars = "TotalUnlockedChars";
	public const string IsAppStart = "IsAppStart";
	public const string canShowHelp = "canShowHelp";
	public const string isMuted = "isMuted";
	public const string MysteryBoxes = "MysteryBoxes";
	public const string Fruits = "Fruits";
	public const string Hats = "Hats";
	public const string Balls = "Balls";
	public const string Dice = "Dice";
	public const string Trophies = "Trophies";
	public const string Umbrells = "Umbrellas";
	public const string collectableStars = "collectableStars";
}
