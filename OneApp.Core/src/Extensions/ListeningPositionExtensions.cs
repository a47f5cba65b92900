/*
 * Sorts, filters and summarises the speaker items of a speaker group. An item counts as external
 * when its Type is non-empty and IsIdForExternalSpeaker accepts its Id. GetExternalSpeakerList
 * turns external items into SpeakerGroupRoleType entries, and FilterExternalSpeakers cuts these to
 * at most one per role, each paired with how many speakers share that role. Product details come
 * from IProductList by serial number, parsed from a "speakerlink_" Id or read from the matching
 * OutputSpeaker. MapWisaSpeakers and RemoveUnusedDisconnectedSpeakers change the passed list or
 * its items in place.
 */
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;

namespace OneApp.Core.Extensions;

public static class ListeningPositionExtensions
{
    public const string SpeakerLinkIdConst = "speakerlink_";

    /// <summary>
    /// Returns a new list ordered by each Id's position in sortIdList, and leaves the caller's list
    /// as it was. Ids missing from the table get index -1 and sort ahead of all known ids, e.g.
    /// [RightFront, X, LeftFront] becomes [X, LeftFront, RightFront].
    /// </summary>
    public static List<SpeakerItem> OrderSpeakers(this List<SpeakerItem> items)
    {
        var sortIdList = new List<string>
        {
            "LeftFront",
            "CentreFront",
            "RightFront",
            "LeftUpFiring",
            "RightUpFiring",
            "LeftSideFiring",
            "RightSideFiring",
            "LeftHeightVirtual",
            "RightHeightVirtual",
            "LeftSurroundVirtual",
            "RightSurroundVirtual"
        };

        var speakersList = items.ToList().OrderBy(x => x.Type).ToList();
        speakersList.Sort((a, b) => sortIdList.IndexOf(a.Id).CompareTo(sortIdList.IndexOf(b.Id)));
        return speakersList;
    }

    public static void MapWisaSpeakers(this List<SpeakerItem> items, List<OutputSpeaker> outputs, IProductList productList)
    {
        // In the SpeakerGroup items we only have the references for the WiSA outputs 
        // their model/type is not set so we need to fill that data from the full speaker item model. 
        // since these can only be checked via speaker output id we need to do this manually
        foreach (var item in items)
        {
            // The "wisa" match is case-sensitive, a null Id is skipped, and items that already
            // have ProductInfo are left alone.
            if (item.Id?.Contains("wisa") is true 
                && item.ProductInfo is null)
            {
                var speakerItem = outputs.FirstOrDefault(x => x.Id == item.Id);
                if (!string.IsNullOrEmpty(speakerItem?.SerialNumber))
                {
                    // If no product matches the serial, ProductInfo stays null and a later call
                    // tries again.
                    item.ProductInfo = productList.ResolveBySerialNumber(speakerItem.SerialNumber)?.ProductInfo;
                }
            }
        }
    }

    public static List<SpeakerItem> RemoveUnusedDisconnectedSpeakers(this List<SpeakerItem> items, List<OutputSpeaker> outputs)
    {
        // Candidates are collected first and removed after the loop, since removing from items
        // during the foreach would throw InvalidOperationException.
        var unUsedSpeakers = new List<SpeakerItem>();
        
        foreach (var speaker in items)
        {
            // All four must hold: no role, not an internal or virtual output per
            // SpeakerGroupIdHelper, and no current output with the same Id.
            if (speaker.Role == SpeakerGroupMemberRole.None
                && !SpeakerGroupIdHelper.IsInternalOutput(speaker.Id)
                && !SpeakerGroupIdHelper.IsVirtualOutput(speaker.Id)
                && outputs.FirstOrDefault(x => x.Id == speaker.Id) is null
                )
            {
                unUsedSpeakers.Add(speaker);
            }
        }
        
        // remove unused disconnected
        unUsedSpeakers.ForEach(item => { items.Remove(item); });

        return items;
    }
    
