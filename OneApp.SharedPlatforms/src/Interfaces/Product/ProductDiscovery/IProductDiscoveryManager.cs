/*
 * Presents Bonjour and BLE discovery as one set of found products and raises found and lost events
 * for either kind. It lists products by source and also merged, with variants limited to products
 * not on the account. Callers can start, restart or background-start discovery, start or stop BLE
 * scanning alone, and prompt the user when Bluetooth is off.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.SharedPlatforms.Interfaces.Ble;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;

public interface IProductDiscoveryManager : IDisposable
{
    public event EventHandler<IFoundProduct> FoundProduct;   
    public event EventHandler<IFoundProduct> LostProduct;

    IEnumerable<IDiscoveredProduct> DiscoveredBonjourProducts { get; }
    IEnumerable<IBleProduct> DiscoveredBleProductsNotOnAccount { get; }
    IEnumerable<IBleProduct> AllDiscoveredBleProducts { get; }

    IEnumerable<IFoundProduct> FoundProductsNotOnAccount { get; }

    IEnumerable<IFoundProduct> AllFoundProducts { get; }

    Task StartOrRestartDiscoveryAsync();
    Task StartDiscoveryInBackgroundIfNeededAsync();
    void TryRestartDiscoveries();
    Task<bool> PromptIfBluetoothIsOffAsync();

    Task StopBluetoothDiscoveryAsync();
    Task StartBleDiscoveryIfNeededAsync();
}
