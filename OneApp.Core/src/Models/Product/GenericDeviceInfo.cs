/*
 * Carries basic device identity read from a product: serial number, MAC address, software version
 * and Jabber id, plus whether the friendly name may be edited.
 */
namespace OneApp.Core.Models.Product
{
    public class GenericDeviceInfo
    {
        public GenericDeviceInfo()
        {
        }

        /// <summary>
        /// When omitted, jabberId defaults to an empty string rather than null.
        /// </summary>
        public GenericDeviceInfo(string serial, string jabberId ="")
        {
            SerialNumber = serial;
            JabberId = jabberId; 
        }

        public bool FriendlyNameIsEditable { get; set; }

        public string MacAddress { get; set; }

        public string SoftwareVersion { get; set; }

        public string SerialNumber { get; set; }

        public string JabberId { get; set; }

        /// <summary>
        /// Only the serial number decides validity. A null or empty serial makes the info invalid
        /// even when a MAC address or Jabber id is present.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(SerialNumber);

        public override string ToString()
        {
            return $"SN:{SerialNumber}, Mac:{MacAddress}, Jid:{JabberId}";
        }
    }
}
