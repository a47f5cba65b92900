/*
 * Declares access to the app's own logs: a sharing-options string, the logs as mail attachments,
 * and an upload that reports success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IAppLogsProvider
    {
        Task<string> GetSharingOptionsAsync();
        /// <summary>
        /// The result is nullable, so callers must handle a null list as well as an empty one.
        /// </summary>
        Task<List<OneApp.Core.Models.Mail.Attachment>?> GetAppLogsAsync();
        Task<bool> UploadAppLogsToPHCAsync();
    }
}
