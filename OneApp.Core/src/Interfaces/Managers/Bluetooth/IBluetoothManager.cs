using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Bluetooth
{
    /// <summary>
    /// Controls the Bluetooth on the device
    /// </summary>
    public interface IBluetoothManager : IDisposable
    {
        /// <summary>
        ///  Event is executed when Bluetooth was turned off/on while IBluetoothManger running.
        /// </summary>
        public event EventHandler IsBluetoothTurnedOnChanged;

        /// <summary>
        /// gets a Boolean value indicating whether the bluetooth connection is On
        /// </summary>
        public bool IsBluetoothTurnedOn { get; }

        /// <summary>
        /// gets a Boolean value indicating whether the device supports bluetooth LE.
        /// </summary>
        bool IsBLESupportedOnDevice { get; }

        /// <summary>
        /// prompts the user if Bluetooth is off or not supported on device
        /// </summary>
        Task<bool> PromptIfBluetoothIsOffOrNotSupportedAsync();
    }
}
