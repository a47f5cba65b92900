using System.Collections.Generic;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;

namespace OneApp.Sources.Shared.Models
{
    /// <summary>
    /// A mix (a generated list of tracks) of a music service, as the app shows it.
    /// </summary>
    public class AppMix : IContentItem
    {
        public string Id { get; set; }

        public string SourceId => Id;

        public ContentSource ContentSource { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        /// <summary>
        /// The service's kind of mix (e.g. a track mix or an artist mix).
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The number of the mix among the user's mixes, when the service numbers them.
        /// </summary>
        public int? MixNumber { get; set; }

        public List<string> ArtistNames { get; set; } = new();

        public AppMediaImage Image { get; set; } = new AppMediaImage();
    }
}
