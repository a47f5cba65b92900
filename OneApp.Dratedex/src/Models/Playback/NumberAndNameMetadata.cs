/*
 * Metadata for a numbered track that also exposes its number through INumerableTrackMetadata; the
 * image is converted through MetadataConverter and the provider is Unknown.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback
{
    public class NumberAndNameMetadata : Metadata, INumerableTrackMetadata
    {
        public NumberAndNameMetadata(
            string playQueueItemId,
            string sourceId,
            int number,
            string name,
            ContentSource contentSource,
            BnrImage image) : base(playQueueItemId, sourceId, contentSource, Helpers.MetadataConverter.Convert(image))
        {
            // The number is kept as an int, unlike LegacyMetadata, which puts its track number
            // text into Name.
            TrackNumber = number;
            Name = name;
        }

        public int TrackNumber { get; }

        public virtual ContentProvider ContentProvider => ContentProvider.Unknown;
    }
}
