/*
 * Plain settable pair of a country code and a base CDN host name.
 */
namespace OneApp.Core.Models.Mobile;

public class MobileContextInfo
{
	public string CountryCode { get; set; }
	public string BaseCdnHost { get; set; }
}
