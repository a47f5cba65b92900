// Stand-in for the OneApp cloud, continued: the software storage a release's Uri names. Each release of
// a product type has one package, made once from its type and version: a zip holding manifest.json (the
// "update" section the headphones' update reads: version, release date, product type, DFU id, partitions
// with their length, type, name and MD5) and the partition's image; the release's Md5Hash is the
// package's MD5 in Base64, as the app checks it after the download.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace OneAppCloud
{
    public static partial class CloudApp
    {
        const int SoftwareImageLength = 10000;

        static readonly ConcurrentDictionary<(string, string), byte[]> SoftwarePackages = new();

        static void MapSoftware(WebApplication app)
        {
            app.MapGet("/software/{typeId}/{version}.bin", (string typeId, string version) =>
                WithReleases(typeId, (kind, releases) => releases.Any(r => r.OfficialVersion == version)
                    ? Results.File(SoftwarePackage(kind, version), "application/octet-stream")
                    : Error(StatusCodes.Status404NotFound, "Error_SoftwareNotFound")));
        }

        static string SoftwarePackageMd5(ProductKind kind, string version) =>
            Convert.ToBase64String(MD5.HashData(SoftwarePackage(kind, version)));

        static byte[] SoftwarePackage(ProductKind kind, string version) => SoftwarePackages.GetOrAdd((kind.CloudId, version), _ =>
        {
            // The image's bytes follow from the type and version, so each release has its own.
            var seed = MD5.HashData(Encoding.UTF8.GetBytes(kind.CloudId + version));
            var image = Enumerable.Range(0, SoftwareImageLength).Select(i => (byte)(seed[i % seed.Length] ^ i)).ToArray();
            var manifest = new
            {
                update = new
                {
                    version,
                    releaseDate = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                    productType = kind.Name,
                    dfuId = BitConverter.ToUInt32(seed) | 1,
                    partitions = new[] { new { length = image.Length, type = "App0", name = "app0.bin", checksumHash = Convert.ToHexString(MD5.HashData(image)).ToLowerInvariant(), checksumMethod = "Md5" } },
                },
            };
            using var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
            {
                using (var entry = archive.CreateEntry("manifest.json").Open())
                {
                    JsonSerializer.Serialize(entry, manifest);
                }
                using (var entry = archive.CreateEntry("app0.bin").Open())
                {
                    entry.Write(image);
                }
            }
            return zip.ToArray();
        });
    }
}
