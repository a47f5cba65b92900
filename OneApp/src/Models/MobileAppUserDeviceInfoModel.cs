/*
 * Device and app details sent with login and reauthentication requests; the fields correspond to
 * IDeviceInfo, IVersionTracking and GetDeviceID values.
 */
namespace OneApp.Models
{
    public class MobileAppUserDeviceInfoModel
    {
        public string DeviceID { get; set; }
        public string DeviceOSVersion { get; set; }
        public string AppVersion { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceManufacturer { get; set; }
        public string Platform { get; set; }
        public string DeviceIdioms { get; set; }
    }
}
