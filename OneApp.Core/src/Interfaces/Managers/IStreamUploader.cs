/*
 * Declares one async upload of a list of streams.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IStreamUploader
    {
        Task UploadStreamsAsync(List<Stream> streams);
    }
}
