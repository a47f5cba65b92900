using OneApp.Mozart.Api.ListeningPosition.Models;

namespace OneApp.Mozart.Api.ListeningPosition
{
    /// <summary>
    /// Speaker group calls keyed by Guid, so id validation is the caller's responsibility.
    /// </summary>
    internal class MozartSpeakerGroupApi
    {
        private readonly MozartRequestExecutor _executor;

        internal MozartSpeakerGroupApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }

        public Task<MozartResponse<MozartSpeakerGroupList>> GetSpeakerGroups()
        {
            // Unlike the other methods in this class, the response type here is inferred from the
            // API call, not named explicitly.
            return _executor.Execute(api => api.GetSpeakergroupsAsync());
        }

        /// <summary>
        /// Gets a speaker group item.
        /// </summary>
        /// <param name="id">Speaker group ID.</param>
        /// <returns>The speaker group.</returns>
        public Task<MozartResponse<MozartSpeakerGroup>> GetSpeakerGroupItem(Guid id)
        {
            // The second argument is always true, so every lookup sends the same fixed flag with
            // the id.
            return _executor.Execute<MozartSpeakerGroup>(api => api.GetSpeakergroupAsync(id, true));
        }

        /// <summary>
        /// Modify a speaker group item.
        /// </summary>
        /// <param name="id">Speaker group ID</param>
        /// <param name="mozartSpeakerGroup">New speaker group.</param>
        public Task<MozartEmptyResponse> ModifySpeakerGroupItem(Guid id, MozartSpeakerGroup? mozartSpeakerGroup)
        {
            // The group body is nullable and is forwarded as given, so any handling of a null body
            // is left to the called API.
            return _executor.Execute(api => api.ModifySpeakergroupAsync(id, mozartSpeakerGroup));
        }

        /// <summary>
        /// Create a new speaker group.
        /// </summary>
        /// <param name="mozartSpeakerGroup">New speaker group.</param>
        public Task<MozartResponse<MozartSpeakerGroup>> CreateSpeakerGroup(MozartSpeakerGroup mozartSpeakerGroup)
        {
            return _executor.Execute<MozartSpeakerGroup>(api => api.PostSpeakergroupAsync(mozartSpeakerGroup));
        }

        /// <summary>
        /// Get the active speaker group
        /// </summary>
        /// <returns>Active speakergroup (overview version).</returns>
        public Task<MozartResponse<MozartSpeakerGroupOverview>> GetActiveSpeakerGroup()
        {
            // Returns only the overview form of the active group. Call GetSpeakerGroupItem with
            // its id to get the full group.
            return _executor.Execute<MozartSpeakerGroupOverview>(api => api.GetSpeakergroupActiveAsync());
        }

        /// <summary>
        /// Sets a speaker group to active.
        /// </summary>
        /// <param name="id">Speaker group ID.</param>
        public Task<MozartEmptyResponse> SetActiveSpeakerGroup(Guid id)
        {
            // Activation is fire-and-check. An empty response means only that the request
            // succeeded, so read the active group again to confirm.
            return _executor.Execute(api => api.PostSpeakergroupActivateAsync(id));
        }

        /// <summary>
        /// Deletes a speaker group.
        /// </summary>
        /// <param name="id">Speaker group ID.</param>
        public Task<MozartEmptyResponse> DeleteSpeakerGroupAsync(Guid id)
        {
            return _executor.Execute(api => api.DeleteSpeakergroupAsync(id));
        }

        /// <summary>
        /// Returns the supported speaker roles of a product family.
        /// </summary>
        /// <returns>Supported speaker roles of product family.</returns>
        public Task<MozartResponse<MozartSpeakerRoles>> GetSupportedSpeakerRolesAsync()
        {
            // The roles returned are those of the speaker's product family, not the roles
            // currently assigned within a group.
            return _executor.Execute(api => api.GetSupportedSpeakerRolesAsync());
        }
    }
}
