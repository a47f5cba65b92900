/*
 * Metadata whose Name holds the track number text, with the BnrImage converted through
 * MetadataConverter and the content provider reported as Unknown.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback
{
    public class LegacyMetadata : Metadata
    {
        public LegacyMetadata(string playQueueItemId, string sourceId, string trackNumber, ContentSource contentSource, BnrImage image)
            : base(playQueueItemId, sourceId, contentSource, Helpers.MetadataConverter.Convert(image))
        {
            Name = trackNumber;
        }

        public virtual ContentProvider ContentProvider => ContentProvider.Unknown;
    }
}
