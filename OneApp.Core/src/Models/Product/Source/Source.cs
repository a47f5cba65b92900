/*
 * Describes one playable input of a product: its identity, owning product, type and optional
 * capability flags. Most flags are nullable, so a value that was never reported stays distinct
 * from false. Identity rests on Id alone, which drives equality, hashing and the None check. The
 * source type can still change after construction through SetTVSource and
 * ModifySourceTypeBasedOnProduct.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Source;

public class Source : IEquatable<Source>
{
    /// <summary>
    /// Builds an empty placeholder source whose Id is empty, so IsNone is true.
    /// </summary>
    public Source(ProductInfo productInfo)
        : this(productInfo, string.Empty, string.Empty, string.Empty, string.Empty, SourceType.None, null)
    {
    }

    public bool SupportsMultiroom { get; protected set; } = true;

    public Source(
        ProductInfo product,
        string id,
        string sourceName,
        string sourceProductName,
        string sourceProductJid,
        SourceType sourceType,
        bool? isEnabled = null,
        string category = null,
        bool? isActive = null,
        int? soundMode = null,
        int? soundDelay = null,
        List<RemoteLists> remoteList = null,
        List<string> listeners = null,
        bool? supportsSoundDelayChange = null,
        int originalIndex = 0,
        bool? signalsensed = null,
        bool? playsLocally = null)
    {
        Product = product;
        Id = id;
        Listeners = listeners;
        SourceName = sourceName;
        // A null product name or Jid is stored as empty, so these properties are never null.
        SourceProductName = sourceProductName ?? string.Empty;
        SourceProductJid = sourceProductJid ?? string.Empty;
        SourceType = sourceType;
        IsEnabled = isEnabled;
        Category = category;
        IsActive = isActive;
        SupportsMultiroom = true;
        SoundMode = soundMode;
        SoundDelay = soundDelay;
        RemoteList = remoteList;
        SupportsSoundDelayChange = supportsSoundDelayChange;
        OriginalIndex = originalIndex;
        SignalSensed = signalsensed;
        PlaysLocally = playsLocally;
    }

    public ProductInfo Product { get; }
    public string Id { get; }
    public string SourceName { get; set; }
    public string SourceProductName { get; }
    public string SourceProductJid { get; }
    public List<string> Listeners { get; }
    public SourceType SourceType { get; private set; }
    /// <summary>
    /// Null when no Jid is known; otherwise true only if the owning product's JabberId matches, so
    /// a null Product gives false.
    /// </summary>
    public bool? IsLocal => !string.IsNullOrEmpty(SourceProductJid) ? Product?.JabberId == SourceProductJid : null;
    public bool IsNone => string.IsNullOrEmpty(Id);
    public bool IsStoreDemo => SourceType == SourceType.Music && (Id?.StartsWith("storedemo") ?? false);
    public bool? IsEnabled { get; }
    public bool? IsActive { get; }
    public int? SoundMode { get; }
    public int? SoundDelay { get; }
    public List<RemoteLists> RemoteList { get; }
    public bool? SupportsSoundDelayChange { get; }
    public string Category { get; }
    public int OriginalIndex { get; }
    public bool? SignalSensed { get; }
    public bool? PlaysLocally { get; }

    /// <summary>
    /// Sources are equal when their Ids match, whatever their names or types; GetHashCode uses the
    /// same Id, keeping sets and dictionaries consistent.
    /// </summary>
    public bool Equals(Source other) => other?.Id == Id;
    public override bool Equals(object obj) => Equals(obj as Source);

    public override int GetHashCode() => Id?.GetHashCode() ?? 0;

    public override string ToString() => $"Id = {Id}, SourceName = {SourceName}, ProductName = {SourceProductName} ProductJid = {SourceProductJid} IsLocal = {IsLocal} SourceType = {SourceType}";

    /// <summary>
    /// An unknown locality (IsLocal null) is logged as local, leaving out the product name.
    /// </summary>
    public string ToLogString() => IsNone ? "(None)" : IsLocal ?? true ? $"{Id}: {SourceName} - {SourceType}" : $"{Id}: {SourceName}, nonLocal:({SourceProductName}) - {SourceType}";

    public void SetTVSource() => SourceType = SourceType.Tv;

    /// <summary>
    /// Changes this instance in place and returns it. Only Music becomes DeezerDlna, and a null
    /// productType leaves it unchanged. After the change IsStoreDemo turns false, since it requires
    /// Music.
    /// </summary>
    public Source ModifySourceTypeBasedOnProduct(ProductType productType)
    {
        if (SourceType == SourceType.Music && (productType?.Capabilities.DranoLorCapabilities.ChangeSourceFromMusicToDeezerDlna ?? false))
        {
            SourceType = SourceType.DeezerDlna;
        }

        return this;
    }
}
