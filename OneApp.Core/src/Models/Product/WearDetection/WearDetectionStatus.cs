/*
 * Wear detection state for each side, with left and right levels and three further unsigned values
 * named Low, Normal and High.
 */
namespace OneApp.Core.Models.Product.WearDetection;

public class WearDetectionStatus
{
    public bool IsActive { get; set; }

    public bool IsLeftActive { get; set; }

    public bool IsRightActive { get; set; }

    public uint LeftLevel { get; set; }

    public uint RightLevel { get; set; }

    public uint Low { get; set; }

    public uint Normal { get; set; }

    public uint High { get; set; }
}
