namespace OneApp.Core.Models.Product.Configurations;

/// <summary>
/// Exposes read-only X, Y and Z coordinates as floats.
/// </summary>
public interface IHaveIxsavexCoordinates
{
	float X { get; }
	float Y { get; }
	float Z { get; }
}
