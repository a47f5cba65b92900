/*
 * None equals NoError (0), and APSetupFailed is set to 3, so Error, HotspotNotFound and
 * SetupFailed follow as 4, 5 and 6.
 */
namespace OneApp.Core.Models.ProductSetup;

public enum WifiErrorState
{
    NoError,
    BleSetup,
    HotspotSetup, 
    None = NoError,
    APSetupFailed = 3,
    Error,
    HotspotNotFound,
    SetupFailed,
    Ble = BleSetup,
    Hotspot = HotspotSetup
}
