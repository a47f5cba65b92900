/*
 * Stands in as a speaker-group manager with no working speaker-group features. Every interface
 * member returns the task that DebugTask.ShouldNotBeCalledAsync builds from a fixed fallback
 * value, and no state is kept between calls. Reads fall back to empty objects or lists and writes
 * fall back to false. CreateSpeakerGroupItemAsync falls back to null, so callers get no created
 * group.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableSpeakerGroupManager : IProductSpeakerGroupManager
{
    public UnavailableSpeakerGroupManager()
    {
        // The null-conditional invoke avoids a NullReferenceException while the event has no
        // handlers; the payload is built from null, null and false.
        this.SpeakerGroupChanged?.Invoke(this, new SpeakerGroupInfo(null, null, false));
    }

    /// <summary>
    /// Outside the constructor, nothing in this class raises the event, so subscribers get no
    /// speaker-group updates from it.
    /// </summary>
    public event System.EventHandler<SpeakerGroupInfo> SpeakerGroupChanged;

    public Task<SpeakerGroup> GetRawSpeakerGroupAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerGroup());
    }

    public Task<bool> SetRawSpeakerGroupAsync(SpeakerGroup speakerGroup)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<SpeakerGroup> CreateSpeakerGroupItemAsync(SpeakerGroup mozartSpeakerGroup)
    {
        // Unlike the other readers, this returns null rather than an empty SpeakerGroup, so
        // callers must null-check the result.
        return DebugTask.ShouldNotBeCalledAsync<SpeakerGroup>(null);
    }

    public Task<SpeakerGroupInfo> GetActiveSpeakerGroupAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerGroupInfo());
    }

    public Task<SpeakerGroup> GetSpeakerGroupItemAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerGroup());
    }

    public Task<System.Collections.Generic.List<SpeakerGroupInfo>> GetSpeakerGroupsAsync()
    {
        // A new empty list is made on each call, so a caller that changes it does not affect later
        // results.
        return DebugTask.ShouldNotBeCalledAsync(new System.Collections.Generic.List<SpeakerGroupInfo>());
    }

    public Task<System.Collections.Generic.List<SpeakerGroupMemberRole>> GetSupportedSpeakerRolesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new System.Collections.Generic.List<SpeakerGroupMemberRole>());
    }

    public Task<bool> SetActiveSpeakerGroupAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdateSpeakerGroupItemAsync(string id, SpeakerItem item)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdateSpeakerGroupItemListAsync(string id, System.Collections.Generic.IEnumerable<SpeakerItem> item)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> DeleteSpeakerGroupAsync(string soundStageId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<SpeakerGroup> UpdateSpeakerRoleOnSpeakerGroupAsync(SpeakerGroup speakerGroup, string speakerGroupId, string speakerId, string role)
    {
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerGroup());
    }

    public Task<bool> SetSpeakerPresetOnActiveGroupAsync(int speakerPreset)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
