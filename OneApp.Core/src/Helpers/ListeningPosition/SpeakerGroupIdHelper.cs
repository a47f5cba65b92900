using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;

namespace OneApp.Core.Helpers.ListeningPosition;

/// <summary>
/// Reads what a speaker output id says: the product's own drivers are the ids of
/// ListeningPositionExtensions.GetInternalIds, its virtual speakers the ids ending in "Virtual".
/// </summary>
public static class SpeakerGroupIdHelper
{
    private static readonly Dictionary<string, (SpeakerGroupMemberRole Role, ProductImageType Image)> _knownIds = new()
    {
        { "LeftFront", (SpeakerGroupMemberRole.FrontLeft, ProductImageType.InternalLeft) },
        { "CentreFront", (SpeakerGroupMemberRole.FrontCenter, ProductImageType.InternalCenter) },
        { "RightFront", (SpeakerGroupMemberRole.FrontRight, ProductImageType.InternalRight) },
        { "LeftUpFiring", (SpeakerGroupMemberRole.LeftUpFiring, ProductImageType.InternalUpfiringLeft) },
        { "RightUpFiring", (SpeakerGroupMemberRole.RightUpFiring, ProductImageType.InternalUpfiringRight) },
        { "LeftSideFiring", (SpeakerGroupMemberRole.LeftSideFiring, ProductImageType.InternalSidefiringLeft) },
        { "RightSideFiring", (SpeakerGroupMemberRole.RightSideFiring, ProductImageType.InternalSidefiringRight) },
        { "LeftHeightVirtual", (SpeakerGroupMemberRole.FrontLeftHeight, ProductImageType.IconVirtualElevatedLeft) },
        { "RightHeightVirtual", (SpeakerGroupMemberRole.FrontRightHeight, ProductImageType.IconVirtualElevatedRight) },
        { "LeftSurroundVirtual", (SpeakerGroupMemberRole.SurroundLeft, ProductImageType.IconVirtualWideLeft) },
        { "RightSurroundVirtual", (SpeakerGroupMemberRole.SurroundRight, ProductImageType.IconVirtualWideRight) },
    };

    public static bool IsInternalOutput(string id) =>
        id != null && ListeningPositionExtensions.GetInternalIds().Contains(id);

    public static bool IsVirtualOutput(string id) =>
        id?.EndsWith("Virtual", StringComparison.Ordinal) == true;

    /// <summary>
    /// Only the three front drivers carry a redirection level.
    /// </summary>
    public static bool InternalRedirectionLevelSupport(string id) =>
        id is "LeftFront" or "CentreFront" or "RightFront";

    /// <summary>
    /// None for an id that is not one of the product's own outputs.
    /// </summary>
    public static SpeakerGroupMemberRole GetDefaultRoleForInternalId(string id) =>
        id != null && _knownIds.TryGetValue(id, out var known) ? known.Role : SpeakerGroupMemberRole.None;

    public static ProductImageType GetImageFromId(string id)
    {
        if (id != null && _knownIds.TryGetValue(id, out var known))
        {
            return known.Image;
        }

        return IsVirtualOutput(id) ? ProductImageType.InternalVirtualSpeaker : ProductImageType.Front;
    }

    /// <summary>
    /// The words of an "other" output's id, e.g. "other_usb_1" gives "Usb 1"; null for no id.
    /// </summary>
    public static string? GetFriendlyOtherName(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        var words = id.Split(new[] { '_', '-', ' ' }, StringSplitOptions.RemoveEmptyEntries)
            .Where(w => !w.Equals("other", StringComparison.OrdinalIgnoreCase))
            .Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1))
            .ToList();

        return words.Count == 0 ? null : string.Join(" ", words);
    }
}
