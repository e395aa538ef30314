/// <summary>
/// One friend of the friends popup: id, first name and picture address.
/// </summary>
public class FriendsDetails
{
	public string ID;
	public string FirstName;
	public string ImageURL;
}
