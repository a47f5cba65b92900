/*
 * Turns a device's automatic anonymous log reporting and debug logging on or off, and starts
 * manual log uploads, through a BNR protocol API. Each public method first reads a fresh log
 * reporting profile with GetLogReportingInfoAsync, then builds a request from that profile and
 * runs it. The outcome comes back as a bool instead of an exception. A manual upload can also poll
 * the profile until the upload leaves its Preparing or Submitting state, or until a timeout runs
 * out.
 */
using System;
using System.Threading.Tasks;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Device.Profiles.LogReporting;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers
{
    public class DratedexLoggingManager : IProductLoggingManager
    {
        readonly BnrProtocolApi _bnrApi;
        static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexLoggingManager");

        public DratedexLoggingManager(BnrProtocolApi bnrApi)
        {
            _bnrApi = bnrApi;
        }

        public async Task<bool> SetAutomaticAnonymousLogReportingAsync(bool enabled)
        {
            var logInfo = await GetLogReportingInfoAsync(_bnrApi);
            // Both setters need both settings to be in the profile, even though each one changes
            // only one of them. If either is missing, the method returns false and sends no
            // request.
            if (logInfo?.AutomaticAnonymousLogReporting == null || logInfo.DebugLogging == null) return false;

            var request = logInfo.AutomaticAnonymousLogReporting.BuildModifyRequest(enabled);
            if (request == null) return false;
            var result = await request.ExecuteAsync();
            return result.IsSuccessful;
        }

        public async Task<bool> SetDebugLoggingAsync(bool enabled)
        {
            var logInfo = await GetLogReportingInfoAsync(_bnrApi);
            // This check matches the one in SetAutomaticAnonymousLogReportingAsync, so a missing
            // anonymous-reporting setting also blocks debug logging changes.
            if (logInfo?.AutomaticAnonymousLogReporting == null || logInfo.DebugLogging == null) return false;

            var request = logInfo.DebugLogging.BuildModifyRequest(enabled);
            if (request == null) return false;
            var result = await request.ExecuteAsync();
            return result.IsSuccessful;
        }

        public async Task<bool> StartManualLogUploadAsync(string sessionKey, string comments = null, TimeSpan? waitForCompletionTimeout = null)
        {
            var logInfo = await GetLogReportingInfoAsync(_bnrApi);
            if (logInfo?.ManualLogReporting == null)
            {
                return false;
            }

            var request = logInfo.ManualLogReporting.GetStartManualLogReportingRequest(sessionKey, null, comments);
            if (request == null)
            {
                return false;
            }

            var res = await request.ExecuteAsync().ConfigureAwait(false);
            if (!res.IsSuccessful)
            {
                _logger.Info($"Failed to start manual log reporting: {res.Error?.ToLogString()}");
            }
            else if (waitForCompletionTimeout != null)
            {
                _logger.Info($"Waiting for manual upload completion for up to : {waitForCompletionTimeout}");
                // With a 5 s timeout there are about ten 500 ms polls, plus the time each profile
                // read takes. A failed read gives a null state, which is neither Preparing nor
                // Submitting, so the wait ends early.
                var waitUntil = DateTime.UtcNow + waitForCompletionTimeout.Value;
                while (DateTime.UtcNow < waitUntil)
                {
                    await Task.Delay(500);
                    var profile = await GetLogReportingInfoAsync(_bnrApi);
                    // Keep waiting until we see a state other than submitting/preparing, otherwise stop waiting
                    if (profile?.ManualLogReporting?.State != State.Preparing && profile?.ManualLogReporting?.State != State.Submitting)
                    {
                        _logger.Info($"Breaking wait for upload completion, observed state: {profile?.ManualLogReporting?.State}");
                        break;
                    }
                }
            }
            // Only the start request decides this result. Reaching the timeout, or ending in any
            // final upload state, does not change it.
            return res.IsSuccessful;
        }

        /// <summary>
        /// Helper method to get and validate log reporting info
        /// </summary>
        /// <param name="bnrProtocolApi">BNR protocol API instance</param>
        /// <returns>Log reporting info if successful, null otherwise</returns>
        async Task<LogReportingInfo> GetLogReportingInfoAsync(BnrProtocolApi bnrProtocolApi)
        {
            // A missing API or device API gives a null request, which is handled the same as
            // having no profile.
            var request = bnrProtocolApi?.DeviceApi?.GetLogReportingProfile();
            if (request == null)
            {
                return null;
            }

            var response = await request.ExecuteAsync().ConfigureAwait(false);
            if (!response.IsSuccessful)
            {
                var msg = $"Could not get log reporting profile from {bnrProtocolApi}";
                // The error's own BnrException is used first, then a converted error. A generic
                // exception carrying the message is built only when the response has no error.
                Exception ex = response.Error != null ? response.Error.BnrException ?? response.Error.AsBnrException() : new Exception(msg);
                _logger.Error(ex, msg);
                return null;
            }

            var profile = response.Body();
            // The LogReporting section may itself be null, so callers check its members with
            // null-conditionals.
            return profile.LogReporting;
        }
    }
}
