/*
 * Fetches content and icon streams from CDN URLs, with the tag check on by default, and uploads an
 * image stream or bytes against an upload specification, reporting success as a bool.
 */
using OneApp.Core.Models.ProductHealthCenter.Upload;
using System.IO;
using System.Threading.Tasks;

namespace OneApp.Cloud
{
    public interface IAppContentClient
    {


        Task<Stream> GetProductIconAsync(string cdnUrl, bool useTagCheck = true);
        Task<bool> UploadImageAsync(SpecificationResponse uploadSpecification, Stream stream);
        Task<bool> UploadBytesAsync(SpecificationResponse uploadSpecification, byte[] bytesToUpload);
        Task<Stream> GetContentAsync(string cdnUrl, bool useTagCheck = true);
    }
}
