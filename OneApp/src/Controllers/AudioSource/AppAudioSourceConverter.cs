/*
 * Translates an AppAudioSource value into what the UI shows for it: a localized label, an icon,
 * and whether the connection and microphone buttons appear. Label lookup is layered. The OrNull
 * switch gives text only for sources it lists, the plain overload substitutes the no-source text,
 * and the Xbox-aware overload swaps the XboxOneS label while a connection is in progress or has
 * failed. Every member is static and keeps no state.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Xbox;
using OneApp.Strings;

namespace OneApp.Controllers.AudioSource;

public static class AppAudioSourceConverter
{
    /// <summary>
    /// Unlisted sources give null so each caller picks its own fallback; Spotify and Deezer, for
    /// example, have icons below but no label here.
    /// </summary>
    public static string? GetAudioSourceTextOrNull(AppAudioSource audioSource) => audioSource switch
    {
        AppAudioSource.Bluetooth => FeatureResources.GeneralBluetooth,
        AppAudioSource.Linein => FeatureResources.GeneralLineIn,
        AppAudioSource.Optical => FeatureResources.SourcesOptical,
        AppAudioSource.USBC => FeatureResources.GeneralUSBC,
        AppAudioSource.XboxOneS => FeatureResources.GeneralXbox,
        AppAudioSource.BTInCall => FeatureResources.GeneralBluetoothInCall,
        AppAudioSource.BTApt => "Northwind Dongle",
        AppAudioSource.Radio => FeatureResources.GeneralRadio,
        AppAudioSource.GoogleCast => FeatureResources.PageTitleGoogleCast,
        AppAudioSource.AirStream => FeatureResources.FavouriteAirPlay,
        AppAudioSource.USBHiRes => FeatureResources.USBCHiResLabel,
        _ => null
    };
    /// <summary>
    /// Never returns null; for example, Spotify has no label case, so it yields the GeneralNoSource
    /// text.
    /// </summary>
    public static string GetAudioSourceText(AppAudioSource audioSource) => GetAudioSourceTextOrNull(audioSource) ?? FeatureResources.GeneralNoSource;
    public static string GetAudioSourceText(AppAudioSource appAudioSource, XboxStatus xboxStatus)
    {
        var title = GetAudioSourceText(appAudioSource);
        // Only XboxOneS is affected: Connecting gives the ConnectingToXbox text, Failed gives
        // FailedConnectingToXbox, and Connected, Disconnected or any other status keep the plain
        // label.
        if (appAudioSource == AppAudioSource.XboxOneS)
        {
            title = xboxStatus.ConnectStatus switch
            {
                XboxConnectStatus.Connected or XboxConnectStatus.Disconnected => title,
                XboxConnectStatus.Connecting => FeatureResources.ConnectingToXbox,
                XboxConnectStatus.Failed => FeatureResources.FailedConnectingToXbox,
                _ => title
            };
        }

        return title;
    }

    /// <summary>
    /// Any value other than Linein, including unlisted ones, shows the connection buttons.
    /// </summary>
    public static bool ShouldDisplayConnectionButtons(AppAudioSource audioSource) => audioSource != AppAudioSource.Linein;

    /// <summary>
    /// True for exactly three sources: Xbox, BTInCall and BTApt.
    /// </summary>
    public static bool ShouldDisplayMicrophoneButton(AppAudioSource audioSource) => audioSource is AppAudioSource.Xbox or AppAudioSource.BTInCall or AppAudioSource.BTApt;

    /// <summary>
    /// Some sources share an icon: Optical uses the line-in image and USBHiRes the USB-C image;
    /// unlisted sources give null.
    /// </summary>
    public static ImageType? GetAudioSourceImageOrNull(AppAudioSource audioSource) => audioSource switch
    {
        AppAudioSource.Bluetooth => ImageType.Bluetooth,
        AppAudioSource.BTInCall => ImageType.PhoneActive,
        AppAudioSource.BTApt => ImageType.BluetoothCalling,
        AppAudioSource.Linein => ImageType.Linein,
        AppAudioSource.Optical => ImageType.Linein,
        AppAudioSource.USBC => ImageType.USBC,
        AppAudioSource.USBHiRes => ImageType.USBC,
        AppAudioSource.Xbox => ImageType.Xbox,
        AppAudioSource.Deezer => ImageType.Deezer,
        AppAudioSource.Spotify => ImageType.Spotify,
        AppAudioSource.Radio => ImageType.RadioGrey,
        AppAudioSource.MolotiviTV => ImageType.MolotiviTV,
        AppAudioSource.GoogleCast => ImageType.GoogleCast,
        AppAudioSource.AirStream => ImageType.Airplay,
        _ => null,
    };
}
