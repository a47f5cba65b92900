using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// Where a set of tracks put on the play queue comes from: its content source, the kind of
/// container (album, artist, playlist...) and the container's id at that source.
/// </summary>
public class ContainerMetadata
{
    public enum ContainerTypeEnum
    {
        Other,
        Album,
        Artist,
        ArtistRadio,
        ArtistTopTracks,
        Collection,
        DlnaTrack,
        Editorial,
        Mix,
        Mixes,
        MyPlaylists,
        Overview,
        Playlist,
        Recommendation,
        TidalArtistRadio,
        TidalMyCollectionTracks,
        Track,
        TrackMix,
        TrackRadio
    }

    public ContainerMetadata(ContentSource contentSource, ContainerTypeEnum? containerType, string? containerSourceId)
    {
        ContentSource = contentSource;
        ContainerType = containerType;
        ContainerSourceId = containerSourceId;
    }

    public ContentSource ContentSource { get; }

    public ContainerTypeEnum? ContainerType { get; }

    public string? ContainerSourceId { get; }

    /// <summary>
    /// The container of a track: its album or its main artist where the container is one of
    /// those, else no container id.
    /// </summary>
    public static ContainerMetadata From(ITrack? track, ContainerTypeEnum? containerType)
    {
        var containerSourceId = containerType switch
        {
            ContainerTypeEnum.Album => track?.Album?.SourceId,
            ContainerTypeEnum.Artist or ContainerTypeEnum.ArtistRadio or ContainerTypeEnum.ArtistTopTracks => track?.MainArtist?.SourceId,
            _ => null
        };

        return new ContainerMetadata(track?.ContentSource ?? default, containerType, containerSourceId);
    }
}
