/*
 * Track model that System.Text.Json builds through its empty constructor. It implements ITrack and
 * exposes album, image and main artist explicitly. SourceId mirrors Id.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Playback.TrackInfo;

public class AppTrack : ITrack
{
    [JsonConstructor]
    public AppTrack()
    {
    }

    public string Id { get; set; }

    public string SourceId => Id;

    public string Title { get; set; }

    public int Duration { get; set; }

    public bool IsExplicit { get; set; }

    public int? VolumeNumber { get; set; }

    public DateTime TimeCreated { get; set; }

    public AppAlbum Album { get; set; }

    public AppArtist Artist { get; set; }

    public List<AppArtist> Artists { get; set; } = new List<AppArtist>();

    public bool Readable { get; set; }

    public string SourceUrl { get; set; }

    public ContentSource ContentSource { get; set; }

    public AudioQualitiesEnum BestAudioQuality { get; set; }

    /// <summary>
    /// Get-only and virtual with a default of true; a subclass can override it to mark a track
    /// unavailable.
    /// </summary>
    public virtual bool IsAvailable { get; } = true;

    IAlbum ITrack.Album => Album;

    /// <summary>
    /// A track has no image of its own: it uses its album's image, or null when Album is null.
    /// </summary>
    IImage ITrack.Image => Album?.Image;

    /// <summary>
    /// Maps to the single Artist property, not to the Artists list.
    /// </summary>
    IArtist ITrack.MainArtist => Artist;
}
