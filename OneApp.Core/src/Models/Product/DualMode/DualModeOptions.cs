/*
 * Four independent on/off settings; each is false until set.
 */
namespace OneApp.Core.Models.Product.DualMode;

public class DualModeOptions
{

    public bool AutoConnectDongle { get; set; }

    public bool AutoConnectBluetooth { get; set; }

    public bool DoNotDisturb { get; set; }

    public bool AutoMute { get; set; }
}
