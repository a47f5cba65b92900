/*
 * Reads and writes the product's projector mode through the projector part of the product API,
 * converting between the app's string-based ProjectorSetting model and the typed client settings.
 * Reads turn the connection type and projector ID into strings and copy the serial device server
 * host and port. Writes parse those strings back, require a numeric port only when an address is
 * given, and report success as a bool. GetProjectorConnectionTypes lists the names a caller may
 * pass back as connectionType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Mozart.Client;
using OneApp.Mozart.Client.Models.Projector;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Projector;
using OneApp.Logging;

namespace OneApp.Mozart.Managers.Setup
{
    internal class MozartProjectorManager : IProductProjectorManager
    {
        static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartProjectorManager));
        MozartApi _mozartApi;

        public MozartProjectorManager(MozartApi mozartApi)
        {
            _mozartApi = mozartApi;
        }

        public async Task<ProjectorSetting> GetProjectorSettingAsync()
        {
            var settings = await _mozartApi.ProjectorApi.GetProjectorModeSettingsAsync();
            if (settings.IsSuccessful)
            {
                return new ProjectorSetting
                {
                    ConnectionType = settings.Result.ConnectionType.ToString(),
                    ProjectorId = settings.Result.ProjectorId.ToString(),
                    ServerSetting = new ProjectorServerSetting
                    {
                        IpAddress = settings.Result.SerialDeviceServerSettings?.Hostname,
                        Port = settings.Result.SerialDeviceServerSettings?.Port
                    }
                };
            }

            // On failure callers get an empty setting rather than null.
            _logger.Warn("Unable to retrieve projector settings");
            return new  ProjectorSetting();
        }

        public async Task<bool> GetProjectorModeEnabledAsync()
        {
            var enabledResponse = await _mozartApi.ProjectorApi.GetProjectorModeEnabledAsync();
            // False covers a null response, a failed call and a missing result, so callers can't
            // tell "disabled" from "unknown".
            return enabledResponse != null && enabledResponse.IsSuccessful && enabledResponse.Result != null && enabledResponse.Result.Enable;
        }

        public async Task<bool> SetProjectorModeEnabledAsync(bool enabled)
        {
            var setEnabledResponse = await _mozartApi.ProjectorApi.SetProjectorModeEnabledAsync(enabled);
            return setEnabledResponse.IsSuccessful;
        }

        public async Task<bool> UpdateProjectorSettingsAsync(string connectionType, string projectorId,  string ipaddress, string port)
        {
            MozartProjectorSettingsConnectionType mozartConnectionType;
            // The string must match a name of the connection type enum, as listed by
            // GetProjectorConnectionTypes. When it doesn't, TryParse yields the enum's default
            // value and the request is still sent.
            Enum.TryParse(connectionType, out mozartConnectionType);

            var settings = new MozartProjectorSettings
            {
                ConnectionType = mozartConnectionType,
                ProjectorId = projectorId,
                SerialDeviceServerSettings = new MozartSerialDeviceServerSettings()
            };
            // Without an address the port is ignored and an empty server settings object is sent.
            // With an address, the port must parse as an int: "23" passes, while "" or "abc"
            // returns false before any request is made.
            if (!string.IsNullOrEmpty(ipaddress))
            {
                int parsedPort;
                if (!int.TryParse(port, out parsedPort))
                {
                    _logger.Warn("Invalid projector port");
                    return false;
                }
                settings.SerialDeviceServerSettings = new MozartSerialDeviceServerSettings
                {
                    Hostname = ipaddress,
                    Port = parsedPort
                };
            }

            var setSettingsResponse = await _mozartApi.ProjectorApi.SetProjectorModeSettingsAsync(settings);
            return setSettingsResponse.IsSuccessful;
        }

        public List<string> GetProjectorConnectionTypes()
        {
            return Enum.GetValues(typeof(MozartProjectorSettingsConnectionType))
                .Cast<MozartProjectorSettingsConnectionType>()
                .Select(s => s.ToString())
                .ToList();
        }
    }
}
