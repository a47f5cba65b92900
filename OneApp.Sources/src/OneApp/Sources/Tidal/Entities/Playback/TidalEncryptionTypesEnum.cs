/*
 * Encryption types for Tidal playback: none or CENC.
 */
namespace OneApp.Sources.Tidal.Entities.Playback
{
    public enum TidalEncryptionTypesEnum
    {
        NONE,
        CENC_CENC
    }
}
