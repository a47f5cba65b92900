/*
 * Maps a room compensation placement to either its full or short localized label. Free and
 * NearWall have their own labels, and any other value gets the unknown label of the same length.
 */
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.Application.Mappers;

public static class RoomCompensationMapper
{
	public static string GetPlacementText(RoomCompensationPlacement placement) => placement switch
	{
		RoomCompensationPlacement.Free => FeatureResources.RoomCompensationNewPlacementFree,
		RoomCompensationPlacement.NearWall => FeatureResources.RoomCompensationNewPlacementNearWall,
		_ => FeatureResources.RoomCompensationNewPlacementUnknown
	};

	public static string GetShortPlacementText(RoomCompensationPlacement placement) => placement switch
	{
		RoomCompensationPlacement.Free => FeatureResources.RoomCompensationNewPlacementFreeShort,
		RoomCompensationPlacement.NearWall => FeatureResources.RoomCompensationNewPlacementNearWallShort,
		_ => FeatureResources.RoomCompensationNewPlacementUnknownShort
	};
}
