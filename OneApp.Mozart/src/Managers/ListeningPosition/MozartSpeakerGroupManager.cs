/*
 * Adapts a speaker group API to the product speaker group interface. Each public method calls one
 * or more API endpoints and converts between the device models and the app's SpeakerGroup and
 * SpeakerGroupInfo models. Most methods turn a failed response into a logged warning plus a null,
 * false or empty result. The constructor subscribes to the notification handler's speaker group
 * change event and Dispose removes that subscription, so notifications are re-raised as
 * SpeakerGroupChanged until disposal. Role and preset updates read a group, change it locally,
 * write it back, and the role update then reads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Logging;
using OneApp.Mozart.Api.ListeningPosition;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers.ListeningPosition;

internal class MozartSpeakerGroupManager : IProductSpeakerGroupManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartSpeakerGroupManager));

    private readonly MozartSpeakerGroupApi _api;
    private readonly IMozartNotificationHandler _mozartNotificationHandler;
    private readonly IAppManagers _appManagers;

    public MozartSpeakerGroupManager(MozartSpeakerGroupApi api, IMozartNotificationHandler mozartNotificationHandler,
        IAppManagers appManagers)
    {
        _api = api;
        _mozartNotificationHandler = mozartNotificationHandler;
        _appManagers = appManagers;
        // This subscription has to be undone by Dispose; while it stays attached, the notification
        // handler holds this instance and keeps raising SpeakerGroupChanged through it.
        _mozartNotificationHandler.OnSpeakerGroupChanged += OnSpeakerGroupChanged;
    }

    public event EventHandler<SpeakerGroupInfo> SpeakerGroupChanged;

    public void Dispose()
        => _mozartNotificationHandler.OnSpeakerGroupChanged -= OnSpeakerGroupChanged;

    /// <summary>
    /// The TryParse result is not checked, so an id that is not a GUID is sent as Guid.Empty, and
    /// response.Result is converted whatever the response status.
    /// </summary>
    public async Task<SpeakerGroup> GetRawSpeakerGroupAsync(string id)
    {
        Guid.TryParse(id, out var speakerGroupId);
        MozartResponse<MozartSpeakerGroup> response = await _api.GetSpeakerGroupItem(speakerGroupId);

        return response.Result.Convert(_appManagers.ProductList);
    }

    public async Task<bool> SetRawSpeakerGroupAsync(SpeakerGroup speakerGroup)
    {
        // A null Id is sent as Guid.Empty, while a non-null Id that is not a GUID makes Guid.Parse
        // throw FormatException before any request is made.
        MozartEmptyResponse response =
            await _api.ModifySpeakerGroupItem(speakerGroup.Id == null ? Guid.Empty : Guid.Parse(speakerGroup.Id),
                                              speakerGroup.Convert());

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to modify speaker group {response.ResponseError}");
        }

        return response.IsSuccessful;
    }

    public async Task<SpeakerGroup> GetSpeakerGroupItemAsync(string id)
    {
        // A null or empty id returns null without calling the API.
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        Guid.TryParse(id, out var speakerGroupId);
        MozartResponse<MozartSpeakerGroup> response = await _api.GetSpeakerGroupItem(speakerGroupId);

        if (response.IsSuccessful)
        {
            MozartSpeakerGroup sg = response.Result;

            // Members are mapped against the app's product list, and preset, crossover frequency
            // and room compensation are copied from the device model.
            return new SpeakerGroup(response.Result.Id.ToString(), response.Result.FriendlyName, false)
            {
                Items = sg.Items.Select(x => x.MapToSpeakerGroupMemberItem(_appManagers.ProductList)).ToList(),
                SpeakerPreset = sg.SpeakerPreset,
                CrossoverFrequency = sg.CrossoverFrequency,
                RoomCompensationId = sg.RoomCompensationId
            };
        }

        return null;
    }

    public async Task<List<SpeakerGroupInfo>> GetSpeakerGroupsAsync()
    {
        MozartResponse<MozartSpeakerGroupList> response = await _api.GetSpeakerGroups();

        if (response.IsSuccessful)
        {
            // A missing IsDeleteable value counts as not deletable.
            return response.Result.Items.Select(x => new SpeakerGroupInfo(x.Id.ToString(), x.FriendlyName,
                                                                     x.IsDeleteable ?? false)).ToList();
        }

        return [];
    }

    /// <summary>
    /// Wraps the single item in a one-element list so both paths share the same request and error
    /// handling.
    /// </summary>
    public Task<bool> UpdateSpeakerGroupItemAsync(string speakerGroupId, SpeakerItem item)
        => UpdateSpeakerGroupItemListAsync(speakerGroupId, [item]);

    public async Task<bool> UpdateSpeakerGroupItemListAsync(string speakerGroupId, IEnumerable<SpeakerItem> items)
    {
        // An id that is not a GUID returns false without a request.
        if (!Guid.TryParse(speakerGroupId, out var groupId))
        {
            return false;
        }

        // Only Items is filled in. For example, two speaker items produce a request body holding
        // just those two members.
        MozartSpeakerGroup sg = new()
        {
            Items = items.Select(MozartListeningPositionExtensions.MapToSpeakerGroupMember).ToList()
        };


        MozartEmptyResponse response = await _api.ModifySpeakerGroupItem(groupId, sg);

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to modify speaker group {response.ResponseError}");

            return false;
        }

        return true;
    }

    public async Task<bool> DeleteSpeakerGroupAsync(string id)
    {
        if (!Guid.TryParse(id, out Guid groupId))
        {
            return false;
        }

        MozartEmptyResponse response = await _api.DeleteSpeakerGroupAsync(groupId);

        if (!response.IsSuccessful)
        {
            // The null-conditional keeps a missing ResponseError from throwing; the message then
            // ends with an empty string.
            _logger.Warn("Failed deleting speaker group: " + response.ResponseError?.Message);

            return false;
        }

        return true;
    }

    public async Task<SpeakerGroup> CreateSpeakerGroupItemAsync(SpeakerGroup speakerGroup)
    {
        MozartResponse<MozartSpeakerGroup> response = await _api.CreateSpeakerGroup(speakerGroup.Convert());

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to create speaker group {response.ResponseError}");

            return null;
        }

        // Only the id and friendly name from the response are returned, so the result carries no
        // members, preset or crossover values.
        return new SpeakerGroup(response.Result.Id.ToString(), response.Result.FriendlyName, false);
    }

    public async Task<bool> SetActiveSpeakerGroupAsync(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        // A non-empty id that is not a GUID is sent as Guid.Empty, because the parse result is
        // ignored.
        Guid.TryParse(id, out var speakerGroupId);

        MozartEmptyResponse response = await _api.SetActiveSpeakerGroup(speakerGroupId);

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to set active speaker group {response.ResponseError}");

            return false;
        }

        return true;
    }

    public async Task<SpeakerGroupInfo> GetActiveSpeakerGroupAsync()
    {
        MozartResponse<MozartSpeakerGroupOverview> response = await _api.GetActiveSpeakerGroup();

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to set active speaker group {response.ResponseError}");

            return null;
        }

        return response.Result.Convert();
    }

    public async Task<List<SpeakerGroupMemberRole>> GetSupportedSpeakerRolesAsync()
    {
        MozartResponse<MozartSpeakerRoles> response = await _api.GetSupportedSpeakerRolesAsync();

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to get supported speaker role {response.ResponseError}");

            return [];
        }

        // Each device role is converted one-to-one, so the list keeps the device's order and
        // count.
        return response.Result.Items.Select(SpeakerGroupRoleExtensions.Convert).ToList();
    }

    public async Task<SpeakerGroup> UpdateSpeakerRoleOnSpeakerGroupAsync(SpeakerGroup mozartSpeakerGroup,
        string speakerGroupId, string speakerId, string role)
    {
        _logger.Info("Attmept to change role on speaker " + speakerId + " to " + role);

        // This Enum.TryParse overload is case-sensitive. It accepts a member name or a numeric
        // string, and on failure the group is returned unchanged with no request made.
        if (!Enum.TryParse(role, out SpeakerGroupMemberRole roles))
        {
            return mozartSpeakerGroup;
        }

        List<SpeakerItem> items = mozartSpeakerGroup.Items;
        // The first member whose Id matches is changed in place, so the caller's SpeakerGroup
        // object is modified even if the later write fails.
        SpeakerItem item = items.FirstOrDefault(x => x.Id == speakerId);

        if (item == null)
        {
            return mozartSpeakerGroup;
        }

        item.Role = roles;
        mozartSpeakerGroup.Items = items;

        // The write's success value is ignored. The group is then read back by speakerGroupId, and
        // a null read falls back to the locally edited object.
        await SetRawSpeakerGroupAsync(mozartSpeakerGroup);

        return await GetRawSpeakerGroupAsync(speakerGroupId) ?? mozartSpeakerGroup;
    }

    public async Task<bool> SetSpeakerPresetOnActiveGroupAsync(int speakerPreset)
    {
        // Three calls run in order: find the active group, fetch its full definition, then write
        // it back with only the preset changed. The method returns false if there is no active
        // group or the group cannot be loaded.
        SpeakerGroupInfo info = await GetActiveSpeakerGroupAsync();

        if (info?.Id == null)
        {
            return false;
        }

        SpeakerGroup speakerGroupInfo = await GetRawSpeakerGroupAsync(info.Id);

        if (speakerGroupInfo == null)
        {
            return false;
        }

        speakerGroupInfo.SpeakerPreset = speakerPreset;

        return await SetRawSpeakerGroupAsync(speakerGroupInfo);
    }

    /// <summary>
    /// When the notification is null, both the id and the name passed on are null.
    /// </summary>
    private void OnSpeakerGroupChanged(object sender, NotificationEventArgs<MozartSpeakerGroupOverview> e)
        => SpeakerGroupChanged?.Invoke(this,
            new SpeakerGroupInfo(e.Notification?.Id.ToString(), e.Notification?.FriendlyName, false));
}
