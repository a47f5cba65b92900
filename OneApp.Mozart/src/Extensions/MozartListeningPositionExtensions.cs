/*
 * Converts listening-position data between the Mozart types and the core product models, in both
 * directions: speaker locations, speaker group members, whole speaker groups and group overviews.
 * A group conversion maps each of its members with the member converters below. Mozart-to-core
 * member mapping can optionally take a product list, which is used to attach product info to
 * members whose id carries the speaker-link prefix. Latency profiles and group ids are not mapped
 * by value: they go through enum-name and Guid parsing, and anything that fails to parse falls
 * back to a default.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.ListeningPosition;
using System.Data;

namespace OneApp.Mozart.Extensions;
internal static class MozartListeningPositionExtensions
{
	public const string SpeakerLinkIdConst = "speakerlink_";
	public static SpeakerLocation Convert(this MozartLocation mozartLocation)
	{
		return new SpeakerLocation
		{
			X = mozartLocation.X,
			Y = mozartLocation.Y,
			Z = mozartLocation.Z,
		};
	}
	public static MozartLocation Convert(this SpeakerLocation mozartLocation)
	{
		return new MozartLocation
		{
			X = mozartLocation.X,
			Y = mozartLocation.Y,
			Z = mozartLocation.Z,
		};
	}
	public static SpeakerItem MapToSpeakerGroupMemberItem(this MozartSpeakerGroupMember mozartSpeakerGroupMember, IProductList? productList = null)
	{
		var item = new SpeakerItem
		{
			Id = mozartSpeakerGroupMember.Id,
			Distance = mozartSpeakerGroupMember.Distance ?? default,
			Gain = mozartSpeakerGroupMember.Gain,
			Role = SpeakerGroupRoleExtensions.Convert(mozartSpeakerGroupMember.Role),
			Location = mozartSpeakerGroupMember.Location?.Convert(),
			Type = mozartSpeakerGroupMember.Type,
			FriendlyName = mozartSpeakerGroupMember.FriendlyName,
			RedirectionLevel = mozartSpeakerGroupMember.RedirectionLevel,
		};
		if(productList != null)
		{
			// Ids without the speaker-link prefix resolve to null, so ProductInfo is left unset
			// for them.
			var productInfo = ResolveProductInfoBySpeakerId(item.Id, productList);
			if(productInfo != null)
			{
				item.ProductInfo = productInfo.ProductInfo;
			}
		}
		return item;
	}

	public static IProduct? ResolveProductInfoBySpeakerId(string id, IProductList productList)
	{
		// Contains matches the prefix anywhere in the id, and the serial number is the text after
		// the last underscore; for example "speakerlink_ABC123" splits into "speakerlink" and
		// "ABC123", and "ABC123" is looked up.
		if (id.Contains(SpeakerLinkIdConst))
		{
			var parts = id.Split('_');
			var serialNumber = parts.LastOrDefault();
			return productList.ResolveBySerialNumber(serialNumber);
		}
		return null;
	}

	public static MozartSpeakerGroupMember MapToSpeakerGroupMember(this SpeakerItem item)
	{
		return new MozartSpeakerGroupMember()
		{
			Id = item.Id,
			Distance = item.Distance,
			Gain = item.Gain,
			Role = SpeakerGroupRoleExtensions.Convert(item.Role),
			Location = item.Location?.Convert(),
			Type = item.Type,
			RedirectionLevel = item.RedirectionLevel,
			FriendlyName = item.FriendlyName,
		};
	}

	public static SpeakerGroup Convert(this MozartSpeakerGroup mozartSpeakerGroup, IProductList? productList = null)
	{
		// The enum is matched by member name and the TryParse result is ignored, so a null profile
		// or a name missing from LatencyProfile leaves latencyProfile at the enum's default value.
		Enum.TryParse(mozartSpeakerGroup.LatencyProfile?.Value.ToString(), out LatencyProfile latencyProfile);

		return new SpeakerGroup
		{
			CrossoverFrequency = mozartSpeakerGroup.CrossoverFrequency,
			Id = mozartSpeakerGroup.Id?.ToString(),
			FriendlyName = mozartSpeakerGroup.FriendlyName,
			RoomCompensationId = mozartSpeakerGroup.RoomCompensationId,
			SpeakerPreset = mozartSpeakerGroup.SpeakerPreset,
			IsDeletable = mozartSpeakerGroup.IsDeleteable,
			EnablePhaseCompensation = mozartSpeakerGroup.EnablePhaseCompensation,
			Items = mozartSpeakerGroup.Items.Select(x => x.MapToSpeakerGroupMemberItem(productList)).ToList(),
			LatencyProfile = latencyProfile,
		};
	}

	public static MozartSpeakerGroup Convert(this SpeakerGroup speakerGroup)
	{
		// Any LatencyProfile name with no matching MozartLatencyProfileValue member leaves the
		// default value, which is still sent inside a new MozartLatencyProfile.
		Enum.TryParse(speakerGroup.LatencyProfile.ToString(), out MozartLatencyProfileValue mozartLatencyProfileValue);
		// A null or non-Guid id leaves id as Guid.Empty, and the initializer below then sends it
		// as a null Id.
		Guid.TryParse(speakerGroup.Id?.ToString(), out Guid id);

		return new MozartSpeakerGroup
		{
			CrossoverFrequency = speakerGroup.CrossoverFrequency,
			Id = id == Guid.Empty ? null : id,
			FriendlyName = speakerGroup.FriendlyName,
			RoomCompensationId = speakerGroup.RoomCompensationId,
			SpeakerPreset = speakerGroup.SpeakerPreset,
			IsDeleteable = speakerGroup.IsDeletable,
			EnablePhaseCompensation = speakerGroup.EnablePhaseCompensation,
			Items = speakerGroup.Items.Select(x => x.MapToSpeakerGroupMember()).ToList(),
			LatencyProfile = new MozartLatencyProfile
			{
				Value = mozartLatencyProfileValue
			},
		};
	}

	public static SpeakerGroupInfo Convert(this MozartSpeakerGroupOverview mozartSpeakerGroupOverview)
	{
		return new SpeakerGroupInfo()
		{
			FriendlyName = mozartSpeakerGroupOverview.FriendlyName,
			IsDeletable = mozartSpeakerGroupOverview.IsDeleteable,
			Id = mozartSpeakerGroupOverview.Id.ToString(),
		};
	}
}
