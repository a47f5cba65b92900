using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Mozart.Api.Remote.Models;

namespace OneApp.Mozart.Api.Remote
{
    /// <summary>
    /// Manages paired Bluetooth remotes and the remote menu tree. Ids come in as strings and are
    /// converted to Guid here.
    /// </summary>
    internal class MozartRemoteControlApi
    {
        private readonly MozartRequestExecutor _executor;

        internal MozartRemoteControlApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }
        /// <summary>
        /// Get paired bluetooth devices
        /// </summary>
        /// <remarks>
        /// Get a map of paired bluetooth devices
        /// </remarks>
        /// <returns> Returns a map of bluetooth device addresses and their corresponding properties. 
        /// Property information includes to what media player they are paired and their device name.</returns>
        public async Task<MozartResponse<MozartPairedRemoteResponse>> GetPairedRemotes()
        {
            return await _executor.Execute<MozartPairedRemoteResponse>(api => api.GetBluetoothRemotesAsync());
        }

        /// <summary>
        /// Start BT pairing process
        /// </summary>
        /// <remarks>
        /// Switch bluetooth advertising on or off. Default switches advertising on.
        /// If no value is sent for enable, it is defaulted to True and it will switch advertising on.
        /// Keep advertising on until button paired event has happened. (first incoming connection)
        /// </remarks>
        /// <param name="enable">If false, turn advertising off. Optional, defaults to true.</param>
        public async Task<MozartEmptyResponse> TogglePairingAsync(bool enable = true)
        {
            // Passing false turns advertising off, so the same call both starts and stops pairing.
            return await _executor.Execute(api => api.SetBluetoothVisibilityOnAsync(enable));
        }

        /// <summary>
        /// Delete a paired remote based on address.
        /// </summary>
        /// <param name="address">The remote address.</param>
        /// <returns> Returns Mozart Response with Empty Response object.</returns>
        public async Task<MozartEmptyResponse> DeletePairedRemote(string address)
        {
            return await _executor.Execute(api => api.DeleteBluetoothRemoteAsync(address));
        }

        /// <summary>
        /// Gets remote menu items
        /// </summary>
        /// <param name="id">Get a certain item with given id</param>
        /// <returns>Returns a map of remote menu items. Each id is mapped to an item. Array order is not significant. If a item does not have next in menu items, it is the first one.</returns>
        public async Task<MozartResponse<IDictionary<string, MozartRemoteMenuItem>>> GetRemoteSetupAsync(
            string id)
        {
            // An empty or null id requests the whole menu. A non-empty id that is not a Guid
            // throws FormatException before any request is made.
            var guid = !string.IsNullOrEmpty(id) ? Guid.Parse(id) : (Guid?)null;
            return await _executor.Execute(api => api.GetRemoteMenuAsync(guid));
        }

        /// <summary>
        /// Create new remote menu item
        /// </summary>
        /// <remarks>
        /// Adding new remote item and being able to set location in the menu hierarchy is possible through this endpoint.
        /// With parentId one can specify parentMenu for this entry. 
        /// In order to remain flat hierarchy inside the parent menu, nextId can be used to put this item
        /// between other items.
        /// </remarks>
        /// <param name="name">Display name for the new remote item</param>
        /// <param name="parentId">Id of the parent menu item. Leave null for top of hierarchy</param>
        /// <returns>Returns the created remote item under MozartResponder</returns>
        public async Task<MozartResponse<MozartRemoteMenuItem>> CreateRemoteMenuItemAsync(string name, string parentId)
        {
            // An empty parent id creates the item at the top of the hierarchy. Malformed ids throw
            // instead of falling back to the root.
            Guid? parentGuid = !string.IsNullOrEmpty(parentId) ? Guid.Parse(parentId) : null;

            var body = new MozartRemoteMenuItemProperties
                { Label = name, ParentMenuItemId = parentGuid };

            return await _executor.Execute(api => api.PostRemoteAddAsync(body));
        }

