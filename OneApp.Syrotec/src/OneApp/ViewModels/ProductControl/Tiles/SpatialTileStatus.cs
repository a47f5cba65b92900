/*
 * Immutable value pair recording whether a call is active and whether the tile is enabled.
 */
namespace OneApp.ViewModels.ProductControl.Tiles;

public record SpatialTileStatus(bool IsInCall, bool IsEnabled);
