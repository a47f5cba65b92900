/*
 * Plain settable values: a reveal flag, optional start coordinates and a minimum visible radius.
 */
namespace OneApp.ViewModels;

public class RevealAnimationParameters
{
    public bool IsReveal { get; set; }

    public double? StartX { get; set; }

    public double? StartY { get; set; }

    public double MinimumVisibleRadius { get; set; }
}
