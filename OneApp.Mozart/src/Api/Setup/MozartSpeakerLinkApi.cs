using OneApp.Mozart.Api.Setup.Models;

namespace OneApp.Mozart.Api.Setup
{
    /// <summary>
    /// Thin wrapper over the speakerlink endpoints. Every call goes through the shared executor, so
    /// retry and error mapping are decided there and not per method.
    /// </summary>
    internal class MozartSpeakerLinkApi
    {
        private readonly MozartRequestExecutor _executor;

        internal MozartSpeakerLinkApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }

        /// <summary>
        /// The token is forwarded only to the protocol version request. The other calls in this
        /// class cannot be cancelled from here.
        /// </summary>
        public Task<MozartResponse<MozartSpeakerLinkProtocolVersion>> GetProtocolVersion(CancellationToken cancellationToken)
        {
            return _executor.Execute<MozartSpeakerLinkProtocolVersion>(x => x.GetSpeakerlinkProtocolVersionAsync(cancellationToken));
        }

        /// <summary>
        /// Sets speakerlink association
        /// </summary>
        /// <param name="body">Describes which speaker should be used as remote and which should be used as primary</param>
        /// <returns>Returns id of asynchronous process handling the request</returns>
        public Task<MozartResponse<MozartAsyncResult>> SetSpeakerLinkAssociationAsync(MozartSpeakerLinkAssociation body)
        {
            // The association is applied asynchronously on the speaker. Success here only means
            // the request was accepted, and the returned id must be followed to learn the outcome.
            return _executor.Execute<MozartAsyncResult>(x => x.ChangeSpeakerlinkAssociationAsync(body));
        }

        /// <summary>
        /// Gets current speakerlink association. This is the information given to the speaker when getting configured.
        /// </summary>
        /// <returns>Returns the information that was given to the speaker when it was configured.</returns>
        public Task<MozartResponse<MozartSpeakerLinkAssociation>> GetSpeakerLinkAssociationAsync()
        {
            return _executor.Execute<MozartSpeakerLinkAssociation>(api => api.GetSpeakerlinkAssociationAsync());
        }

        /// <summary>
        /// Gets peers that are seen by the speaker
        /// </summary>
        /// <returns>Returns the peers that are seen by the speaker. Maximum of 30.</returns>
        public Task<MozartResponse<ICollection<MozartSpeakerLinkPeer>>> GetPeers()
        {
            return _executor.Execute<ICollection<MozartSpeakerLinkPeer>>(api => api.GetSpeakerlinkPeersAsync());
        }

        /// <summary>
        /// Gets the current speakerlink role of the speaker
        /// </summary>
        /// <returns>Returns the role of the speaker set during configuration</returns>
        public Task<MozartResponse<MozartSpeakerLinkRole>> GetRole()
        {
            return _executor.Execute<MozartSpeakerLinkRole>(api => api.GetSpeakerlinkRoleAsync());
        }


        /// <summary>
        /// Gets the current speakerlink channel set for the speaker
        /// </summary>
        /// <returns>Returns information about the given channel setup used for speakerlink </returns>
        public Task<MozartResponse<MozartSpeakerLinkChannel>> GetChannel()
        {
            return _executor.Execute<MozartSpeakerLinkChannel>(api => api.GetSpeakerlinkChannelAsync());
        }


        /// <summary>
        /// Sets speakerlink channel. Does not write to nvm.
        /// </summary>
        public Task<MozartEmptyResponse> SetSpeakerLinkChannel(MozartSpeakerLinkChannel channel)
        {
            // The channel is not persisted, so a speaker restart falls back to the previously
            // stored channel.
            return _executor.Execute(api => api.SetSpeakerlinkChannelAsync(channel));
        }

        /// <summary>
        /// Sets a new SpeakerLink role
        /// </summary>
        /// <param name="role">The new role to set</param>
        /// <returns>Returns asynchronous process id</returns>
        public Task<MozartResponse<MozartAsyncResult>> SetSpeakerLinkRoleAsync(MozartNewSpeakerLinkRole role)
        {
            // Like the association change, this completes on the speaker later. Poll the returned
            // async id before relying on the new role.
            return _executor.Execute<MozartAsyncResult>(api => api.SetSpeakerlinkRoleAsync(role));
        }

        /// <summary>
        /// Gets the current secondaries of the speaker if it is a primary speaker
        /// </summary>
        /// <returns>Returns array of speakerlink secondaries. It this speaker is a remote, an empty array is returned</returns>
        public Task<MozartResponse<ICollection<MozartSpeakerLinkSecondary>>> GetSecondaries()
        {
            return _executor.Execute<ICollection<MozartSpeakerLinkSecondary>>(api => api.GetSpeakerlinkSecondariesAsync());
        }

        /// <summary>
        /// Gets the current speakerlink format used by the speaker
        /// </summary>
        /// <returns>Returns the speakerlink format used when configuring the speaker</returns>
        public Task<MozartResponse<MozartSpeakerLinkFormat>> GetFormat()
        {
            return _executor.Execute<MozartSpeakerLinkFormat>(api => api.GetSpeakerlinkFormatAsync());
        }

        /// <summary>
        /// Sets a new speakerlink format for the speaker
        /// </summary>
        /// <param name="format">The new format</param>
        public Task<MozartEmptyResponse> SetFormat(MozartSpeakerLinkFormat format)
        {
            return _executor.Execute(api => api.SetSpeakerlinkFormatAsync(format));
        }

        /// <summary>
        /// Gets wireless and mac information about the speaker
        /// </summary>
        /// <returns>Returns the diagnostics of a speaker</returns>
        public Task<MozartResponse<MozartSpeakerLinkDiagnostics>> GetSpeakerLinkDiagnostics()
        {
            return _executor.Execute<MozartSpeakerLinkDiagnostics>(api => api.GetSpeakerlinkDiagnosticsAsync());
        }

        /// <summary>
        /// Only the diagnostic counters are reset. Role, channel and association are untouched.
        /// </summary>
        public Task<MozartEmptyResponse> SetResetCountersAsync()
        {
            return _executor.Execute(api => api.ResetSpeakerlinkDiagnosticCountersAsync());
        }

        public Task<MozartResponse<MozartSpeakerLinkWifiChannel>> GetSpeakerlinkWifiChannelAsync()
        {
            return _executor.Execute<MozartSpeakerLinkWifiChannel>(api => api.GetSpeakerlinkWifiChannelAsync());
        }

        public Task<MozartEmptyResponse> SetSpeakerlinkWifiChannelAsync(int channel, bool locked)
        {
            // When locked is false the selection is sent as automatic, and the channel value is
            // still included alongside it.
            var body = new MozartSpeakerLinkWifiChannel
            {
                ChannelSelection = locked
                    ? MozartSpeakerLinkWifiChannelChannelSelection.Manual
                    : MozartSpeakerLinkWifiChannelChannelSelection.Automatic,
                Channel = channel
            };
            return _executor.Execute(api => api.SetSpeakerlinkWifiChannelAsync(body));
        }

        /// <summary>
        /// Wrapper for the speakerlink status endpoint, which is distinct from the diagnostics call
        /// above.
        /// </summary>
        public Task<MozartResponse<MozartSpeakerLinkStatus>> GetSpeakerLinkStatusAsync()
        {
             return _executor.Execute<MozartSpeakerLinkStatus>(api => api.GetSpeakerlinkStatusAsync());
        }
    }
}
