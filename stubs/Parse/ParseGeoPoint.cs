// Stands in for the Parse SDK's ParseGeoPoint: a location value the game saves on its user.
namespace Parse
{
	public struct ParseGeoPoint
	{
	}
}
