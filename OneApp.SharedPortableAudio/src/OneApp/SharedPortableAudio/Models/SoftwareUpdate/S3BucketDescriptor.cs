/*
 * Describes a file in a named bucket with optional credentials, and builds Url by joining the two
 * names: bucket "fw" with file "a.bin" gives "/fw/a.bin".
 */
namespace OneApp.SharedPortableAudio.Models.SoftwareUpdate
{
    public class S3BucketDescriptor
    {
        public S3BucketDescriptor(string bucketName, string filename, string accessKey = null, string secretKey = null)
        {
            Url = $"/{bucketName}/{filename}";
            BucketName = bucketName;
            Filename = filename;
            AccessKey = accessKey;
            SecretKey = secretKey;
        }

        public string Url { get; }

        public string BucketName { get; }

        public string Filename { get; }

        public string AccessKey { get; }

        public string SecretKey { get; }
    }
}
