/*
 * Reads a product's listening presets and the active one through the product's preset manager,
 * then loads the speaker group that the active preset names. It also reads and changes each
 * speaker's direction and forwards role, distance and level writes to a ZaldeLioExecutor.
 * PrepareForBeamControlAsync fills the shared Product, SelectedAudioPreset and
 * SelectedSpeakerGroup state, which CleanUp clears. When one speaker's direction changes, the
 * partner's direction is derived through GetSynchedDirection, and events are raised before and
 * after the device writes. Leader and follower are told apart only by the MASTER_SPEAKER and
 * SLAVE_SPEAKER ids.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.ZaldelioPreset;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Dratedex.Managers.ZaldeLio;

public class ZaldeLioManager : IZaldeLioManager
{
    /// <summary>
    /// Both ids are matched against SpeakerGroup.Speakers to find the leader and follower, and
    /// IsSpeakerMaster compares only against this one.
    /// </summary>
    public const string MasterSpeakerId = "MASTER_SPEAKER";
    public const string SlaveSpeakerId = "SLAVE_SPEAKER";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ZaldeLioManager");
    private readonly ISoundManager _soundManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// Created here rather than injected, so each manager instance holds its own executor.
    /// </summary>
    private readonly ZaldeLioExecutor _zaldeLioExecutor;

    public ZaldeLioManager(ISoundManager soundManager, ITinyMessengerHub tinyMessengerHub)
    {
        _soundManager = soundManager;
        _tinyMessengerHub = tinyMessengerHub;
        _zaldeLioExecutor = new ZaldeLioExecutor();
    }

    public event EventHandler? PresetChanged;
    public event EventHandler<ChangingDirectionStateEventArgs>? IsChangingDirectionStateChanged;
    public event EventHandler<DirectionChangedEventArgs>? SpeakerDirectionChanged;

    public IProduct? Product { get; set; }

    public ZaldeLioAudioPreset? SelectedAudioPreset { get; set; }
    /// <summary>
    /// Overwritten by every SetSelectedSpeakerGroupAsync call that has a product, by
    /// PrepareForBeamControlAsync and at the end of SetSpeakerDirectionAsync, so it holds the
    /// result of the latest fetch, null included.
    /// </summary>
    public SpeakerGroup? SelectedSpeakerGroup { get; private set; }
    /// <summary>
    /// Set alongside SelectedSpeakerGroup in SetSelectedSpeakerGroupAsync, but CleanUp leaves it in
    /// place.
    /// </summary>
    public SpeakerGroupItem? SpeakerGroupItem { get; private set; }

    public async Task<List<ZaldeLioAudioPreset>?> GetListeningPresetsAsync(IProduct? product)
    {
        // Only DratedexProduct instances that have a preset manager support presets. Every other
        // product gets null.
        if (product is not Models.DratedexProduct dratedexProduct)
        {
            return null;
        }

        var presetManager = dratedexProduct.ZaldeLioAudioPresetManager;
        if (presetManager == null)
        {
            return null;
        }

        var audioPresets = await presetManager.GetAudioPresetsAsync();

        // Published on every call, so GetCurrentZaldeLioStateAsync, which reaches this method
        // twice, publishes two messages per state read.
        _tinyMessengerHub.Publish(new PresetAnalyticsMessage("ZaldeLio", audioPresets.Count));
        return audioPresets;
    }

    public async Task<ZaldeLioAudioPreset?> GetSelectedListeningPresetAsync(List<ZaldeLioAudioPreset>? listeningPresets, IProduct? product)
    {
        if (product is not Models.DratedexProduct dratedexProduct || dratedexProduct.ZaldeLioAudioPresetManager == null)
        {
            return null;
        }

        var selectedAudioPreset = await dratedexProduct.ZaldeLioAudioPresetManager.GetActiveAudioPresetIdAsync();

        // Null when the list is null or no preset carries the active id.
        return listeningPresets?.FirstOrDefault(preset => preset.Id == selectedAudioPreset);
    }

    public int GetPresetNumber(ZaldeLioAudioPreset? zaldeLioAudioPreset)
    {
        if (zaldeLioAudioPreset == null)
        {
            return 0;
        }
        else
        {
            // The TryParse result is ignored, so a non-numeric id leaves displayId at 0 and shows
            // as 1, the same as id "0"; id "2" shows as 3.
            int.TryParse(zaldeLioAudioPreset.Id, out var displayId);
            return displayId + 1;
        }
    }

    public async Task<bool> SetPresetAsync(IProduct? product, string presetId)
    {
        if (product is Models.DratedexProduct dratedexProduct && dratedexProduct.ZaldeLioAudioPresetManager != null)
        {
            var didSetListeningPreset = await dratedexProduct.ZaldeLioAudioPresetManager.SetAudioPresetAsync(presetId);
            if (didSetListeningPreset)
            {
                // Raised only on success; a false from the preset manager is returned with no
                // event.
                PresetChanged?.Invoke(this, EventArgs.Empty);
            }

            return didSetListeningPreset;
        }

        return false;
    }

    public async Task<SpeakerGroup?> SetSelectedSpeakerGroupAsync(IProduct? product, int? speakerGroupId)
    {
        // With a null product nothing is fetched and the previously stored SelectedSpeakerGroup is
        // returned as it is.
        if (product != null)
        {
            var speakerGroup = await _soundManager.GetSoundSpeakerGroupSetup(product).GetSpeakerGroupAsync();
            // Null when the setup returns nothing or no item has the requested id;
            // GetSpeakerGroupAsync then logs and returns null, clearing SelectedSpeakerGroup.
            SpeakerGroupItem = speakerGroup?.SpeakerGroups
                ?.FirstOrDefault(speakerGroupItem => speakerGroupItem.Id == speakerGroupId);
            // A second request through the item's own GET request loads the full group, including
            // its speakers.
            SelectedSpeakerGroup = await GetSpeakerGroupAsync(SpeakerGroupItem);
        }

        return SelectedSpeakerGroup;
    }

    public Speaker? GetSpeaker(SpeakerGroup? speakerGroup, string speakerId)
    {
        return speakerGroup?.Speakers?.FirstOrDefault(speaker => speaker.Id == speakerId);
    }

    public ZaldeLioDirection GetSpeakerDirection(IProduct? product, Speaker? speaker)
    {
        // A missing speaker maps to Unknown; SetSpeakerDirectionAsync relies on this when the
        // group lacks a leader or follower.
        if (speaker == null)
        {
            return ZaldeLioDirection.Unknown;
        }

        return GetDirectionFromZaldeLio(product, speaker);
    }

    public async Task<ZaldeLioInfoBlock> GetCurrentZaldeLioStateAsync(IProduct? product)
    {
        // Includes the 200 ms pause between the preset list read and the active id read.
        var zaldeLioAudioPreset = await GetSelectedAudioPresetAsync(product);

        if (zaldeLioAudioPreset == null || product == null)
        {
            return new ZaldeLioInfoBlock(false);
        }

        // Also replaces SpeakerGroupItem and SelectedSpeakerGroup as a side effect.
        var speakerGroup = await SetSelectedSpeakerGroupAsync(product, zaldeLioAudioPreset.SpeakerGroupId);

        if (speakerGroup == null)
        {
            _logger.Warn("No selection audio preset is available");
            return new ZaldeLioInfoBlock(false);
        }

        var leaderSpeaker = speakerGroup.Speakers?.FirstOrDefault(speaker => speaker.Id == MasterSpeakerId);
        var followerSpeaker = speakerGroup.Speakers?.FirstOrDefault(speaker => speaker.Id == SlaveSpeakerId);

        if (leaderSpeaker == null || followerSpeaker == null)
        {
            return new ZaldeLioInfoBlock(false);
        }

        var leaderDirection = GetDirectionFromZaldeLio(product, leaderSpeaker);
        var followerDirection = GetDirectionFromZaldeLio(product, followerSpeaker);
        // The presets are read again here rather than reusing zaldeLioAudioPreset, so the preset
        // number comes from a fresh read.
        var listeningPresets = await GetListeningPresetsAsync(product);
        var selectedListeningPreset = await GetSelectedListeningPresetAsync(listeningPresets, product);
        var presetNumber = GetPresetNumber(selectedListeningPreset);

        return new ZaldeLioInfoBlock(true)
        {
            LeaderDirection = leaderDirection,
            FollowerDirection = followerDirection,
            PresetNumber = presetNumber
        };
    }

    public async Task<bool> SetSpeakerDirectionAsync(IProduct? product, SpeakerGroup? speakerGroup, SpeakerGroupItem? speakerGroupItem, Speaker? speakerThatChangedDirection, ZaldeLioDirection direction)
    {
        if (speakerGroup?.Speakers == null)
        {
            // Returning here raises no events, so listeners never see a busy state for this call.
            return false;
        }

        // Marks the group as busy before any device write; the matching false event is raised at
        // the end.
        IsChangingDirectionStateChanged?.Invoke(this, new ChangingDirectionStateEventArgs(speakerGroup, true));

        var leaderSpeaker = speakerGroup.Speakers.FirstOrDefault(s => s.Id == MasterSpeakerId);
        var followerSpeaker = speakerGroup.Speakers.FirstOrDefault(s => s.Id == SlaveSpeakerId);

        var currentLeadDirection = GetSpeakerDirection(product, leaderSpeaker);
        var currentFollowerDirection = GetSpeakerDirection(product, followerSpeaker);

        // Any speaker whose id is not the master id counts as the follower. For example, the
        // follower set to Omni gives the leader Omni through GetSynchedDirection.
        var didLeaderChangeDirection = IsSpeakerMaster(speakerThatChangedDirection);
        var newLeadDirection = didLeaderChangeDirection ? direction : GetSynchedDirection(currentLeadDirection, direction);
        var newFollowerDirection = !didLeaderChangeDirection ? direction : GetSynchedDirection(currentFollowerDirection, direction);

        // Announces the intended directions before any write; the third argument is false here and
        // true in the reset event below.
        var directionChangedEvent = new DirectionChangedEventArgs(newLeadDirection, newFollowerDirection, false);
        SpeakerDirectionChanged?.Invoke(this, directionChangedEvent);

        // Starts as true so that a skipped write counts as success.
        var didChangeLeaderDirection = true;
        if (ShouldUpdateZaldeLioDirection(currentLeadDirection, newLeadDirection, didLeaderChangeDirection))
        {
            didChangeLeaderDirection = await SetDirectionAsync(leaderSpeaker, newLeadDirection);
        }

        var didChangeFollowerDirection = true;
        // For the follower, the user-selected flag is the inverse of the leader flag, because only
        // one speaker was chosen.
        var shouldUpdateFollower = ShouldUpdateZaldeLioDirection(currentFollowerDirection, newFollowerDirection, !didLeaderChangeDirection);
        if (shouldUpdateFollower)
        {
            didChangeFollowerDirection = await SetDirectionAsync(followerSpeaker, newFollowerDirection);
        }

        // The group is fetched again after the writes, whether they succeeded or not, so
        // SelectedSpeakerGroup reflects the device; a null item gives null here.
        SelectedSpeakerGroup = await GetSpeakerGroupAsync(speakerGroupItem);

        var didFailSpeakerDirectionChange = !didChangeLeaderDirection || !didChangeFollowerDirection;
        if (didFailSpeakerDirectionChange)
        {
            // The leader keeps its new direction only if its write succeeded, and the follower is
            // always reported at its old direction. For example, a failed leader write with a
            // successful follower write reports both old directions.
            var directionChangedResetEvent = new DirectionChangedEventArgs(didChangeLeaderDirection ? newLeadDirection : currentLeadDirection,
                currentFollowerDirection, true);
            SpeakerDirectionChanged?.Invoke(this, directionChangedResetEvent);
        }

        IsChangingDirectionStateChanged?.Invoke(this, new ChangingDirectionStateEventArgs(SelectedSpeakerGroup, false));
        // True when both writes succeeded or were skipped as unnecessary.
        return !didFailSpeakerDirectionChange;
    }

    public async Task<bool> SetSpeakerPlacementAsync(Speaker zaldeLioSpeaker, Role leaderRole)
    {
        // Role, distance and level writes go straight to the executor and do not refresh
        // SelectedSpeakerGroup.
        return await _zaldeLioExecutor.ExecuteSetRoleAsync(zaldeLioSpeaker, leaderRole);
    }

    public async Task<bool> SetDistanceAsync(Speaker zaldeLioSpeaker, double distance)
    {
        return await _zaldeLioExecutor.ExecuteSetDistanceAsync(zaldeLioSpeaker, distance);
    }

    public async Task<bool> SetLevelAsync(Speaker zaldeLioSpeaker, double level)
    {
        return await _zaldeLioExecutor.ExecuteSetLevelAsync(zaldeLioSpeaker, level);
    }

    public string GetStereoPlacementText(Role role)
    {
        // Only LeftFront and RightFront have their own text; every other role gives the generic
        // unknown string.
        return role switch
        {
            Role.LeftFront => FeatureResources.GenericLeft,
            Role.RightFront => FeatureResources.GenericRight,
            _ => FeatureResources.GeneralUnknown
        };
    }

    public async Task PrepareForBeamControlAsync(IProduct? product)
    {
        // A null product leaves all stored state unchanged.
        if (product != null)
        {
            Product = product;
            SelectedAudioPreset = await GetSelectedAudioPresetAsync(product);
            if (SelectedAudioPreset != null)
            {
                // SetSelectedSpeakerGroupAsync already assigns SelectedSpeakerGroup, so this
                // assignment stores the same value it returns.
                SelectedSpeakerGroup = await SetSelectedSpeakerGroupAsync(product, SelectedAudioPreset.SpeakerGroupId);
            }
        }
    }

    public void CleanUp()
    {
        // SpeakerGroupItem is not reset here.
        Product = null;
        SelectedSpeakerGroup = null;
        SelectedAudioPreset = null;
    }

    private bool ShouldUpdateZaldeLioDirection(ZaldeLioDirection fromDirection, ZaldeLioDirection toDirection, bool hasUserSelectedDirection)
    {
        // Skips the write when the direction is unchanged. For the speaker the user did not pick,
        // it also skips a move between two beam directions. A partner going from Narrow to Front
        // differs and starts from a non-beam direction, so it is written.
        return fromDirection != toDirection && (hasUserSelectedDirection || !IsDirectionZaldeLio90Medium(toDirection) || !IsDirectionZaldeLio90Medium(fromDirection));
    }

    private bool IsSpeakerMaster(Speaker speaker)
    {
        return speaker.Id == MasterSpeakerId;
    }

    private async Task<ZaldeLioAudioPreset?> GetSelectedAudioPresetAsync(IProduct? product)
    {
        var presets = await GetListeningPresetsAsync(product);
        // Pauses between the two device reads: the preset list and the active preset id.
        await CoolDownBetweenCallsAsync();
        return await GetSelectedListeningPresetAsync(presets, product);
    }

    private ZaldeLioDirection GetDirectionFromZaldeLio(IProduct? product, Speaker zaldeLio)
    {
        var directivity = zaldeLio.SoundDirection;
        // Only the first radiation direction is used; a missing list gives the enum default.
        var radiationDirection = zaldeLio.SoundRadiationDirection?.FirstOrDefault() ?? default;
        return ZaldeLioDirectionMapper.MapDirectivity(product, directivity, radiationDirection);
    }

    private async Task<SpeakerGroup?> GetSpeakerGroupAsync(SpeakerGroupItem? speakerGroupItem)
    {
        if (speakerGroupItem == null)
        {
            _logger.Warn("Error getting speakerGroup - speakerGroupItem is null");
            return null;
        }

        var request = speakerGroupItem.BuildGetRequest();
        if (request == null)
        {
            // With no request, nothing is sent and the group is treated as unavailable.
            return null;
        }

        BnrResponse<SpeakerGroup> response = await request.ExecuteAsync();

        // A failed response is logged and gives null, the same result as a missing item.
        if (response.IsSuccessful)
        {
            return response.Body();
        }

        _logger.Warn("Unable to retrieve speaker group info");
        return null;
    }

    private async Task CoolDownBetweenCallsAsync()
    {
        await Task.Delay(200);
    }

    private async Task<bool> SetDirectionAsync(Speaker? speaker, ZaldeLioDirection direction)
    {
        if (speaker == null)
        {
            return false;
        }

        // Omni, Wide and Narrow are sent as a directivity, with Wide sent as Medium. Every other
        // value, Unknown included, goes through the mapper and is sent as a radiation direction
        // instead.
        switch (direction)
        {
            case ZaldeLioDirection.Omni:
                return await _zaldeLioExecutor.ExecuteSetDirectionAsync(speaker, Directivity.Omni);
            case ZaldeLioDirection.Wide:
                return await _zaldeLioExecutor.ExecuteSetDirectionAsync(speaker, Directivity.Medium);
            case ZaldeLioDirection.Narrow:
                return await _zaldeLioExecutor.ExecuteSetDirectionAsync(speaker, Directivity.Narrow);
            default:
                var radiationDirection = ZaldeLioDirectionMapper.MapDirectionToRadiationDirection(direction);
                return await _zaldeLioExecutor.ExecuteSetDirectionAsync(speaker, radiationDirection);
        }
    }

    /// <summary>
    /// Works out the partner's direction after the other speaker changes. Omni, Wide and Narrow are
    /// copied as they are. A beam direction leaves the partner's own beam direction alone, or sets
    /// Front if the partner was not on a beam. For example, leader set to LeftFront with the follower
    /// on Narrow gives Front, and with the follower on RightBack gives RightBack.
    /// </summary>
    private ZaldeLioDirection GetSynchedDirection(ZaldeLioDirection currentSpeakerDirection, ZaldeLioDirection otherNewSpeakerDirection)
    {
        switch (otherNewSpeakerDirection)
        {
            case ZaldeLioDirection.Omni:
            case ZaldeLioDirection.Wide:
            case ZaldeLioDirection.Narrow:
                return otherNewSpeakerDirection;
        }

        // Any current direction that is not a beam, including Unknown, falls back to Front.
        if (!IsDirectionZaldeLio90Medium(currentSpeakerDirection))
        {
            return ZaldeLioDirection.Front;
        }

        return currentSpeakerDirection;
    }

    /// <summary>
    /// True only for the five beam directions Front, LeftFront, RightFront, LeftBack and RightBack;
    /// Omni, Wide, Narrow and Unknown give false.
    /// </summary>
    private bool IsDirectionZaldeLio90Medium(ZaldeLioDirection direction)
    {
        return direction switch
        {
            ZaldeLioDirection.Front or ZaldeLioDirection.LeftFront or ZaldeLioDirection.RightFront or ZaldeLioDirection.LeftBack or ZaldeLioDirection.RightBack => true,
            _ => false
        };
    }
}
