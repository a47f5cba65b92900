/*
 * Stands in for the remote-control manager when that feature is unavailable. Each property and
 * method forwards to DebugTask.ShouldNotBeCalledValue or ShouldNotBeCalledAsync. Where a fallback
 * result is given, it is an empty list or a new model; otherwise only the result type is passed.
 * No state is kept and nothing is sent to a product.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableRemoteControlManager : IProductRemoteControlManager
{
    public event EventHandler<EventArgs> PairingChanged;
    public event EventHandler<string> Paired;

    /// <summary>
    /// A new RemoteControlPairingStatus is built on every read and passed as the fallback, so two
    /// reads never share an instance.
    /// </summary>
    public RemoteControlPairingStatus Pairing => DebugTask.ShouldNotBeCalledValue(new RemoteControlPairingStatus());

    public Task<bool> InitPairingAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Each call builds its own empty list, so a caller that adds to the fallback does not affect
    /// later calls.
    /// </summary>
    public Task<List<RemoteControlPairingItem>> GetBluetoothPairingsAsync() => DebugTask.ShouldNotBeCalledAsync(new List<RemoteControlPairingItem>());

    public Task<bool> SetPairingModeAsync(bool pairingMode) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> DeletePairingAsync(string macAddress) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<List<RemoteControlConfigureItem>> GetConfigureRemoteItemsAsync() => DebugTask.ShouldNotBeCalledAsync(new List<RemoteControlConfigureItem>());

    public Task<bool> MoveRemoteItemAsync(string id, string parentId, string nextId) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<RemoteControlConfigureItem> GetConfiguredRemoteItemByIdAsync(string id) => DebugTask.ShouldNotBeCalledAsync(new RemoteControlConfigureItem());

    public Task<bool> UpdateRemoteItemNameAsync(string id, string name) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> UpdateRemoteItemEnableAsync(string id, bool enable) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// useCachedValue is ignored, so cached and fresh requests take the same path.
    /// </summary>
    public Task<bool> IsRemoteControlPairedAsync(bool useCachedValue = false) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> UpdateRemoteItemActionAsync(string id, string contentId) => DebugTask.ShouldNotBeCalledAsync<bool>();
}
