/*
 * Provides no metadata on Android: GetMetadata ignores all its arguments and returns the default
 * for Metadata, with the null-forgiving operator suppressing nullable warnings.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Platforms.Android.Services.MusicPlayer
{
    class InfoCenterService : IInfoCenterService
    {
        public Metadata GetMetadata(PlaybackState playbackState, ContentSource contentSource, bool isInitialized = false)
        {
            return default!;
        }
    }
}
