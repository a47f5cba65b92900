namespace OneApp.Services.Bluetooth
{
    /// <summary>
    /// Watches the Bluetooth adapter's connection and pairing events for as long as the app runs;
    /// creating it is enough to start it.
    /// </summary>
    public interface IBluetoothConnectionMonitor
    {
    }
}
