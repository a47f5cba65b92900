/*
 * Holds three mail attachments: the diagnostics file plus the current and previous app logs.
 */
using OneApp.Core.Models.Mail;

namespace OneApp.Core.Models.Product
{
    public class Attachments
    {
        public Attachment DiagnosticsAttachment { get; set; }
        public Attachment CurrentAppLog { get; set; }
        public Attachment PreviousAppLog { get; set; }
    }
}
