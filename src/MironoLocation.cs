/*
 * The device's location as saved on the player's cloud profile.
 */
using Parse;

public class MironoLocation {

	public static ParseGeoPoint myGeoPoint;
}
