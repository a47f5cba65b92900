/*
 * Latitude and longitude pair fixed at construction; the constructor stores both values as given,
 * with no range check.
 */
namespace OneApp.Core.Models.DeviceInfo
{
    public class AppLocation
    {
        public AppLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}
