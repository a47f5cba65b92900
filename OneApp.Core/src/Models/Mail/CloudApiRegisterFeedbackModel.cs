using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models.Mail
{
    /// <summary>
    /// Everything sent when a user submits feedback, covering the app, device and known products.
    /// </summary>
    public class CloudApiRegisterFeedbackModel
    {
        public string SessionId { get; set; }
        public string DeviceInfo { get; set; }
        public string DeviceOs { get; set; }
        public string DeviceLanguage { get; set; }
        public string PhoneId { get; set; }
        public string SoftwareVersion { get; set; }
        public string ReleaseInfo { get; set; }
        /// <summary>
        /// One entry per product known to the app when the report is built.
        /// </summary>
        public List<CloudApiRegisterFeedbackProductModel> ProductsInfo { get; set; }
        // can contain multiple rows of multiple servers
        public string DlnaServersInfo { get; set; }
        // top line header text i.e. 'Most wanted legacy requirements'
        public string UserTitle { get; set; }
        // message body from user input
        public string UserMessage { get; set; }
        // issue or feature request
        public string FeedbackType { get; set; }
        /// <summary>
        /// The product the feedback is about; only meaningful when the report is not app feedback.
        /// </summary>
        public CloudApiRegisterFeedbackProductModel SelectedProduct { get; set; }
        /// <summary>
        /// True when log files were attached alongside the message.
        /// </summary>
        public bool DidSubmitLogs { get; set; }
        // app feedback or product specific feedback
        public bool IsAppFeedback { get; set; }
    }

}
