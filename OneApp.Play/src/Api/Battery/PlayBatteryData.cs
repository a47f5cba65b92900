/*
 * Holds a right or single battery level and a left level, using NoData (-1) where a level is
 * absent.
 */
namespace OneApp.Play.Api.Battery;

public class PlayBatteryData
{
    public static readonly int NoData = -1;

    public PlayBatteryData(int right, int left)
    {
        LeftBatteryLevel = left;
        DefaultRightBatteryLevel = right;
    }

    /// <summary>
    /// Single-value form for a product with one battery; the left level becomes NoData.
    /// </summary>
    public PlayBatteryData(int percentageTotal)
    {
        DefaultRightBatteryLevel = percentageTotal;
        LeftBatteryLevel = NoData;
    }

    public int DefaultRightBatteryLevel { get; private set; }
    public int LeftBatteryLevel { get; private set; } = NoData;
}
