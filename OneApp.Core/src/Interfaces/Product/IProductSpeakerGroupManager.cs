/*
 * Manages speaker groups keyed by string ids. It returns summaries as SpeakerGroupInfo and full
 * groups as SpeakerGroup. It can create, update, delete and activate groups, and raises
 * SpeakerGroupChanged with the affected group's info.
 */
using OneApp.Core.Models.Product.ListeningPosition;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSpeakerGroupManager
    {
        event EventHandler<SpeakerGroupInfo> SpeakerGroupChanged;

        Task<List<SpeakerGroupInfo>> GetSpeakerGroupsAsync();

        Task<SpeakerGroup> GetSpeakerGroupItemAsync(string id);

        /// <summary>
        /// Reads and writes the whole SpeakerGroup object, whereas the item methods change single
        /// speakers inside a group.
        /// </summary>
        Task<SpeakerGroup> GetRawSpeakerGroupAsync(string id);

        Task<bool> SetRawSpeakerGroupAsync(SpeakerGroup speakerGroup);

        Task<bool> UpdateSpeakerGroupItemAsync(string speakerGroupGuidAsString, SpeakerItem item);

        Task<bool> UpdateSpeakerGroupItemListAsync(string speakerGroupGuidAsString, IEnumerable<SpeakerItem> items);

        Task<SpeakerGroup> CreateSpeakerGroupItemAsync(SpeakerGroup mozartSpeakerGroup);

        Task<bool> SetActiveSpeakerGroupAsync(string id);

        Task<SpeakerGroupInfo> GetActiveSpeakerGroupAsync();

        Task<List<SpeakerGroupMemberRole>> GetSupportedSpeakerRolesAsync();

        Task<bool> DeleteSpeakerGroupAsync(string soundStageId);

        /// <summary>
        /// Returns the resulting group after changing one speaker's role.
        /// </summary>
        Task<SpeakerGroup> UpdateSpeakerRoleOnSpeakerGroupAsync(SpeakerGroup speakerGroup, string speakerGroupId, string speakerId, string role);

        Task<bool> SetSpeakerPresetOnActiveGroupAsync(int result);
     }
}
