/*
 * Device operation states, whose values step by 32 from 0 to 160.
 */
namespace OneApp.SharedPlatforms.Models.Ble;

public enum OperationState
{
    Idle = 0,
    Muted = 32,
    ReceivingMusic = 64,
    SoftwareBeingUpdated = 96,
    UnspecifiedProductError = 128,
    ProductOverheated = 160
}
