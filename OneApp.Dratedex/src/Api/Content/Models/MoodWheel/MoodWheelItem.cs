/*
 * Mood-wheel entry, made of a ring and a mood, served as playable SoundHeart content along with
 * its links. BindBnrContext hands the protocol API and path to the links.
 * BuildGetMoodWheelItemTracksRequest then builds a track-list request from the track relation, or
 * returns null when the links or that relation are missing. Items compare by ring, mood and links,
 * and MoodWheelItemLinks in turn compares its two links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.MoodWheel;

public class MoodWheelItem : PlayableContent
{
    public MoodWheelItem(string? id, string? ring, Mood mood) : base(id)
    {
        Ring = ring;
        Mood = mood;
    }
    public MoodWheelItem() { }

    [JsonPropertyName("ring")]
    public string? Ring { get; set; }

    [JsonPropertyName("mood")]
    public Mood? Mood { get; set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private MoodWheelItemLinks? _links;

    public override ContentProvider? GetContentProvider() => ContentProvider.SoundHeart;

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _links?.BindBnrContext(protocolApi, path);
    }

    /// <summary>
    /// Builds the same request as the overload below, with the count left null.
    /// </summary>
    public BnrRequest<ContentMoodWheelTrackList>? BuildGetMoodWheelItemTracksRequest() => BuildGetMoodWheelItemTracksRequest(null);

    /// <summary>
    /// The builder comes from the track relation link through MoodWheelItemLinks, and the count is
    /// added as a query parameter.
    /// </summary>
    public BnrRequest<ContentMoodWheelTrackList>? BuildGetMoodWheelItemTracksRequest(int? count)
        => _links?.GetModifyRequestBuilder()?
                 .AddQueryParameter("count", count)?
                 .UnwrapResponse(true, 1)?
                 .Build();

    public override bool Equals(object? o)
    {
        if (this == o)
        {
            return true;
        }

        if (o == null || GetType() != o.GetType())
        {
            return false;
        }

        var that = (MoodWheelItem) o;
        // Links count toward equality and hashing, so two items with the same ring and mood but
        // different links are not equal.
        return Equals(Ring, that.Ring) && Equals(Mood, that.Mood) && Equals(_links, that._links);
    }

    public override int GetHashCode() => HashCode.Combine(Ring, Mood, _links);
}

/// <summary>
/// Links of a mood-wheel item: the track relation and the self link. They are bound together and
/// compared by value.
/// </summary>
public class MoodWheelItemLinks : IBnrObject
{
    [JsonInclude]
    [JsonPropertyName("/relation/track")]
    private BnrLink<ContentMoodWheelTrackList>? _moodWheelTrackListLink;

    [JsonInclude]
    [JsonPropertyName("self")]
    private BnrLink<MoodWheelItem>? _selfLink;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _moodWheelTrackListLink?.BindParentContext(protocolApi, path);
        _selfLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns the track relation's builder, or null when that link was absent from the JSON.
    /// </summary>
    public Builder<ContentMoodWheelTrackList>? GetModifyRequestBuilder() => _moodWheelTrackListLink?.GetRequestBuilder();

    public override bool Equals(object? o)
    {
        if (this == o)
        {
            return true;
        }

        if (o == null || GetType() != o.GetType())
        {
            return false;
        }

        var that = (MoodWheelItemLinks) o;
        return Equals(_selfLink, that._selfLink) && Equals(_moodWheelTrackListLink, that._moodWheelTrackListLink);
    }

    public override int GetHashCode() => HashCode.Combine(_selfLink, _moodWheelTrackListLink);
}
