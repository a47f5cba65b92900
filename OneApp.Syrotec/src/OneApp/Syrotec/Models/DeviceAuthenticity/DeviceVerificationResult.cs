/*
 * Collects the parts of a device verification. IsValid requires a non-blank DataToSign plus
 * non-null, non-empty DataHash and SignedData, and it does not look at TimedOut.
 */
using System.Linq;

namespace OneApp.Syrotec.Models.DeviceAuthenticity
{
    public class DeviceVerificationResult
    {
        public bool TimedOut { get; set; }
        public string? DataToSign { get; set; }
        public byte[]? DataHash { get; set; }
        public byte[]? SignedData { get; set; }
        public bool IsValid
        {
            get
            {
                var dataToSignIsValid = !string.IsNullOrWhiteSpace(DataToSign);
                var dataHashIsValid = DataHash?.Any() ?? false;
                var signedDataIsValid = SignedData?.Any() ?? false;

                return dataHashIsValid && dataToSignIsValid && signedDataIsValid;
            }
        }
    }
}
