/*
 * Holds a product's connect mode and whether always-on is enabled.
 */
using OneApp.Core.Models.Product.Sound.ToneTouch;

namespace OneApp.Core.Models.Product.FunctionConfiguration;

public class FunctionConfiguration
{
    public ConnectMode ConnectMode { get; set; }

    public bool AlwaysOnEnabled { get; set; }
}
