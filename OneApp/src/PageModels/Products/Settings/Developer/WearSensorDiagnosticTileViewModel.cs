/*
 * Sorts a wear sensor reading into HighValue, MediumValue or LowValue using thresholds chosen per
 * product type. AdjustThreshold should run before readings arrive. Until then both thresholds are
 * zero, so any positive value shows HighValue.
 */
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.PageModels.Products.Settings.Developer;

public class WearSensorDiagnosticTileViewModel : DiagnosticsTileViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WearSensorDiagnosticTileViewModel));

    private const int HighThresholdValueDH14 = 31;
    private const int MediumThresholdValueDH14 = 21;
    private const int HighThresholdValueDE16 = 5000;
    private const int MediumThresholdValueDE16 = 3000;

    private int _highThreshold;
    private int _mediumThreshold;

    public void AdjustThreshold(ProductType productType)
    {
        if (productType.Equals(ProductTypeFactory.AllProducts.DH14))
        {
            _highThreshold = HighThresholdValueDH14;
            _mediumThreshold = MediumThresholdValueDH14;
        }
        else if (productType.Equals(ProductTypeFactory.AllProducts.DE16))
        {
            _highThreshold = HighThresholdValueDE16;
            _mediumThreshold = MediumThresholdValueDE16;
        }
        else
        {
            //fallback if product type is not available
            _highThreshold = -1;
            // With both thresholds at -1, every reading of zero or more shows HighValue.
            _mediumThreshold = -1;
        }
    }

    protected override void OnValueChanged()
    {
        // A null or non-integer value falls back to LowValue and is logged rather than compared.
        if (Value is not int value)
        {
            State = DiagnosticTileStateEnum.LowValue;

            _logger.Warn($"Value is not int: {Value}");
            return;
        }

        // Comparisons are strict. For DH14, 32 gives HighValue, 25 gives MediumValue, and 21 gives
        // LowValue.
        State = Value switch
        {
            int v when v > _highThreshold => DiagnosticTileStateEnum.HighValue,
            int v when v > _mediumThreshold => DiagnosticTileStateEnum.MediumValue,
            _ => DiagnosticTileStateEnum.LowValue
        };
    }
}
