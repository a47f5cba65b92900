/*
 * Converts core content models (tracks, stations, images, container metadata and content
 * providers) into Dratedex API models, choosing the target type from each item's ContentSource.
 * Track and station conversion rely on the private artist, image and ToLong helpers, so artist
 * lists, image sets and numeric source ids are built the same way for every source. A source with
 * no case is logged as a warning and yields null instead of throwing, so callers must handle a
 * null result. The static logger is the only shared state.
 */
namespace OneApp.Dratedex.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using OneApp.Dratedex.Api.Common;
    using OneApp.Dratedex.Api.Content.Models;
    using OneApp.Dratedex.Api.Content.Models.Artists;
    using OneApp.Dratedex.Api.Content.Models.MoodWheel;
    using OneApp.Dratedex.Api.Content.Models.Stations;
    using OneApp.Dratedex.Api.Content.Models.Tracks;
    using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
    using OneApp.Core.Interfaces.Playback;
    using OneApp.Core.Models.Content;
    using OneApp.Core.Models.Product.Playback;
    using OneApp.Logging;
    using ContainerMetadata = OneApp.Dratedex.Api.Zone.Resources.Playqueue.ContainerMetadata;
    using ImageInfo = OneApp.Dratedex.Api.Common.ImageInfo;

    public static class ContentConverter
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(ContentConverter)}");

        /// <summary>
        /// Picks the concrete track type from ContentSource. Deezer and Tidal take a numeric id, so
        /// SourceId goes through ToLong and a non-numeric id becomes 0. DLNA and local music keep
        /// the string id and also pass SourceUrl. The artist list can hold only the main artist,
        /// since an empty collaborator list is passed. It is empty when that artist is null or its
        /// own source has no artist conversion. Net radio tracks get no artist at all, and any
        /// other source logs a warning and returns null.
        /// </summary>
        public static Track ToBnrModel(this ITrack track)
        {
            switch (track.ContentSource)
            {
                case ContentSource.Deezer:
                    return new DeezerTrack(track.Id, track.Title, ToBnrModel(track.MainArtist, []), ToLong(track.SourceId), null, ToBnrModel(track.Image));
                case ContentSource.Tidal:
                    return new TidalTrack(track.Id, track.Title, ToBnrModel(track.MainArtist, []), ToLong(track.SourceId), null, ToBnrModel(track.Image));
                case ContentSource.Dlna:
                    return new DlnaTrack(track.Id, track.Title, ToBnrModel(track.MainArtist, []), track.SourceId, track.SourceUrl, null, ToBnrModel(track.Image));
                case ContentSource.LocalMusic:
                    return new LocalMusicTrack(track.Id, track.Title, ToBnrModel(track.MainArtist, []), track.SourceId, track.SourceUrl, null, ToBnrModel(track.Image));
                case ContentSource.NetRadio:
                    return new NetRadioTrack(track.Id, track.Title, ToBnrModel(track.Image));
                default:
                    _logger.Warn($"Missing Track conversion implementation for content source {track.ContentSource}");
                    return null;
            }
        }

        /// <summary>
        /// Deezer stations take a numeric id through ToLong and keep their StationType. Net radio
        /// splits on IsPreset. A preset becomes a FavoriteList whose Id is the preset id after the
        /// literal prefix "id%3D", with PlayNowOffset taken from the preset number. A non-preset
        /// becomes a TuneInStation with the raw string SourceId. Other sources log a warning and
        /// return null.
        /// </summary>
        public static PlayableContent ToBnrModel(this IStation station)
        {
            switch (station.ContentSource)
            {
                case ContentSource.Deezer:
                    return new DeezerStation(station.Id, station.Name, ToBnrModel(station.Image), ToLong(station.SourceId), station.StationType);
                case ContentSource.NetRadio:
                    return station.IsPreset
                        ? new FavoriteList
                        {
                            Id = "id%3D" + station.PresetId,
                            Name = station.PresetName,
                            PlayNowOffset = station.PresetNumber,
                            NetRadio = new Api.Content.Models.FavoriteLists.NetRadio { Name = station.PresetName }
                        }
                        : new TuneInStation(station.Id, station.Name, ToBnrModel(station.Image), station.SourceId);
                default:
                    _logger.Warn($"Missing Station conversion implementation from content source {station.ContentSource}");
                    return null;
            }
        }

        /// <summary>
        /// TuneIn maps to NetRadio; null or any provider not listed yields ContentSource.None.
        /// </summary>
        public static ContentSource ToBnrModel(ContentProvider? contentProvider)
        {
            return contentProvider switch
            {
                ContentProvider.Deezer => ContentSource.Deezer,
                ContentProvider.TuneIn => ContentSource.NetRadio,
                ContentProvider.Dlna => ContentSource.Dlna,
                _ => ContentSource.None
            };
        }

        /// <summary>
        /// Null input returns null without logging. LocalMusic shares the DLNA container types. A
        /// pair that matches no arm falls to null and is logged. Examples are Deezer with a
        /// container type other than Album, Artist or Playlist, or any net radio container.
        /// </summary>
        public static ContainerMetadata ToBnrModel(this Core.Models.Product.Playback.ContainerMetadata containerMetadata)
        {
            if (containerMetadata is null)
            {
                return null;
            }

            var containerMetadataBnr = (containerMetadata.ContentSource, containerMetadata.ContainerType) switch
            {
                (ContentSource.Deezer, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Album) => new ContainerMetadata(ContainerType.DeezerAlbum, containerMetadata.ContainerSourceId),
                (ContentSource.Deezer, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist) => new ContainerMetadata(ContainerType.DeezerArtist, containerMetadata.ContainerSourceId),
                (ContentSource.Deezer, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Playlist) => new ContainerMetadata(ContainerType.DeezerPlayList, containerMetadata.ContainerSourceId),

                (ContentSource.Tidal, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Album) => new ContainerMetadata(ContainerType.TidalAlbum, containerMetadata.ContainerSourceId),
                (ContentSource.Tidal, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist) => new ContainerMetadata(ContainerType.TidalArtist, containerMetadata.ContainerSourceId),
                (ContentSource.Tidal, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Playlist) => new ContainerMetadata(ContainerType.TidalPlayList, containerMetadata.ContainerSourceId),

                (ContentSource.Dlna or ContentSource.LocalMusic, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Album) => new ContainerMetadata(ContainerType.DlnaAlbum, containerMetadata.ContainerSourceId),
                (ContentSource.Dlna or ContentSource.LocalMusic, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist) => new ContainerMetadata(ContainerType.DlnaArtist, containerMetadata.ContainerSourceId),
                (ContentSource.Dlna or ContentSource.LocalMusic, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Playlist) => new ContainerMetadata(ContainerType.DlnaPlayList, containerMetadata.ContainerSourceId),

                _ => null
            };

            if (containerMetadataBnr is null)
            {
                _logger.Warn(
$"Container Metadata is only supported for DLNA, DEEZER, and TIDAL but {containerMetadata.ContentSource} was provided.");
            }

            return containerMetadataBnr;
        }

        /// <summary>
        /// Always returns a BnrImage, which is empty when image is null or has no URLs. Entries are
        /// added large, then medium, then small, each labelled with that size and the media type
        /// "image/jpg". Null or empty URLs are skipped, so an image with only a small URL yields a
        /// single entry.
        /// </summary>
        public static BnrImage ToBnrModel(IImage image)
        {
            var bnrImage = new BnrImage();
            if (image != null)
            {
                if (!string.IsNullOrEmpty(image.LargeImageUrl))
                {
                    bnrImage.Add(new ImageInfo(image.LargeImageUrl, "large", "image/jpg"));
                }

                if (!string.IsNullOrEmpty(image.MediumImageUrl))
                {
                    bnrImage.Add(new ImageInfo(image.MediumImageUrl, "medium", "image/jpg"));
                }

                if (!string.IsNullOrEmpty(image.SmallImageUrl))
                {
                    bnrImage.Add(new ImageInfo(image.SmallImageUrl, "small", "image/jpg"));
                }
            }

            return bnrImage;
        }

        /// <summary>
        /// Tidal and Deezer artists take a numeric id through ToLong, while DLNA keeps the string
        /// id. The name is passed for both name parameters of each constructor. Local music and
        /// every other source log a warning and return null.
        /// </summary>
        private static Artist ToBnrModel(IArtist artist)
        {
            switch (artist.ContentSource)
            {
                case ContentSource.Tidal:
                    return new TidalArtist(artist.Id, artist.Name, artist.Name, ToBnrModel(artist.Image), ToLong(artist.SourceId));
                case ContentSource.Deezer:
                    return new DeezerArtist(artist.Id, artist.Name, artist.Name, ToBnrModel(artist.Image), ToLong(artist.SourceId));
                case ContentSource.Dlna:
                    return new DlnaArtist(artist.Id, artist.Name, artist.Name, ToBnrModel(artist.Image), artist.SourceId);
                default:
                    _logger.Warn($"Missing Artist conversion implementation for contentSource: {artist.ContentSource}");
                    return null;
            }
        }

        /// <summary>
        /// Puts the main artist first, then collaborators in their order. A null main artist or
        /// null collaborator sequence is skipped, as is any artist the single-artist overload
        /// returns null for. The result is never null but may be empty.
        /// </summary>
        private static List<Artist> ToBnrModel(IArtist mainArtist, IEnumerable<IArtist> collaborators)
        {
            var list = new List<Artist>();
            if (mainArtist is not null)
            {
                var convertedMainArtist = ToBnrModel(mainArtist);
                if (convertedMainArtist != null)
                {
                    list.Add(convertedMainArtist);
                }
            }

            if (collaborators != null)
            {
                foreach (var collaborator in collaborators)
                {
                    var convertedCollaborator = ToBnrModel(collaborator);

                    if (convertedCollaborator != null)
                    {
                        list.Add(convertedCollaborator);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Null, empty, non-numeric or out-of-range text returns defaultValue, which is 0 unless
        /// given. So "12345" gives 12345 and "abc" gives 0.
        /// </summary>
        private static long ToLong(string id, long defaultValue = 0)
        {
            return long.TryParse(id, out var val) ? val : defaultValue;
        }
    }
}
