/*
 * Declares one synchronous call that hands attachments, with an optional subject, to mail
 * composing.
 */
using OneApp.Core.Models.Mail;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IMailComposerService
    {
        void SendAttachments(IEnumerable<Attachment> attachments, string? subject = null);
    }
}
