/*
 * Carries the network delay part of the settings response and passes the protocol context and path
 * on to it, so its modify builders use the settings location.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    /// <summary>
    /// Holds the settings from /RalvinexZone/System/Settings/.
    /// </summary>
    public class SystemSettings : IBnrObject
    {
        public SystemSettings()
        {
        }

        /// <summary>
        /// Has no JsonPropertyName, so its key follows the naming policy. When absent it stays
        /// null, and binding then does nothing.
        /// </summary>
        [JsonInclude]
        public SystemNetworkDelay? NetworkDelay { get; private set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            NetworkDelay?.BindBnrContext(protocolApi, path);
        }
    }
}
