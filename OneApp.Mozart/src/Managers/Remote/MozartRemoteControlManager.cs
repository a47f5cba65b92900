/*
 * Exposes pairing and menu configuration for a product's remote controls through a remote API, and
 * keeps pairing state in step with websocket notifications. Paired remotes are fetched, turned
 * into pairing items and stored in Pairing, and PairingChanged and Paired are raised so listeners
 * can refresh. A cached paired flag lets callers skip a request. Menu setup arrives as a flat
 * keyed list and is rebuilt into an ordered list of roots, each followed by its children. Each
 * single-item update fetches the whole setup again, edits one field and writes the item back. The
 * constructor subscribes to the notification handler, and Dispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Action;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Mozart.Api.Remote;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers.Remote;

internal class MozartRemoteControlManager : IProductRemoteControlManager
{
    private MozartRemoteControlApi _api;
    private IMozartNotificationHandler _notificationHandler;

    public event EventHandler<EventArgs> PairingChanged;
    public event EventHandler<string> Paired;

    /// <summary>
    /// Keyed menu items from the last successful configuration read; the tree walk looks up
    /// children and siblings here by key.
    /// </summary>
    private List<KeyValuePair<string, MozartRemoteMenuItem>> _allItems;
    /// <summary>
    /// Null until the first pairing fetch; afterwards true only when that fetch succeeded and
    /// returned at least one remote.
    /// </summary>
    private bool? _isRemoteControlPaired;

    public RemoteControlPairingStatus Pairing { get; private set; }

    public MozartRemoteControlManager(MozartRemoteControlApi remoteControlApi, IMozartNotificationHandler mozartNotificationHandler)
    {
        _api = remoteControlApi;
        _notificationHandler = mozartNotificationHandler;
        // The handler keeps a reference to this manager until Dispose removes the subscription.
        _notificationHandler.OnGenericNotificationEvent += OnNotification;
    }

    public async Task<bool> InitPairingAsync()
    {
        var pairedRemotes = await GetBluetoothPairingsAsync();
        if (pairedRemotes != null)
        {
            // Pairing is replaced even when the list is empty, because a failed fetch also returns
            // an empty list rather than null.
            Pairing = new RemoteControlPairingStatus
            {
                PairedItems = pairedRemotes
            };
            PairingChanged?.Invoke(this, EventArgs.Empty);
            // Paired carries the name of the last remote in the list, or an empty string when no
            // remote is paired.
            Paired?.Invoke(this, pairedRemotes?.LastOrDefault()?.Name ?? string.Empty);
            return true;
        }
        return false;
    }

    public async Task<bool> SetPairingModeAsync(bool pairingMode)
    {
        // Reports only whether the request succeeded; Pairing is not refreshed here.
        return (await _api.TogglePairingAsync(pairingMode)).IsSuccessful;
    }

    public void Dispose()
    {
        _notificationHandler.OnGenericNotificationEvent -= OnNotification;
    }

    #region Remote configuration
    public async Task<List<RemoteControlPairingItem>> GetBluetoothPairingsAsync()
    {

        var response = await _api.GetPairedRemotes();

        if (response.IsSuccessful)
        {
            // The address serves as both Id and DeviceAddress, and the shown name is the corrected
            // model name, a space, then the serial number, so serial 123 ends in " 123".
            var remoteControlPairingItems = response.Result.Items.Select(i => new RemoteControlPairingItem()
            {
                Id = i.Address,
                DeviceAddress = i.Address,
                Name = $"{FixName(i.Name)} {i.SerialNumber}"
            })
                .ToList();

            _isRemoteControlPaired = remoteControlPairingItems.Count > 0;

            return remoteControlPairingItems;
        }

        _isRemoteControlPaired = false;
        return new List<RemoteControlPairingItem>();
    }

    public async Task<bool> DeletePairingAsync(string macAddress)
    {
        return (await _api.DeletePairedRemote(macAddress)).IsSuccessful;
    }

    public async Task<List<RemoteControlConfigureItem>> GetConfigureRemoteItemsAsync()
    {
        var response = await _api.GetRemoteSetupAsync(string.Empty);

        if (response.IsSuccessful)
        {
            var remoteControlConfigureItems = new List<RemoteControlConfigureItem>();

            // Store all items locally for easy lookup when building tree in next step
            _allItems = response.Result.ToList();

            // Start the loop with all items with undefined ParentMenuItemId
            //
            // All items are beeing added to the list
            var menuRootItems = _allItems.Where(s => !s.Value.ParentMenuItemId.HasValue);
            // Only two levels are built: each root is added first, then its children in sibling
            // order, so every root appears directly before its children.
            foreach (var item in menuRootItems)
            {
                // A root whose item is null is skipped together with its children.
                if (!CreateAndAddItemViewModel(item, null, remoteControlConfigureItems))
                {
                    continue;
                }

                // We go into the hieracy setup. 
                // We will loop trough sibling menu items until we come to the last one
                var firstChildItem = _allItems.FirstOrDefault(x => x.Key == item.Value.FirstChildMenuItemId.ToString());
                // When no key matches, the lookup yields a default pair whose Value is null, so
                // nothing is added and the sibling walk is skipped.
                if (CreateAndAddItemViewModel(firstChildItem, item, remoteControlConfigureItems))
                {
                    var nextItem = firstChildItem;
                    // Follows NextSiblingMenuItemId from key to key until an item has no next
                    // sibling; every child gets this root as its parent.
                    while (nextItem.Value.NextSiblingMenuItemId.HasValue)
                    {
                        nextItem = _allItems.FirstOrDefault(x => x.Key == nextItem.Value.NextSiblingMenuItemId.ToString());

                        CreateAndAddItemViewModel(nextItem, item, remoteControlConfigureItems);
                    }
                }
            }

            return remoteControlConfigureItems;
        }

        return new List<RemoteControlConfigureItem>();
    }

    public async Task<KeyValuePair<string, MozartRemoteMenuItem>> GetConfiguredRemoteItemByIdAsync(string id)
    {
        // Setup is read fresh on every call rather than from _allItems, so edits apply to the
        // current state on the device.
        var response = await _api.GetRemoteSetupAsync(string.Empty);

        // On failure the result is a pair with an empty key and a null item. When the request
        // fails, or succeeds but the id is absent, Value is null and the update is skipped.
        return response.IsSuccessful ? response.Result.FirstOrDefault(x => x.Key == id) : new KeyValuePair<string, MozartRemoteMenuItem>(string.Empty, null);
    }

    public async Task<bool> MoveRemoteItemAsync(string id, string parentId, string nextId)
    {
        return (await _api.MoveRemoteMenuItemAsync(id, parentId, nextId)).IsSuccessful;
    }

    public async Task<bool> UpdateRemoteItemNameAsync(string id, string name)
    {
        // The whole item is sent back with only Label changed; the result is false when the item
        // cannot be fetched or found.
        var item = (await GetConfiguredRemoteItemByIdAsync(id));
        var menuItem = item.Value;
        if (menuItem != null)
        {
            menuItem.Label = name;
            var response = await _api.UpdateRemoteMenuItemAsync(id, menuItem);
            return response.IsSuccessful;
        }

        return false;
    }

    public async Task<bool> UpdateRemoteItemEnableAsync(string id, bool enable)
    {
        var item = (await GetConfiguredRemoteItemByIdAsync(id));
        var menuItem = item.Value;
        if (menuItem != null)
        {
            // The item stores the inverse flag, so enabling it clears Disabled.
            menuItem.Disabled = !enable;
            var response = await _api.UpdateRemoteMenuItemAsync(id, menuItem);
            return response.IsSuccessful;
        }

        return false;
    }

    public async Task<bool> UpdateRemoteItemActionAsync(string id, string contentId)
    {
        var item = (await GetConfiguredRemoteItemByIdAsync(id));
        var menuItem = item.Value;
        if (menuItem != null)
        {
            // Any existing actions are replaced by a single action that triggers the given
            // content.
            var actionList = new MozartActionList();
            actionList.Add(new MozartAction()
            {
                Type = MozartActionType.TriggerContent,
                ContentId = contentId
            });
            menuItem.ActionList = actionList;
            var response = await _api.UpdateRemoteMenuItemAsync(id, menuItem);
            return response.IsSuccessful;
        }
        return false;
    }
    #endregion

    #region Helpers
    public async Task<bool> IsRemoteControlPairedAsync(bool useCachedValue = false)
    {
        // With useCachedValue set, a stored result is returned without a request; before any fetch
        // the cache is null, so a request is made anyway.
        if (useCachedValue && _isRemoteControlPaired != null)
        {
            return _isRemoteControlPaired.Value;
        }
        // The fetch updates _isRemoteControlPaired as a side effect; the list it returns is not
        // needed here.
        await GetBluetoothPairingsAsync();
        return _isRemoteControlPaired ?? false;
    }

    /// <summary>
    /// Adds one configure item built from a menu entry; it returns false only when the entry has no
    /// value, which callers use to skip the children of a missing root or the siblings of a missing
    /// first child.
    /// </summary>
    private bool CreateAndAddItemViewModel(KeyValuePair<string, MozartRemoteMenuItem> item, KeyValuePair<string, MozartRemoteMenuItem>? parentItem, List<RemoteControlConfigureItem> list)
    {
        var id = item.Key;
        if (item.Value == null)
        {
            return false;
        }

        try
        {
            // Only children have a parent, so roots get an empty parent label and cannot be
            // reordered; a missing next or parent id becomes an empty string, Enabled defaults to
            // true and Available to false.
            list.Add(new RemoteControlConfigureItem(id, item.Value.Label, parentItem?.Value.Label ?? string.Empty)
            {
                CanBeReordered = parentItem != null,
                NextId = item.Value.NextSiblingMenuItemId.ToString() ?? string.Empty,
                ParentId = item.Value.ParentMenuItemId.ToString() ?? string.Empty,
                ContentUri = item.Value?.Content?.ContentUri ?? string.Empty,
                Enabled = !item.Value?.Disabled ?? true,
                Available = item.Value?.Available ?? false,
                ActionList = item.Value?.ActionList?.Select(x => x.Convert())?.ToList() ?? new List<ActionInfo>()
            });
        }
        catch (System.Exception)
        {
            return true;
        }

        return true;
    }

    private string FixName(string name)
    {
        // Matching ignores case; known model names map to display names, and any other name is
        // returned unchanged.
        return name.ToLower() switch
        {
            "beorc" => "Belsabex One",
            "jalnoro essence" => "Jalnoro Essence",
            _ => name,
        };
    }
    #endregion

    private void OnNotification(object sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
    {
        // Only remote-device notifications are handled; listeners are told at once, then the
        // pairing list is reloaded in the background, which raises PairingChanged again together
        // with Paired when it finishes.
        if (e.Notification == MozartWebsocketNotificationTagValue.RemoteControlDevices)
        {
            PairingChanged?.Invoke(this, EventArgs.Empty);
            // Fire off task for updating pairing status.
            global::OneApp.Utilities.Threading.BackgroundTask.RunNonBlocking(InitPairingAsync(), true);
        }
    }
}
