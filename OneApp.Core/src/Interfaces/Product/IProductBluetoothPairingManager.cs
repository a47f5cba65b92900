using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the bluetooth pairing on the current product
/// </summary>
public interface IProductBluetoothPairingManager : IDisposable
{
    /// <summary>
    /// Event fired when a change in the BluetoothPairings list happen
    /// </summary>
    event EventHandler BluetoothPairingsChanged;

    /// <summary>
    /// Gets a list of BluetoothPairings
    /// </summary>
    /// <returns>List of BluetoothPairings</returns>
    Task<List<Bluetooth.BluetoothPairing>> GetBluetoothPairingsAsync();

    /// <summary>
    /// Starts the pairing process
    /// </summary>
    Task<bool> StartPairingAsync();

    /// <summary>
    /// Use to delete a pairing from the bluetooth pairing list on the product
    /// </summary>
    /// <param name="address">The address of the paired device to delete</param>
    Task<bool> DeleteBluetoothPairingAsync(string address);
}
