/*
 * Carries one product's identity, software version, IP address and reachability flags.
 * CloudApiRegisterFeedbackModel uses it in ProductsInfo and SelectedProduct.
 */
namespace OneApp.Core.Models.Mail
{
    public class CloudApiRegisterFeedbackProductModel
    {
        public string SoftwareVersion { get; set; }
        public string SerialNumber { get; set; }
        public string FriendlyName { get; set; }
        public string TypeNumber { get; set; }
        public string ProductType { get; set; }
        public string IpAddress { get; set; }
        public bool IsReachable { get; set; }
        public bool IsConnected { get; set; }
        public bool IsPartOfIntegratedSetup { get; set; }
    }
}
