/*
 * Holds one net promoter score answer: serial number, software version, rating, reason, the
 * connection types used, other usage and contact consent. Nullable values let a question go
 * unanswered.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Feedback
{
    public class RegisterNPSFeedback
	{
		public string SerialNumber { get; set; }
		public string SoftwareVersion { get; set; }
		public int? Rating { get; set; }
		public string Reason { get; set; }
		public bool? UsedUsbcPhone { get; set; }
		public bool? UsedUsbcComputer { get; set; }
		public bool? UsedBTSingleDevice { get; set; }
		public bool? UsedBTMultiDevice { get; set; }
		public string OtherUsage { get; set; }	
		public bool? CanBeContacted { get; set; }  
    }
}
