namespace OneApp.Core.Models.ProductControl;

/// <summary>
/// Values are implicit, so inserting a member renumbers every later one.
/// </summary>
public enum ProductControlLinkTypes
{
    NameChange,
    Software,
    SoundSettings,
    ProductSettings,
    BluetoothMultipoint,
    WearDetection,
    AdaptiveANC,
    Controls,
    ExternalAccessorySession,
    Zaldelio50And90ConfigPage,
    SetupProductsHalo,
    DualMode,
    GestureControls,
    Alexa,
    OneTouch,
    AutomaticOnOff
}
