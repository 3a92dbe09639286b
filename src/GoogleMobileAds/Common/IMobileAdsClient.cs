/*
 * Contract for ad SDK setup through Initialize with an application ID.
 */
namespace GoogleMobileAds.Common
{
	public interface IMobileAdsClient
	{
		void Initialize(string appId);
	}
}
