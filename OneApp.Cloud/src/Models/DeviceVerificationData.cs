/*
 * Holds a string to sign, its hash bytes and the signed bytes.
 */
namespace OneApp.Cloud.Models
{
    public class DeviceVerificationData
    {
        public string DataToSign { get; set; }

        public byte[] DataHash { get; set; }

        public byte[] SignedData { get; set; }
    }
}
