/*
 * Immutable description of a source in the older sources listing, built only through its
 * constructor, which the serializer also calls. Identity is Id plus FriendlyName, matching how
 * BnrSource defines equality.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class LegacySource : BnrLinklessObject
{
    /// <summary>
    /// As the JSON constructor, its parameters are matched to the property names. Because the
    /// properties have no setters, a JSON field is only kept if it reaches the constructor this
    /// way.
    /// </summary>
    [JsonConstructor]
    public LegacySource(string id, string friendlyName, SourceCategory? category, bool? borrowed, string? jid,
        string? profile)
    {
        Id = id;
        FriendlyName = friendlyName;
        Category = category;
        Borrowed = borrowed;
        Jid = jid;
        Profile = profile;
    }

    public string Id { get; }
    public string FriendlyName { get; }
    public bool? Borrowed { get; }
    public SourceCategory? Category { get; }
    public string? Jid { get; }
    public string? Profile { get; }

    /// <summary>
    /// Uses the given Id but everything else comes from the given source data
    /// </summary>
    public static LegacySource From(string id, LegacySource sourceData)
    {
        return new LegacySource(id, sourceData.FriendlyName, sourceData.Category, sourceData.Borrowed, sourceData.Jid,
            sourceData.Profile);
    }

    /// <summary>
    /// Requires an exact type match, then compares only Id and FriendlyName; Borrowed, Category,
    /// Jid and Profile are ignored.
    /// </summary>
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

        var that = o as LegacySource;

        return that != null && 
               Equals(Id, that.Id) &&
               Equals(FriendlyName, that.FriendlyName);
    }

    public override int GetHashCode() => HashCode.Combine(Id, FriendlyName);
    
    public override string ToString()
    {
        return $"Id: {Id}, FriendlyName: {FriendlyName}, Category: {Category}, Borrowed: {Borrowed},"+
               $" Profile: {Profile}, Jid: {Jid}.";
    }
}
