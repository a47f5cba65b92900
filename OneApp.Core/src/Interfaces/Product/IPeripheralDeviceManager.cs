using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Core.Models.Product.Peripheral;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Lists peripherals and connects or disconnects them; check IsSupported first.
    /// </summary>
    public interface IPeripheralDeviceManager
    {
        /// <summary>
        /// False when the product does not offer peripheral handling.
        /// </summary>
        bool IsSupported { get; }

        /// <summary>
        /// Gets the peripherals.
        /// </summary>
        /// <returns>Task with list of Peripherals</returns>
        Task<List<PeripheralResult>> GetListOfPeriphalsAsync();
               
        /// <summary>
        /// Post the Peripheral.
        ///  </summary>
        /// <param name="index">Index of the peripheral to update</param>
        /// <param name="action">Action to perform: connect or disconnect</param>
        /// <returns>true if successful update else false.</returns>
        Task<bool> UpdatePeripheralAsync(int index, DeviceHistoryActionsEnum action);
    }
}
