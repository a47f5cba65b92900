// Stand-in for the OneApp cloud, continued: the voice-prompt language packs. A product type whose voice
// prompts come in several languages gets its software as a language pack: the release the app asks for
// (softwareupdate/{type}/software/latest in CloudAppProducts.cs, the newest or specificVersion) names the languages it holds
// (CustomParameters.SupportedLanguages) and its package, /software/{typeId}/{version}.langpack: a zip of
// one package per language, "prompts_{code}.zip", each the release's package (manifest.json and the app
// image) with the language's voice prompts added as the read-only file system's partition, whose image
// begins with the language code and a NUL. These types also have release 3.4.0, the version whose
// headphones' settings offer the language.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    public static partial class CloudApp
    {
        /// <summary>The product types whose software comes as language packs, by type name.</summary>
        static readonly string[] LanguagePackTypes = ["BANGALLAVEL_CALRANEX"];

        /// <summary>The languages of their voice prompts.</summary>
        const string VoicePromptLanguages = "en-US,da-DK,de-DE,fr-FR,es-ES";

        const int VoicePromptsLength = 3000;

        static readonly ConcurrentDictionary<(string, string), byte[]> LanguagePacks = new();

        static void MapLanguagePacks(WebApplication app)
        {
            foreach (var kind in ProductKinds.Where(k => LanguagePackTypes.Contains(k.TypeName)).ToList())
            {
                var releases = Releases[kind.CloudId];
                lock (releases)
                {
                    if (releases.All(r => r.OfficialVersion != "3.4.0"))
                    {
                        releases.Add(Release(kind, "3.4.0", new DateTime(2026, 3, 2, 0, 0, 0, DateTimeKind.Utc), "Voice prompts in more languages."));
                    }
                }
            }

            app.MapGet("/software/{typeId}/{version}.langpack", (string typeId, string version) =>
                WithReleases(typeId, (kind, releases) => releases.Any(r => r.OfficialVersion == version) && LanguagePackTypes.Contains(kind.TypeName)
                    ? Results.File(LanguagePack(kind, version), "application/octet-stream")
                    : Error(StatusCodes.Status404NotFound, "Error_SoftwareNotFound")));
        }

        static string LanguagePackMd5(ProductKind kind, string version) => Convert.ToBase64String(MD5.HashData(LanguagePack(kind, version)));

        static byte[] LanguagePack(ProductKind kind, string version) => LanguagePacks.GetOrAdd((kind.CloudId, version), _ =>
        {
            using var pack = new MemoryStream();
            using (var archive = new ZipArchive(pack, ZipArchiveMode.Create))
            {
                foreach (var code in VoicePromptLanguages.Split(','))
                {
                    using var entry = archive.CreateEntry($"prompts_{code}.zip").Open();
                    entry.Write(LanguagePackage(kind, version, code));
                }
            }
            return pack.ToArray();
        });

        /// <summary>The release's package with the language's voice prompts (their sounds' bytes follow from type, version and language).</summary>
        static byte[] LanguagePackage(ProductKind kind, string version, string code)
        {
            var seed = MD5.HashData(Encoding.UTF8.GetBytes(kind.CloudId + version + code));
            byte[] prompts = [.. Encoding.ASCII.GetBytes(code), 0, .. Enumerable.Range(0, VoicePromptsLength).Select(i => (byte)(seed[i % seed.Length] ^ i))];
            using var release = new ZipArchive(new MemoryStream(SoftwarePackage(kind, version)), ZipArchiveMode.Read);
            var manifest = JsonNode.Parse(release.GetEntry("manifest.json")!.Open())!;
            manifest["update"]!["partitions"]!.AsArray().Add(new JsonObject
            {
                ["length"] = prompts.Length,
                ["type"] = "RoFs",
                ["name"] = "prompts.bin",
                ["checksumHash"] = Convert.ToHexString(MD5.HashData(prompts)).ToLowerInvariant(),
                ["checksumMethod"] = "Md5",
            });
            using var package = new MemoryStream();
            using (var archive = new ZipArchive(package, ZipArchiveMode.Create))
            {
                using (var entry = new StreamWriter(archive.CreateEntry("manifest.json").Open()))
                {
                    entry.Write(manifest.ToJsonString());
                }
                foreach (var image in release.Entries.Where(e => e.Name != "manifest.json"))
                {
                    using var entry = archive.CreateEntry(image.Name).Open();
                    image.Open().CopyTo(entry);
                }
                using (var entry = archive.CreateEntry("prompts.bin").Open())
                {
                    entry.Write(prompts);
                }
            }
            return package.ToArray();
        }
    }
}
