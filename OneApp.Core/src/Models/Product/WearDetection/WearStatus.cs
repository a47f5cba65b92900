/*
 * Whether the given side is currently in use.
 */
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Core.Models.Product.WearDetection;

public class WearStatus
{
    public SideEnum Side { get; set; }

    public bool InUse { get; set; }
}
