/*
 * Builds Metadata from the playback state and content source; isInitialized is false when omitted.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Core.Interfaces;

public interface IInfoCenterService
{
    Metadata GetMetadata(PlaybackState playbackState, ContentSource contentSource, bool isInitialized = false);
}
