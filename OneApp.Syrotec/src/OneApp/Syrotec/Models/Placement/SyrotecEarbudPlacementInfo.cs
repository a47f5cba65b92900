/*
 * Immutable snapshot of local and remote earbud placement plus which battery side is local, all
 * set once in the constructor and never checked.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Earbuds;

namespace OneApp.Syrotec.Models.Placement;

public class SyrotecEarbudPlacementInfo
{
    public SyrotecEarbudPlacementInfo(EarbudPlacement local, EarbudPlacement remote, BatterySidesEnum localSide)
    {
        Local = local;
        Remote = remote;
        LocalSide = localSide;
    }

    public EarbudPlacement Local { get; }
    public EarbudPlacement Remote { get; }
    public BatterySidesEnum LocalSide { get; }
}
