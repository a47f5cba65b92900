namespace OneApp.Core.Models.Product;

/// <summary>
/// Where a product stands for room compensation. Several placement names alias NearWall.
/// </summary>
public enum RoomCompensationPlacement
{
	Unknown,
	Free,
	NearWall,
	Shelf,
	Near = NearWall,
	Wall = NearWall,
	WallCorner = NearWall,
	FloorSide = NearWall,
	SideWalls = Free
}