    /// <summary>
    /// Entries keep the ProductInfo already on each item and do no product lookup, unlike the list
    /// overload; null Items gives an empty list.
    /// </summary>
    public static List<Tuple<SpeakerGroupRoleType, int>> GetExternalSpeakerList(this SpeakerGroup speakerGroup)
    {
        if (speakerGroup.Items != null)
        {
            var speakerList = new List<SpeakerGroupRoleType>();

            speakerGroup.GetAllExternalSpeakers()?.ForEach(x => { speakerList.Add(new SpeakerGroupRoleType(x.Role, x.Type, x.Id) { ProductInfo = x.ProductInfo }); });

            return FilterExternalSpeakers(speakerList);
        }

        return new List<Tuple<SpeakerGroupRoleType, int>>();
    }

    /// <summary>
    /// A null list gives an empty result; each external item goes through CreateItem, which looks
    /// up ProductInfo for "speakerlink_" ids.
    /// </summary>
    public static List<Tuple<SpeakerGroupRoleType, int>> GetExternalSpeakerList(List<SpeakerItem> speakerGroup, IProductList productList)
    {
        if (speakerGroup == null)
        {
            return new List<Tuple<SpeakerGroupRoleType, int>>();
        }
        
        var speakerList = new List<SpeakerGroupRoleType>();

        speakerGroup.GetAllExternalSpeakers()?.ForEach(x => { speakerList.Add(CreateItem(x, productList)); });

        return FilterExternalSpeakers(speakerList);
    }

    /// <summary>
    /// Internal means every item not returned by GetAllExternalSpeakers, so an item with an
    /// external-looking Id but an empty Type also counts. The result is true if any such item has a
    /// role other than None, or if the group or its Items is null.
    /// </summary>
    public static bool HasActiveInternalSpeaker(this SpeakerGroup speakerGroup)
    {
        var externalSpeakers = speakerGroup.GetAllExternalSpeakers();
        return externalSpeakers == null || speakerGroup?.Items?.Except(externalSpeakers)?.ToList()?.Any(x => x.Role != SpeakerGroupMemberRole.None) == true;
    }

    public static bool HasActiveInternalSpeaker(this List<SpeakerItem> speakerGroup)
    {
        var externalSpeakers = speakerGroup.GetAllExternalSpeakers();
        return externalSpeakers == null || speakerGroup.Except(externalSpeakers).ToList().Any(x => x.Role != SpeakerGroupMemberRole.None);
    }

    /// <summary>
    /// Case-sensitive substring test; id must not be null.
    /// </summary>
    public static bool IsWisaSpeaker(this string id)
    {
        return id.Contains("wisa");
    }

    public static bool IsPlSpeaker(this string id)
    {
        return id.Contains("pl");
    }

    /// <summary>
    /// A null list gives null rather than an empty list; an item needs a non-empty Type as well as
    /// an external Id.
    /// </summary>
    public static List<SpeakerItem>? GetAllExternalSpeakers(this List<SpeakerItem> speakerGroup)
    {
        return speakerGroup?.Where(x => string.IsNullOrEmpty(x.Type) == false && IsIdForExternalSpeaker(x.Id)).ToList();
    }

    public static List<SpeakerItem>? GetAllExternalSpeakers(this SpeakerGroup speakerGroup)
    {
        return speakerGroup?.Items?.Where(x => string.IsNullOrEmpty(x.Type) == false && IsIdForExternalSpeaker(x.Id)).ToList();
    }

    /// <summary>
    /// Null or empty ids are never external. The three substrings match case-sensitively and the
    /// "shape" prefix matches in any case, so "Shape1" is external but "WISA1" is not.
    /// </summary>
    public static bool IsIdForExternalSpeaker(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        return id.Contains("wisa") || id.Contains("pl") || id.Contains("speakerlink") || id?.StartsWith("shape", StringComparison.InvariantCultureIgnoreCase) == true;
    }

