/*
 * Writes streaming-service and cloud credentials, and Wi-Fi network passwords, onto a connected
 * product, and reads back its credential and cloud-connection state. Each write asks the product
 * for a credential platform profile and opens a security session through its security API. It then
 * either creates a new account or modifies the first existing one, with retries on the write
 * request. Deezer and TuneIn credentials first poll the network settings profile until the portal
 * reports Ok, timed with the injected clock. The public set, modify and cloud-connection methods
 * all route through one private SetCredentialInProductAsync and differ only in the two flags they
 * pass.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Profiles.Credential;
using OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;
using OneApp.Dratedex.Api.Device.Profiles.Network;
using OneApp.Dratedex.Api.Device.Profiles.Network.Service;
using OneApp.Dratedex.Api.Security;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using Platform = OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms.Platform;

namespace OneApp.Dratedex.Managers
{
    [SuppressMessage("SonarLint", "S2139")]
    public class ProductSecurity : IProductSecurity
    {
        /// <summary>
        /// One logger shared by all instances of the class.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductSecurity");

        /// <summary>
        /// These three values must stay lowercase: the switch in SetCredentialInProductAsync
        /// matches them against the lowercased service name, so a capital letter here would never
        /// match.
        /// </summary>
        private const string ServiceTypeDeezer = "deezer";
        private const string ServiceTypeTuneIn = "tunein";
        private const string ServiceTypeRalvinexCloud = "ralvinexcloud";
        private readonly ISystemClock _systemClock;

        /// <summary>
        /// Upper bound on how long SetCredentialInProductAsync waits for the portal status to
        /// become Ok. It is settable, so callers or tests can shorten it.
        /// </summary>
        public TimeSpan ServiceReadyTimeout { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Pause between network settings polls. With the defaults, 5 s / 0.5 s gives about ten
        /// re-reads before the timeout is hit, fewer if each request itself takes time.
        /// </summary>
        public TimeSpan ServiceReadyNotReadyDelay { get; set; } = TimeSpan.FromMilliseconds(500);


        public ProductSecurity(ISystemClock systemClock)
        {
            // The clock is used only to measure the readiness wait, so a test clock can drive the
            // timeout without real waiting.
            _systemClock = systemClock.ThrowIfParameterIsNull(nameof(systemClock));
        }


        #region Public interface methods

        public Task<ProductCredentialsAssignmentResult> SetCredentialInProductAsync(IProduct product, Credential credentials)
        {
            // No modifications allowed: if the product already holds any account for this service,
            // the result is AlreadyAssigned, whatever its username.
            return SetCredentialInProductAsync(product, credentials, false, false);
        }

        public Task<ProductCredentialsAssignmentResult> ModifyCredentialInProductAsync(IProduct product, Credential credentials)
        {
            // Modifications are allowed, but an existing account with the same username and no
            // token is still left untouched and reported as AlreadyAssigned.
            return SetCredentialInProductAsync(product, credentials, true, false);
        }

        public async Task<ProductCredentialsInfo> GetCredentialsInfoAsync(IProduct product)
        {
            // Null-conditional chain: a null product, protocol API or device API gives a null
            // request, and the method returns null without contacting the product.
            BnrRequest<CredentialProfile> requestCredentials = product?.GetBnrProduct()?.DeviceApi?.GetCredentialsProfile();
            if (requestCredentials != null)
            {
                BnrResponse<CredentialProfile> response = await requestCredentials.ExecuteAsync();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($@"Failed to obtain credentials profile from {product}. Error is {response.Error?.ToLogString()}");
                    // A failed request also yields null, so callers cannot tell "unsupported" from
                    // "request failed" by the return value.
                    return null;
                }

                return new ProductCredentialsInfo(response.Body());
            }

            return null;
        }

        public async Task<bool> SetCloudConnectionAsync(IProduct product, string cloudBaseUrl, string productAccessToken)
        {
            // The mixed-case service name still reaches the ralvinexcloud case, because the switch
            // lowercases it. A token is always set, so the token variants of the create and modify
            // requests are used.
            var credentials = new Credential { Service = "ralvinexCloud", Username = cloudBaseUrl, Passphrase = "dummy", Token = productAccessToken };
            // Both flags are true, so an existing cloud account is always rewritten, even when its
            // username already equals the base URL.
            ProductCredentialsAssignmentResult result = await SetCredentialInProductAsync(product, credentials, true, true);
            // Failed and Unknown both map to false.
            return result == ProductCredentialsAssignmentResult.AlreadyAssigned || result == ProductCredentialsAssignmentResult.Assigned;
        }

        public async Task<ProductCloudConnectionStatus> GetCloudConnectionStatusAsync(IProduct product, string expectedCloudBaseUrl)
        {
            BnrProtocolApi bnrProduct = product.GetBnrProduct();
            var expectedUserName = expectedCloudBaseUrl;

            // The base URL is stored on the product as the account username, which is why it is
            // compared with the expected URL below.
            BnrRequest<RalvinexCloud> requestRalvinexCloud = bnrProduct.DeviceApi?.GetRalvinexCloudCredentials();
            if (requestRalvinexCloud != null)
            {
                BnrResponse<RalvinexCloud> response = await requestRalvinexCloud.ExecuteAsync();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Unable to query the beocloud credentials profile:{response?.Error?.ToLogString()}");
                    return ProductCloudConnectionStatus.Unknown;
                }

                // Only the first account of the profile is examined. An empty or missing body is
                // treated the same as having no account.
                BnrAccount account = response.Body()?.FirstAccount();
                if (account==null)
                {
                    _logger.Debug(() => "No RalvinexCloud account in beocloud credential profile");
                    return ProductCloudConnectionStatus.NotConnected;
                }

                string actualUsername = account.Username;
                // The account is Connected only if its username equals the expected base URL,
                // compared without case. A different username means ConnectedToOtherCloud, not NotConnected.
                // A null expected URL throws here.
                return expectedUserName.Equals(actualUsername,StringComparison.OrdinalIgnoreCase)
                            ? ProductCloudConnectionStatus.Connected
                            : ProductCloudConnectionStatus.ConnectedToOtherCloud;
            }

            return ProductCloudConnectionStatus.Unknown;
        }

        public async Task<ProductCredentialsAssignmentResult> SetWifiCredentialsAsync(BnrProtocolApi bnrProtocolApi, WirelessNetwork network, string password)
        {
            // The session is opened before the request is built, because BuildModifyRequest needs
            // it to protect the password.
            IRalvinexSecuritySession ralvinexSecuritySession = await TryCreateRalvinexSecuritySessionAsync(bnrProtocolApi);
            if (ralvinexSecuritySession == null)
            {
                _logger.Warn($"Unable to establish a security session to {bnrProtocolApi}");
                return ProductCredentialsAssignmentResult.Failed;
            }

            BnrRequest<Networks> requestModifyNetwork = network.BuildModifyRequest(password, ralvinexSecuritySession);
            if (requestModifyNetwork != null)
            {
                // ConfigureAwait(false) here means the rest of the method may continue off the
                // caller's context, unlike the other awaits in this class.
                BnrResponse<Networks> response = await requestModifyNetwork.ExecuteAsync().ConfigureAwait(false);
                if (!response.IsSuccessful)
                {
                    // For products that can join Wi-Fi automatically, a failed modify reply is
                    // reported as Unknown rather than Failed, and nothing is logged.
                    if (bnrProtocolApi.ProductType?.Capabilities.SetupCapabilities.SupportsWifiAutoConnection == true)
                    {
                        return ProductCredentialsAssignmentResult.Unknown;
                    }
                    _logger.Warn($"Failed to set credentials for {network.Ssid} on {bnrProtocolApi}");
                    return ProductCredentialsAssignmentResult.Failed;
                }

                return ProductCredentialsAssignmentResult.Assigned;
            }

            // A null modify request also gives Unknown rather than Failed.
            return ProductCredentialsAssignmentResult.Unknown;
        }

        #endregion
        #region Helper methods
        /// <summary>
        /// A token that is null, empty or whitespace selects the plain username/passphrase request.
        /// Otherwise the token request carries all three values.
        /// </summary>
        private static BnrRequest<BnrAccount> BuildModifyRequest(BnrAccount account, IRalvinexSecuritySession security, Credential credentials)
        {
            if (!string.IsNullOrWhiteSpace(credentials.Token))
            {
                return account.BuildModifyTokenRequest(security, credentials.Username, credentials.Passphrase, credentials.Token);
            }

            return account.BuildModifyRequest(security, credentials.Username, credentials.Passphrase);
        }

        /// <summary>
        /// Same token rule as BuildModifyRequest, but it adds a new account to the platform instead
        /// of changing an existing one.
        /// </summary>
        private static BnrRequest<BnrAccount> BuildCreateRequest(Platform platform, IRalvinexSecuritySession security, Credential credentials)
        {
            if (!string.IsNullOrWhiteSpace(credentials.Token))
            {
                return platform.BuildCreateTokenRequest(security, credentials.Username, credentials.Passphrase, credentials.Token);
            }

            return platform.BuildCreateRequest(security, credentials.Username, credentials.Passphrase);
        }

        /// <summary>
        /// Any missing level (profile, status block or portal entry) counts as not ready, so a null
        /// profile keeps the polling loop going until the timeout.
        /// </summary>
        private static bool IsNetworkStatusValidForInteractingWithCredentials(NetworkSettingsProfile service)
        {
            return service?.NetworkStatus?.RalvinexPortal?.Status == NetworkServiceStatus.Ok;
        }

        /// <summary>
        /// A failed request is turned into null instead of an exception, so both the polling loop
        /// and the later null check handle it.
        /// </summary>
        private static async Task<NetworkSettingsProfile> GetNetworkServiceForCredentialsAsync(BnrRequest<NetworkSettingsProfile> networkServiceRequest)
        {
            BnrResponse<NetworkSettingsProfile> responseService = await networkServiceRequest.ExecuteAsync();
            if (!responseService.IsSuccessful)
            {
                return null;
            }

            return responseService.Body();
        }

        private static bool CredentialRequiresRalvinexPortal(Credential credential)
        {
            // Only Deezer and TuneIn wait on the portal status. A null Service throws here, before
            // any other work.
            return credential.Service.Equals(ServiceTypeDeezer, StringComparison.OrdinalIgnoreCase) 
                || credential.Service.Equals(ServiceTypeTuneIn, StringComparison.OrdinalIgnoreCase);
        }


        #endregion
        #region Helper methods

        /// <summary>
        /// allowModifications decides whether an existing account may be changed at all.
        /// forceOverwrite skips the same-username shortcut. Unknown is returned only when the
        /// device API offers no network settings request.
        /// </summary>
        private async Task<ProductCredentialsAssignmentResult> SetCredentialInProductAsync(IProduct product, Credential credentials, bool allowModifications, bool forceOverwrite)
        {
            BnrProtocolApi bnrProtocolApi = product.GetBnrProduct();
            BnrRequest<NetworkSettingsProfile> networkServiceRequest = bnrProtocolApi.DeviceApi?.GetNetworkSettingsProfile();

            if (networkServiceRequest != null)
            {
                // The profile is always read once, even for services that do not wait on the
                // portal, because the null check below and the Deezer expiry check both use it.
                NetworkSettingsProfile networkService = await GetNetworkServiceForCredentialsAsync(networkServiceRequest);

                if (CredentialRequiresRalvinexPortal(credentials))
                {
                    DateTime startedTime = _systemClock.UtcNow;
                    // Example: started at T and not ready at T+5.2 s, the elapsed 5.2 s exceeds 5
                    // s and the result is Failed. At exactly 5 s the strict comparison allows one
                    // more delay and re-read.
                    while (!IsNetworkStatusValidForInteractingWithCredentials(networkService))
                    {
                        DateTime now = _systemClock.UtcNow;
                        if ( now.Subtract(startedTime) > ServiceReadyTimeout )
                        {
                            _logger.Warn($"Unable to obtain valid networkstatus from product {product}. {networkService?.NetworkStatus?.RalvinexPortal}, {networkService?.NetworkStatus?.TuneIn}, {networkService?.NetworkStatus?.Deezer}");
                            return ProductCredentialsAssignmentResult.Failed;
                        }

                        await Task.Delay(this.ServiceReadyNotReadyDelay);
                        networkService = await GetNetworkServiceForCredentialsAsync(networkServiceRequest);
                    }
                }

                // Reached for services without a portal wait whose single read failed, since after
                // a successful wait the profile is never null.
                if (networkService == null)
                {
                    _logger.Warn("Network service returned null");
                    return ProductCredentialsAssignmentResult.Failed;
                }

                bool forceUserCredentialModification = false;
                Platform platform = null;
                // Only deezer and ralvinexcloud set a platform. Any other service, tunein
                // included, leaves platform null and ends as Failed at the check below.
                switch (credentials.Service.ToLowerInvariant())
                {
                    case ServiceTypeDeezer:
                    {
                        // No null-conditional here: the null check on DeviceApi earlier already
                        // returned Unknown if it were missing.
                        BnrRequest<Deezer> requestDeezer = bnrProtocolApi.DeviceApi.GetDeezerCredentials();
                        if (requestDeezer != null)
                        {
                            BnrResponse<Deezer> responseDeezer = await requestDeezer.ExecuteAsync();
                            if (!responseDeezer.IsSuccessful)
                            {
                                _logger.Warn($"Failed to obtain {credentials.Service} profile from {product}. Error is {responseDeezer.Error?.ToLogString()}");
                                return ProductCredentialsAssignmentResult.Failed;
                            }
                            
                            platform = responseDeezer.Body();
                            // An expired Deezer account makes the modify path skip the
                            // same-username shortcut, so the stored credentials are rewritten even
                            // when the username matches.
                            forceUserCredentialModification = networkService.NetworkStatus?.Deezer?.Status == NetworkServiceStatus.AccountExpired;
                        }

                        break;
                    }
                    case ServiceTypeRalvinexCloud:
                    {
                        BnrRequest<RalvinexCloud> requestRalvinexCloud = bnrProtocolApi.DeviceApi.GetRalvinexCloudCredentials();
                        if (requestRalvinexCloud != null)
                        {
                            BnrResponse<RalvinexCloud> responseRalvinexCloud = await requestRalvinexCloud.ExecuteAsync();
                            if (!responseRalvinexCloud.IsSuccessful)
                            {
                                _logger.Warn($"Failed to obtain {credentials.Service} profile from {product}. Error is {responseRalvinexCloud.Error?.ToLogString()}");
                                return ProductCredentialsAssignmentResult.Failed;
                            }

                            platform = responseRalvinexCloud.Body();
                        }

                        break;
                    }
                }
                
                // Also reached when the device API returns no request for the chosen service.
                if (platform == null)
                {
                    _logger.Warn($"Unable to find the credentials platform for {credentials.Service.ToLowerInvariant()} on {product}");
                    return ProductCredentialsAssignmentResult.Failed;
                }

                IRalvinexSecuritySession ralvinexSecuritySession = await TryCreateRalvinexSecuritySessionAsync(bnrProtocolApi);
                if (ralvinexSecuritySession == null)
                {
                    _logger.Warn($"Unable to establish a security session to {product}");
                    return ProductCredentialsAssignmentResult.Failed;
                }

                // Only the first account is considered. Whether it exists decides between
                // modifying and creating.
                BnrAccount account = platform.FirstAccount();
                if (account != null)
                {
                    // First check if new credentials are different
                    if (!allowModifications)
                    {
                        return ProductCredentialsAssignmentResult.AlreadyAssigned;
                    }

                    if (!forceUserCredentialModification)
                    {
                        // All three conditions must hold to skip the write: same username ignoring
                        // case, no forced overwrite, and no token. Any token always forces a
                        // modify.
                        if (account.Username?.Equals(credentials.Username, StringComparison.OrdinalIgnoreCase) == true && 
                            !forceOverwrite &&
                            string.IsNullOrWhiteSpace(credentials.Token))
                        {
                            _logger.Info($"Product {product} already has non-expired credentials for {credentials.Username} on {credentials.Service}");
                            return ProductCredentialsAssignmentResult.AlreadyAssigned;
                        }
                    }
                    _logger.Info($"Attempting to modify existing {credentials.Service} credential on product {product}");

                    BnrResponse<BnrAccount> responseModifyAccount = await BuildModifyRequest(account, ralvinexSecuritySession, credentials).ExecuteAsync(3, 300, true);
                    if (!responseModifyAccount.IsSuccessful)
                    {
                        _logger.Error($"Failed to modify {credentials.Service} credentials from product. Reply was {responseModifyAccount?.Error?.ToLogString()}");
                        return ProductCredentialsAssignmentResult.Failed;
                    }

                    _logger.Info($"Existing {credentials.Service} credentials modified on product.");
                    return ProductCredentialsAssignmentResult.Assigned;
                }

                _logger.Info($"Storing new credentials for {credentials.Service}, account {credentials.Username} on product {product}");


                BnrResponse<BnrAccount> responseCreateAccount = await BuildCreateRequest(platform, ralvinexSecuritySession, credentials).ExecuteAsync(3, 300, true);
                bool success = responseCreateAccount.IsSuccessful;
                // Both outcomes are logged at Info, with the error text appended when there is
                // one.
                _logger.Info($"{(success?"Successfully" : "Unsuccessfully")} stored new {credentials.Service} credentials on product {product} {responseCreateAccount.Error?.ToLogString()}"  );
                return success ? ProductCredentialsAssignmentResult.Assigned : ProductCredentialsAssignmentResult.Failed;
            }

            return ProductCredentialsAssignmentResult.Unknown;
        }

        /// <summary>
        /// Returns null when the protocol API has no security API or when session creation throws
        /// one of the two caught types. Any other exception reaches the caller.
        /// </summary>
        private async Task<IRalvinexSecuritySession> TryCreateRalvinexSecuritySessionAsync(BnrProtocolApi bnrProtocolApi)
        {
            try
            {
                SecurityApi securityApi = bnrProtocolApi.SecurityApi;
                if (securityApi != null)
                {
                    return await securityApi.CreateSecuritySessionAsync();
                }
            }
            catch (ArgumentException e)
            {
                // ArgumentNullException derives from ArgumentException, so it is also caught here.
                _logger.Warn($"Could not establish security session due to argument exception. This could be caused by a simulator: {e.Message}");
            }
            catch (InvalidOperationException e)
            {
                // ObjectDisposedException derives from InvalidOperationException and is caught by
                // this handler too.
                _logger.Warn($"Could not establish security session due to invalid operation. This could be caused by a simulator: {e.Message}");
            }
            return null;
        }
        #endregion
    }
}
