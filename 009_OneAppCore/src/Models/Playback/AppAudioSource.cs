namespace OneApp.Core.Models.Playback
{
    /// <summary>
    /// Unknown is 0, the default; it is separate from NoSource, which states that nothing is
    /// selected.
    /// </summary>
    public enum AppAudioSource
    {
        Unknown,
        Line_In,
        Optical,
        USB,
        Bluetooth,
        Xbox,
        BluetoothHFP,
        NoSource,
        Dongle,
        Deezer,
        Spotify,
        Radio,
        Chromecast,
        Airplay,
        TidalConnect,
        USBHiRes,
        AirPlay = Airplay,
        ChromeCast = Chromecast,
        AnalogIn = Line_In,
        Spdif = Optical,
        Tunein = Radio,
        Tidal = TidalConnect,
        Undefined = Unknown
    }
}
