/*
 * Puts a portable audio product into Bluetooth pairing mode by writing a pairing command, while
 * listing and deleting pairings return fixed defaults. Both StartPairingAsync and InitAsync act
 * only when PortableProduct is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Bluetooth;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Utilities;

namespace OneApp.SharedPortableAudio.Managers
{
    public class PortableBluetoothPairingManager : PortableAudioProductManagerBase, IProductBluetoothPairingManager
    {
        public event EventHandler? BluetoothPairingsChanged;

        public Task<bool> DeleteBluetoothPairingAsync(string address) => DebugTask.ShouldNotBeCalledAsync(false);

        public Task<List<BluetoothPairing>> GetBluetoothPairingsAsync() =>
            DebugTask.ShouldNotBeCalledAsync(new List<BluetoothPairing>());

        public async Task<bool> StartPairingAsync()
        {
            // With no product, nothing is written and false is returned; an exception from the
            // write reaches the caller.
            if (PortableProduct != null)
            {
                // modify the bluetooth characteristics
                await PortableProduct.WritePairingModeAsync(AudioConnectActionCommand.Pairing);
                return true;
            }

            return false;
        }

        protected override Task InitAsync()
        {
            if (PortableProduct != null)
            {
                // Fires once per initialization with empty args, so only handlers attached
                // beforehand receive it.
                BluetoothPairingsChanged?.Invoke(this, new EventArgs());
            }

            return Task.FromResult(true);
        }
    }
}
