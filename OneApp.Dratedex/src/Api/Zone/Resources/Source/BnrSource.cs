/*
 * Describes one source in a zone as the sources endpoint returns it: identity, type, category,
 * usage flags, product, capabilities, terms, sharing and audio settings, and remote lists.
 * Identity and descriptive fields are init-only, while capabilities, terms, sharing, sound
 * settings and remote lists can be reassigned. Two sources are equal when Id and FriendlyName
 * match, whatever their other fields hold.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Core.Models.Playback;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class BnrSource : BnrLinklessObject
{
    [JsonConstructor]
    public BnrSource()
    {
    }

    /// <summary>
    /// Every argument but id is optional, so new BnrSource(id) gives an object with only its id
    /// set, as the sources POST body uses.
    /// </summary>
    public BnrSource(
        string? id,
        string? friendlyName = null,
        SourceTypeInfo? sourceType = null,
        SourceCategory? category = null,
        bool? inUse = null,
        bool? signalSensed = null,
        bool? linkable = null,
        ProductInfo? product = null,
        SourceTerms termsAndConditions = SourceTerms.Unknown,
        bool? shareUsageData = null,
        int? soundMode = null,
        int? soundDelay = null,
        List<RemoteLists>? remoteList = null)
    {
        Id = id;
        FriendlyName = friendlyName;
        SourceType = sourceType;
        Category = category;
        InUse = inUse;
        SignalSensed = signalSensed;
        Linkable = linkable;
        Product = product;
        TermsAndConditions = termsAndConditions;
        ShareUsageData = shareUsageData;
        SoundMode = soundMode;
        SoundDelay = soundDelay;
        RemoteList = remoteList;
    }

    [JsonPropertyName("id")]
    public string? Id { get; init; }

    [JsonPropertyName("friendlyName")]
    public string? FriendlyName { get; init; }

    [JsonPropertyName("sourceType")]
    public SourceTypeInfo? SourceType { get; init; }

    /// <summary>
    /// Read and written as the enum member name rather than its number; termsAndConditions below
    /// does the same.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonPropertyName("category")]
    public SourceCategory? Category { get; init; }

    [JsonPropertyName("inUse")]
    public bool? InUse { get; init; }

    [JsonPropertyName("signalSensed")] 
    public bool? SignalSensed { get; init; }

    [JsonPropertyName("linkable")]
    public bool? Linkable { get; init; }

    [JsonPropertyName("product")]
    public ProductInfo? Product { get; init; }

    /// <summary>
    /// Not nullable, yet it has no initialiser; GetLinkableSourceIds returns an empty list if the
    /// response lacks "_capabilities".
    /// </summary>
    [JsonPropertyName("_capabilities")]
    public BnrCapabilities Capabilities { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonPropertyName("termsAndConditions")]
    public SourceTerms TermsAndConditions { get; set; }

    [JsonPropertyName("shareUsageData")]
    public bool? ShareUsageData { get; set; }

    [JsonPropertyName("soundMode")]
    public int? SoundMode { get; set; }

    /// <summary>
    /// Exposed as SoundDelay but carried in JSON as audioOutputDelay, the same key the delay modify
    /// request writes.
    /// </summary>
    [JsonPropertyName("audioOutputDelay")]
    public int? SoundDelay { get; set; }

    [JsonPropertyName("remoteLists")]
    public List<RemoteLists>? RemoteList { get; set; }

    /// <summary>
    /// Copies every constructor field from the given data under a new id. Capabilities is not a
    /// constructor argument, so the copy leaves it unset.
    /// </summary>
    public static BnrSource From(string id, BnrSource bnrSourceData)
    {
        return new BnrSource(
            id,
            bnrSourceData.FriendlyName,
            bnrSourceData.SourceType,
            bnrSourceData.Category,
            bnrSourceData.InUse,
            bnrSourceData.SignalSensed,
            bnrSourceData.Linkable,
            bnrSourceData.Product,
            bnrSourceData.TermsAndConditions,
            bnrSourceData.ShareUsageData,
            bnrSourceData.SoundMode,
            bnrSourceData.SoundDelay,
            bnrSourceData.RemoteList);
    }

    /// <summary>
    /// Reads the enumerated values of the id capability; a missing capabilities object yields a new
    /// empty list rather than null.
    /// </summary>
    public List<string> GetLinkableSourceIds()
    {
        return Capabilities?.GetAvailableEnumeratedValues("id") ?? new List<string>();
    }

    /// <summary>
    /// Types must match exactly, so a subclass instance never equals a plain BnrSource. After that
    /// only Id and FriendlyName are compared: two sources differing only in InUse or SoundMode are
    /// equal. GetHashCode combines the same two fields, so it agrees with Equals.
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

        var that = o as BnrSource;

        return that != null && 
               Equals(Id, that.Id) &&
               Equals(FriendlyName, that.FriendlyName);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, FriendlyName);
    }

    /// <summary>
    /// SourceType is printed as its Type value, and null optional fields appear as empty text.
    /// </summary>
    public override string ToString()
    {
        return $"Id: {Id}, FriendlyName: {FriendlyName}, SourceType[Category]: {SourceType?.Type}, " +
               $"Category: {Category}, InUse: {InUse}, Linkable: {Linkable}.";
    }
}