        /// <summary>
        /// Create new remote menu item attempting to use previously created listening position.
        /// </summary>
        /// <remarks>
        /// Adding new remote item and being able to set location in the menu hierarchy is possible through this endpoint.
        /// With parentId one can specify parentMenu for this entry. 
        /// In order to remain flat hierarchy inside the parent menu, nextId can be used to put this item
        /// between other items.
        /// </remarks>
        /// <param name="name">Display name for the new remote item</param>
        /// <param name="sceneId">Guid of the scene to create a button for in WayToMozart compatible way.</param>
        /// <returns>Returns the created remote item under MozartResponder</returns>
        public async Task<MozartResponse<MozartRemoteMenuItem>?> CreateListeningPositionRemoteMenuItemAsync(
            string name, Guid sceneId)
        {
            // Fetching the whole menu is needed to find the parent, because the listening position
            // menu is identified only by its label.
            var remoteMenuItems = await GetRemoteSetupAsync(string.Empty);
            if (remoteMenuItems.IsSuccessful)
            {
                // The match on "ListeningPosition" is exact and case-sensitive. If several items
                // carry that label, the first in dictionary order wins.
                var listeningPosition =
                    remoteMenuItems.Result.Values.FirstOrDefault(x => "ListeningPosition".Equals(x.Label))?.Id;

                // Null is returned both when the menu fetch fails and when no listening position
                // menu exists, so callers cannot tell these apart.
                if (listeningPosition != null)
                {
                    var body = new MozartRemoteMenuItemProperties
                        { ParentMenuItemId = listeningPosition, SceneList = new MozartSceneList() };
                    // The new item holds exactly one scene and carries no label of its own.
                    body.SceneList!.Add(sceneId);

                    return await _executor.Execute(api => api.PostRemoteAddAsync(body));
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes the listening position remote menu item if it exists for the particular scene Id
        /// </summary>
        /// <param name="id">the guid associated with the scene.</param>
        /// <returns>Returns an empty response. </returns>
        public async Task<MozartEmptyResponse> DeleteListeningPositionRemoteMenuItemAsync(string id)
        {
            var remoteMenuItems = await GetRemoteSetupAsync(string.Empty);
            if (remoteMenuItems.IsSuccessful)
            {
                // A malformed id is not an error here. It falls through to an empty, default
                // response, just like a failed fetch or a missing item.
                if (Guid.TryParse(id, out var convertedId))
                {
                    // Only the first item referencing the scene is deleted. Any further items
                    // holding the same scene id remain.
                    var item = remoteMenuItems.Result.Values.FirstOrDefault(x =>
                        x.SceneList?.Contains(convertedId) == true);

                    if (item != null)
                        return await DeleteRemoteMenuItemAsync(item.Id.ToString());
                }
            }

            return new MozartEmptyResponse();
        }


        /// <summary>
        /// Reset remote setup
        /// </summary>
        public async Task<MozartEmptyResponse> ResetRemoteSetupAsync()
        {
            return await _executor.Execute(api => api.PostRemoteResetAsync());
        }

        /// <summary>
        /// Delete remote menu item
        /// </summary>
        /// <remarks>
        /// Delete remote menu item
        /// </remarks>
        /// <param name="id">Id of the deleted item.</param>
        public async Task<MozartEmptyResponse> DeleteRemoteMenuItemAsync(string id)
        {
            // Throws FormatException for an id that is not a Guid, unlike the listening position
            // delete, which tolerates one.
            var guid = Guid.Parse(id);
            return await _executor.Execute(api => api.DeleteRemoteItemAsync(guid));
        }

        /// <summary>
        /// Move remote menu item
        /// </summary>
        /// <remarks>
        /// Move remote menu item to different place in the menu
        /// Providing empty parentId will set the item to the root menu
        /// Providing empty nextId will move it to the end of the list (sibling level)  
        /// </remarks>
        /// <param name="id">Id of the moved remote menu item.</param>
        /// <param name="parentId">Id of the parent remote menu item the item will be moved under. Empty value
        /// will move it to the root level.</param>
        /// <param name="nextId">Id of the remote menu item, next sibling which will follow the moved item.
        /// Can be empty, which moves item to the end of the list.</param>
        public async Task<MozartEmptyResponse> MoveRemoteMenuItemAsync(string id, string parentId, string nextId)
        {
            var guid = Guid.Parse(id);

            // Empty parent and next ids become null, which moves the item to the root and to the
            // end of its sibling list respectively.
            var parentGuid = string.IsNullOrEmpty(parentId) ? (Guid?)null : Guid.Parse(parentId);

            var nextGuid = string.IsNullOrEmpty(nextId) ? (Guid?)null : Guid.Parse(nextId);
            return await _executor.Execute(api => api.PostRemoteMoveAsync(guid, parentGuid, nextGuid));
        }

        /// <summary>
        /// Replace remote menu item properties
        /// </summary>
        /// <remarks>
        /// Replace remote menu item with the new one.
        /// </remarks>
        /// <param name="id">Updated object id.</param>
        /// <param name="item">MozartRemoteMenuItem.</param>
        /// <returns>Returns the replaced remote menu item. </returns>
        public async Task<MozartResponse<MozartRemoteMenuItem>> UpdateRemoteMenuItemAsync(string id,
            MozartRemoteMenuItem item)
        {
            var guid = Guid.Parse(id);

            return await _executor.Execute(api =>
                api.PutRemoteModifyAsync(item, guid));
        }

        /// <summary>
        /// Run remote menu item
        /// </summary>
        /// <remarks>
        /// Runs the remote menu item with given ID.
        /// </remarks>
        /// <param name="id">Remote menu item ID.</param>
        public async Task<MozartEmptyResponse> RemoteMenuItemTriggerAsync(string id)
        {
            // A failed parse is ignored, so a malformed id is sent as Guid.Empty instead of being
            // rejected locally.
            Guid convertedGuid = new Guid();
            Guid.TryParse(id, out convertedGuid);
            return await _executor.Execute(api => api.PostRemoteTriggerAsync(convertedGuid));
        }
    }
}
