using Android.Media;
using OneApp.Core.Extensions;
using OneApp.Logging;

namespace OneApp.Platforms.Android.Extensions;

public static class DeviceCapabilities
{
    private const string AC4Codec = "ac4";
    private const string EAC3Codec = "eac3";
    private const string EAC3JOCCodec = "eac3-joc";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DeviceCapabilities");
    
    /// <summary>
    /// Returns true only when a decoder lists an AC-4 or E-AC-3 family MIME type and a Dolby audio
    /// effect is present.
    /// </summary>
    public static bool IsThisAdaxEnabledPhone()
    {
        bool hasAC4 = false;
        bool hasEAC3 = false;
        bool hasEAC3JOC = false;

        // Only regular codecs are listed, and encoders are skipped below because only decoding
        // matters.
        var codecs = new MediaCodecList(MediaCodecListKind.RegularCodecs)?.GetCodecInfos();
        if (codecs == null) return false;

        foreach (var codec in codecs)
        {
            if (codec is { IsEncoder: false })
            {
                var supportedMimeTypes = codec.GetSupportedTypes();
                // A decoder reporting no types makes the whole check false, even if other decoders
                // were already found.
                if (supportedMimeTypes == null) return false;

                foreach (var mimeType in supportedMimeTypes)
                {
                    hasAC4 |= mimeType.Contains(AC4Codec);
                    // This is a substring test, so "eac3-joc" also sets hasEAC3.
                    hasEAC3 |= mimeType.Contains(EAC3Codec);
                    hasEAC3JOC |= mimeType.Contains(EAC3JOCCodec);
                }
            }
        }

        var doesSupportDolbyAudioProcessing = HasDolbyAudioProcessing();
        // Used only for logging; the result does not depend on it.
        var isGooglePhone = IsGooglePhone(hasAC4, hasEAC3, hasEAC3JOC, doesSupportDolbyAudioProcessing);

        _logger.Info($"AC4: {hasAC4}");
        _logger.Info($"EAC3: {hasEAC3}");
        _logger.Info($"EAC3JOC: {hasEAC3JOC}");
        _logger.Info($"DAP: {doesSupportDolbyAudioProcessing}");
        _logger.Info($"IsPixel: {isGooglePhone}");
        
        // Adax decoding is only enabled on devices with codecs and Dolby Audio Processing
        if ((hasAC4 || hasEAC3 || hasEAC3JOC) && doesSupportDolbyAudioProcessing)
        {
            return true;
        }
        
        if (!hasAC4 && !hasEAC3 && !hasEAC3JOC && !doesSupportDolbyAudioProcessing)
        {
            return false;
        }
        
        return false;
    }

    /// <summary>
    /// Indicates if the device supports Dolby Audio Processing. This is a property of each device and not Android OS,
    /// since a device with Doby Audio Processing can be updated to a newer Android version and maintain DAP.
    /// </summary>
    /// <returns>True = DAP supported, False = DAP no supported</returns>
    private static bool HasDolbyAudioProcessing()
    {
        var audioEffects = global::Android.Media.Audiofx.AudioEffect.QueryEffects();

        if (audioEffects == null) return false;

        // Effects are matched by implementor name, ignoring case, rather than by effect type.
        return audioEffects
            .Where(effect => effect?.Implementor != null)
            .Any(effect => effect.Implementor.ContainsIgnoreCase("Dolby Laboratories"));
    }

    /// <summary>
    /// Dolby Audio Processing is disabled on Google Pixel devices, since they have their own type of audio processing.
    /// </summary>
    private static bool IsGooglePhone(bool hasAC4, bool hasEAC3, bool hasEAC3JOC, bool hasDAP)
    {
        // Treats a phone as Google when it has the codecs but no Dolby processing.
        return (hasAC4 || hasEAC3 || hasEAC3JOC) && !hasDAP;
    }
}
