/*
 * Picks one language's firmware out of a downloaded language pack. Both extraction methods act
 * only when the update URL ends in ".langpack"; otherwise they return Failed.
 * GetLanguagePackForPlayProducts treats the pack as a zip of per-language zips and returns the
 * first ".dfu" file of the matching inner zip, turning any error into a logged Failed result.
 * GetLanguagePackIfAny first resolves the requested code against the update's supported languages,
 * then hands extraction to SyrotecFirmwareMetadata and throws if that language is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using OneApp.Syrotec.DFU;
using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Software;

namespace OneApp.Syrotec.Managers.DFU;

public class LanguagePackExtractor
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(LanguagePackExtractor));

    public bool IsUpdateUrlLanguagePack(IPortableProductFirmwareUpdateInformation update)
    {
        // The suffix test is case-sensitive, and a null update or null URL gives false.
        return update != null && update.Url?.EndsWith(".langpack") == true;
    }

    public ResultBlock<byte[]> GetLanguagePackForPlayProducts(IPortableProductFirmwareUpdateInformation updateInfo, byte[] languagePackBytes, string languageCode)
    {
        try
        {
            if (IsUpdateUrlLanguagePack(updateInfo))
            {
                using (var ms = new MemoryStream(languagePackBytes))
                {
                    // Read inner 'fw update' zip file
                    using (var archive = new ZipArchive(ms, ZipArchiveMode.Read))
                    {
                        // Matching ignores case: code "de-DE" matches an entry named
                        // "fw_de-de.zip". A null code makes the suffix just ".zip", so the first
                        // zip entry matches.
                        var entry = archive.Entries.FirstOrDefault(x => x.Name?.ToLower().EndsWith(languageCode?.ToLower() + ".zip") == true);
                        if (entry != null)
                        {
                            using (var fwStream = new MemoryStream())
                            {
                                // The inner zip is read from this in-memory copy of the entry.
                                entry.Open().CopyTo(fwStream);

                                // read inner 'package' zip file
                                var fwArchive = new ZipArchive(fwStream, ZipArchiveMode.Read);
                                var innerEntry = fwArchive?.Entries.FirstOrDefault(x => x.Name?.ToLower().EndsWith(".dfu") == true);
                                using (var innerStream = innerEntry?.Open())
                                {
                                    // A missing ".dfu" entry throws here; the catch below logs it
                                    // and returns Failed.
                                    if (innerStream == null)
                                    {
                                        throw new FileNotFoundException("Unable to find DFU file for language " + languageCode);
                                    }

                                    using (var dfuMemoryStream = new MemoryStream())
                                    {
                                        innerStream.CopyTo(dfuMemoryStream);

                                        return ResultBlock<byte[]>.Success(dfuMemoryStream.ToArray());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while unpacking the language pack for play products.");

            return ResultBlock<byte[]>.Failed();
        }

        // Reached when the URL is not a language pack or no entry matches the language.
        return ResultBlock<byte[]>.Failed();
    }

    /// <summary>
    /// Unlike the method above, nothing here catches exceptions, so a missing language reaches the
    /// caller as an exception.
    /// </summary>
    public ResultBlock<byte[]> GetLanguagePackIfAny(IPortableProductFirmwareUpdateInformation update, byte[] languagePackBytes, string languageCode)
    {
        if (IsUpdateUrlLanguagePack(update))
        {
            // The requested code is replaced by the resolved one before extraction.
            languageCode = GetLanguageCodeOrDefault(update, languageCode);

            var bytesForLanguage = SyrotecFirmwareMetadata.GetLanguageZipFileBytesOrDefault(languagePackBytes, languageCode);
            if (bytesForLanguage == null)
            {
                throw new Exception("Language does not exist in zip, language=" + languageCode);
            }

            return ResultBlock<byte[]>.Success(bytesForLanguage);
        }

        return ResultBlock<byte[]>.Failed();
    }

    /// <summary>
    /// Fallback order: case-insensitive exact match, then the first entry containing "en-us" in any
    /// case, then the first starting with "en", then the first entry, or null for an empty list.
    /// Example: supported ["fr-FR", "en-GB"] with request "es-ES" returns "en-GB".
    /// </summary>
    private string GetLanguageCodeOrDefault(IPortableProductFirmwareUpdateInformation update, string languageCode)
    {
        var supportedLanguages = update?.CustomParameters?.ListOfSupportedLanguages ?? new List<string>();
        // A null requested code never matches a supported entry, so it falls through to the
        // defaults.
        if (supportedLanguages.Any(x => x.ToLower() == languageCode?.ToLower()))
        {
            _logger.Info("Will try to update to update with language code " + languageCode);

            return languageCode;
        }

        var firstDefaultLanguage = supportedLanguages.FirstOrDefault(x => x.ToLower().Contains("en-us"));
        if (!string.IsNullOrWhiteSpace(firstDefaultLanguage))
        {
            _logger.Info("No given language code, we will default to first default language: " + firstDefaultLanguage);

            return firstDefaultLanguage;
        }

        // This prefix test is case-sensitive, unlike the "en-us" test above.
        var firstEnglishLanguage = supportedLanguages.FirstOrDefault(x => x.StartsWith("en"));
        if (!string.IsNullOrWhiteSpace(firstEnglishLanguage))
        {
            _logger.Info("No given language code, we will default to first english language: " + firstEnglishLanguage);

            return firstEnglishLanguage;
        }

        var firstAvailableLanguage = supportedLanguages.FirstOrDefault();
        _logger.Info("No language code, and no english language update, therefore we take the first supported update: " + firstAvailableLanguage);

        return firstAvailableLanguage;
    }
}
