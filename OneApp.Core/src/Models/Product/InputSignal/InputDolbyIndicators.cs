/*
 * Holds the required and an additional Dolby indicator for an input signal.
 */
namespace OneApp.Core.Models.Product.InputSignal;
public class InputDolbyIndicators
{
    public DolbyIndicator RequiredIndicator { get; set; }

    public DolbyIndicator AdditionalIndicator { get; set; }
}