    /// <summary>
    /// Not the plain opposite of IsIdForExternalSpeaker: null or empty ids, and ids containing
    /// "other" in any case, are neither internal nor external.
    /// </summary>
    public static bool IsIdForInternalSpeaker(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        return
            !id.Contains("wisa") &&  
            !id.Contains("pl") &&
            !id.Contains("speakerlink") &&
            !id.StartsWith("shape", StringComparison.InvariantCultureIgnoreCase)  &&
            !id.Contains("other", StringComparison.InvariantCultureIgnoreCase); // It is an internal speaker if it does not contain "wisa" "pl" "speakerlink" or "other" and does not start with "shape"
    }

    /// <summary>
    /// Only ids containing "speakerlink_" are looked up, using the text after the last underscore,
    /// so "speakerlink_123" resolves serial "123"; other ids return null.
    /// </summary>
    public static IProduct ResolveProductInfoBySpeakerId(string id, IProductList productList)
    {
        if (id.Contains(SpeakerLinkIdConst))
        {
            var serialNumber = id.Split('_').LastOrDefault();
            return productList.ResolveBySerialNumber(serialNumber);
        }

        return null;
    }

    /// <summary>
    /// Unpaired products and the primary of a pair keep FriendlyName; a secondary has the
    /// resource's fixed postfix text cut from its name and gets " - " plus its channel. With
    /// DeviceCloudConfiguration null, a non-null primarySerial takes the secondary branch and the
    /// name ends in " - ".
    /// </summary>
    public static string GetProductName(this ProductInfo productInfo, string primarySerial)
    {
        if (productInfo.IsInPair)
        {
            // For secondary we need to change the name to [channel]
            if (productInfo.DeviceCloudConfiguration?.Primary != primarySerial)
            {
                var secondaryPostFix = string.Format(Strings.FeatureResources.StereoPairSpeakerWithSecondaryPostfix, string.Empty);
                return productInfo.FriendlyName.Replace(secondaryPostFix, string.Empty) + " - " + productInfo.DeviceCloudConfiguration?.Channel;
            }
        }

        return productInfo.FriendlyName;
    }

    public static string GetCenterId()
    {
        return "CentreFront";
    }

    /// <summary>
    /// Builds a fresh list on each call, so callers may change it; the ids equal the first seven
    /// entries of the OrderSpeakers table.
    /// </summary>
    public static List<string> GetInternalIds()
    {
        return new List<string>
        {
            "LeftFront",
            "CentreFront",
            "RightFront",
            "LeftUpFiring",
            "RightUpFiring",
            "LeftSideFiring",
            "RightSideFiring"
        };
    }
    
    /// <summary>
    /// Pairs the first speaker of the role with the count of all speakers holding that role, e.g.
    /// two FrontLeft entries give (first, 2); returns null when none has the role.
    /// </summary>
    private static Tuple<SpeakerGroupRoleType, int> GetFirstSpeakerOfRole(this List<SpeakerGroupRoleType> list, SpeakerGroupMemberRole role)
    {
        var speakers = list.Where(x => x.Role == role);
        var result = speakers.FirstOrDefault();
        if (result != null)
        {
            return new Tuple<SpeakerGroupRoleType, int>(result, speakers.Count());
        }

        return null;
    }

    private static void AddSpeakerToFilteredList(this List<Tuple<SpeakerGroupRoleType, int>> filteredList, Tuple<SpeakerGroupRoleType, int> speakerGroupRoleType)
    {
        if (speakerGroupRoleType?.Item1 is not null)
        {
            filteredList.Add(speakerGroupRoleType);
        }
    }

    /// <summary>
    /// Prefers a speaker of currentRole with the partner's Type, else the first of that role, and
    /// counts every speaker in currentRole: partner Type A with rights [B, A] gives (A, 2), and
    /// rights [B] gives (B, 1).
    /// </summary>
    private static Tuple<SpeakerGroupRoleType, int> GetMatchingSpeaker(this List<SpeakerGroupRoleType> list, SpeakerGroupMemberRole currentRole, SpeakerGroupRoleType matchingRole)
    {
        var speakerList = list.Find(x => x.Role == currentRole && x.Type == matchingRole.Type) ?? list.FirstOrDefault(x => x.Role == currentRole);
        if (speakerList is not null)
        {
            return new Tuple<SpeakerGroupRoleType, int>(speakerList, list.Where(x => x.Role == currentRole).Count());
        }

        return null;
    }

