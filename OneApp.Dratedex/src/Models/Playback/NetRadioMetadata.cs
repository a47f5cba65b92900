/*
 * Net radio metadata built from an id, name and optional description, with the BnrImage converted
 * through MetadataConverter; the provider is always TuneIn.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback
{
    public class NetRadioMetadata : Metadata
    {
        public NetRadioMetadata(
            string playQueueItemId,
            string id,
            string name,
            ContentSource contentSource,
            BnrImage image) : base(playQueueItemId, id, contentSource, Helpers.MetadataConverter.Convert(image))
        {
            Id = id;
            Name = name;
            // This overload has no description, so it is cleared explicitly rather than left to
            // the other constructor's value.
            Description = null;
        }

        public NetRadioMetadata(
            string playQueueItemId,
            string id,
            string name,
            string description,
            ContentSource contentSource,
            BnrImage image) : base(playQueueItemId, id, contentSource, Helpers.MetadataConverter.Convert(image))
        {
            Id = id;
            Name = name;
            Description = description;
        }

        public string Id { get; private set; }

        public string? Description { get; private set; }

        public virtual ContentProvider ContentProvider => ContentProvider.TuneIn;

        /// <summary>
        /// Favoriting depends only on the id prefix: "s12" or "S12" give true, "p12" gives false,
        /// and a null Id gives false.
        /// </summary>
        public bool CanBeFavorite => Id?.StartsWith("s", StringComparison.OrdinalIgnoreCase) ?? false;
    }
}
