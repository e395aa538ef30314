// Stand-in for the ad SDK's ad request type named by the ad client interfaces.

namespace AppodealAds.Unity.Api
{
	public class AODAdRequest
	{
	}
}
