/*
 * Makes sure the device's terms-and-conditions acknowledgement ends up in the Accepted state. It
 * reads the profile through DeviceApi and returns true straight away if the profile is already
 * accepted; otherwise it builds a modify request that sets Accepted and runs it. A missing
 * request, an unsuccessful read, a missing acknowledgement, a modify result with IsSuccessful
 * false, or an exception all give false. Only the failed modify and the exception are logged.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Types;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using Acknowledgement = OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions.Acknowledgement;

namespace OneApp.Dratedex.Managers.Terms
{
    public class DratedexTermsManager : IProductTermsManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexTermsManager");

        private readonly DeviceApi _deviceApi;

        public DratedexTermsManager(DeviceApi deviceApi)
        {
            _deviceApi = deviceApi.ThrowIfParameterIsNull(nameof(deviceApi));
        }
        public async Task<bool> UpdateTermsAndConditionsAsync()
        {
            try
            {
                // When _deviceApi or the request it builds is null, the method returns false
                // before any call goes out.
                var request = _deviceApi?.GetTermsAndConditionsProfile();
                if (request is null) return false;
                var response = await request.ExecuteAsync();
                if (response?.IsSuccessful == true)
                {
                    var termsObject = response.Body();
                    // An acknowledgement that is already Accepted returns early, so no write is
                    // sent. A null anywhere in this chain does not match Accepted and falls
                    // through to the modify step.
                    if (termsObject?.TermsAndConditionsInfo?.Acknowledgement?.State == AcknowledgementState.Accepted)
                        return true;
                    // When the profile has no acknowledgement object, modifyRequest is null and
                    // the method gives up with false.
                    var modifyRequest = termsObject?.TermsAndConditionsInfo?.Acknowledgement?.BuildModifyRequest(AcknowledgementState.Accepted);
                    if (modifyRequest is null) return false;
                    var modifyResponse = await modifyRequest.ExecuteAsync();
                    switch (modifyResponse)
                    {
                        case { IsSuccessful: false }:
                            _logger.Warn($"Error try to modify Acknowledgement on product {modifyResponse?.Error}");
                            return false;
                        // A null modifyResponse falls through to here and counts as success, since only
                        // an explicit IsSuccessful false is treated as failure.
                        default:
                            return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the read, Body() or the modify all end here and then reach the
                // final return false.
                _logger.Warn(e, $"Error retrieving terms and conditions info for");
            }

            // Also reached when the profile read itself was not successful.
            return false;
        }
    }
}
