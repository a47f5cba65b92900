using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Bluetooh
{
    /// <summary>
    /// Handles the connection between product and android device
    /// </summary>
    public interface IAudioConnectionManager
    {
        /// <summary>
        /// Checks if the product is connected through Bluetooth
        /// </summary>
        /// <param name="macAddress">String containing the product mac address</param>
        /// <returns>Returns true if the product is connected through Bluetooth</returns>
        Task<bool> IsProductConnectedThroughAudio(string macAddress);
    }
}
