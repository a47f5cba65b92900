using OneApp.Sources.Tidal.Entities;

namespace OneApp.Core.Models.Playback
{
    /// <summary>
    /// The best audio quality a track or album offers, from the quality tags its service sends
    /// (e.g. "LOSSLESS", "HIRES_LOSSLESS", "DOLBY_ATMOS").
    /// </summary>
    public static class TrackQuality
    {
        public static AudioQualitiesEnum GetBestTidalAudioQualityFromMetaData(TidalMediaMetadata? metadata)
            => GetBestAudioQualityFromTags(metadata?.Tags);

        /// <summary>
        /// Hi-res lossless (Max) ranks above Dolby Atmos, which ranks above lossless (High). Tags
        /// are compared without case and underscores; no known tag gives Unknown.
        /// </summary>
        public static AudioQualitiesEnum GetBestAudioQualityFromTags(IEnumerable<string>? tags)
        {
            var best = AudioQualitiesEnum.Unknown;
            foreach (var tag in tags ?? Enumerable.Empty<string>())
            {
                var quality = FromTag(tag);
                if (Rank(quality) > Rank(best))
                {
                    best = quality;
                }
            }

            return best;
        }

        private static AudioQualitiesEnum FromTag(string? tag) => tag?.Replace("_", string.Empty).ToUpperInvariant() switch
        {
            "HIRESLOSSLESS" or "HIRES" or "MQA" or "MAX" => AudioQualitiesEnum.Max,
            "DOLBYATMOS" or "ATMOS" => AudioQualitiesEnum.DolbyAtmos,
            "LOSSLESS" or "HIGH" => AudioQualitiesEnum.High,
            _ => AudioQualitiesEnum.Unknown
        };

        private static int Rank(AudioQualitiesEnum quality) => quality switch
        {
            AudioQualitiesEnum.Max => 3,
            AudioQualitiesEnum.DolbyAtmos => 2,
            AudioQualitiesEnum.High => 1,
            _ => 0
        };
    }
}