    /// <summary>
    /// Yields at most eleven entries in a fixed order: the front, surround and back pairs (left
    /// then right), the sub, then four height roles. A right speaker is matched by Type to the
    /// chosen left one when a left exists. The sub and heights take the first of their role, and
    /// speakers with any other role are dropped.
    /// </summary>
    private static List<Tuple<SpeakerGroupRoleType, int>> FilterExternalSpeakers(List<SpeakerGroupRoleType> speakerList)
    {
        var filteredList = new List<Tuple<SpeakerGroupRoleType, int>>();

        // We need to handle each pair of front/surround/rear speakers as a pair
        var speakerLeft = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.FrontLeft);
        var speakerRight = speakerLeft == null ? speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.FrontRight) : speakerList.GetMatchingSpeaker(SpeakerGroupMemberRole.FrontRight, speakerLeft.Item1);

        filteredList.AddSpeakerToFilteredList(speakerLeft);
        filteredList.AddSpeakerToFilteredList(speakerRight);

        var speakerSurroundLeft = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.SurroundLeft);
        var speakerSurroundRight = speakerSurroundLeft == null ? speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.SurroundRight) : speakerList.GetMatchingSpeaker(SpeakerGroupMemberRole.SurroundRight, speakerSurroundLeft.Item1);

        filteredList.AddSpeakerToFilteredList(speakerSurroundLeft);
        filteredList.AddSpeakerToFilteredList(speakerSurroundRight);

        var speakerRearLeft = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.BackLeft);
        var speakerRearRight = speakerRearLeft == null ? speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.BackRight) : speakerList.GetMatchingSpeaker(SpeakerGroupMemberRole.BackRight, speakerRearLeft.Item1);

        filteredList.AddSpeakerToFilteredList(speakerRearLeft);
        filteredList.AddSpeakerToFilteredList(speakerRearRight);

        var speakerSubWoofer = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.SubCenter);
        var speakerHeightFrontLeft = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.FrontLeftHeight);
        var speakerHeightFrontRight = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.FrontRightHeight);
        var speakerHeightSurroundLeft = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.SurroundLeftHeight);
        var speakerHeightSurroundRight = speakerList.GetFirstSpeakerOfRole(SpeakerGroupMemberRole.SurroundRightHeight);

        filteredList.AddSpeakerToFilteredList(speakerSubWoofer);
        filteredList.AddSpeakerToFilteredList(speakerHeightFrontLeft);
        filteredList.AddSpeakerToFilteredList(speakerHeightFrontRight);
        filteredList.AddSpeakerToFilteredList(speakerHeightSurroundLeft);
        filteredList.AddSpeakerToFilteredList(speakerHeightSurroundRight);

        return filteredList;
    }

    /// <summary>
    /// Id is non-empty here because only ids accepted by IsIdForExternalSpeaker reach this method;
    /// when no product matches the serial, ProductInfo is left unset.
    /// </summary>
    private static SpeakerGroupRoleType CreateItem(SpeakerItem speakerGroupModel, IProductList productList)
    {
        // Add productInfo how connected over wireless
        var speakerItem = new SpeakerGroupRoleType(speakerGroupModel.Role, speakerGroupModel.Type, speakerGroupModel.Id);
        if (speakerGroupModel.Id.Contains(SpeakerLinkIdConst))
        {
            var serialNumber = speakerGroupModel.Id.Split('_').LastOrDefault();
            var product = productList.ResolveBySerialNumber(serialNumber);
            if (product is not null)
            {
                speakerItem.ProductInfo = product.ProductInfo;
            }
        }

        return speakerItem;
    }
}
