/*
 * Device grouping kinds from Unknown at zero to TemporaryLocation at ten; the GeoLocation members
 * run from two to six.
 */
namespace OneApp.Core.Models.Location 
{
	public enum DeviceGroupingType
	{
		Unknown,
      	Portable,
      	GeoLocationCity,
      	GeoLocationStateRegion,
      	GeoLocationCountry,
      	GeoLocationUnknown,
      	GeoLocationPublicIp,
		SmartLocation,
		SuggestedGrouping,
		SuggestedLocation,
		TemporaryLocation
	}
}
