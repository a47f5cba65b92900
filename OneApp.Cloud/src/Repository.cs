/*
 * Exposes the app's cloud REST API behind IRepository. Most public methods build a relative URL,
 * turn it and any body into a request through the base class's CreateRequest or ConfigureRequest,
 * send it with one of the ExecuteGet/Post/Put/DeleteRequestAsync helpers, and map the returned DTO
 * to a core model. Failure handling differs per method: some return null, some return empty
 * placeholder objects or lists, and some report IsSuccess, tuples with error text or the raw
 * response. A few calls need more than the default request. Product metadata, image packages and
 * speaker data go through an ETag caching strategy; owner pairing and material lookup by cloud id
 * add custom headers; shape configuration downloads bypass the typed helpers to read raw text or
 * bytes. Private helpers build the multipart forms used for feedback, error reports and log
 * attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Text.Json;
using System.Collections;
using System.Globalization;
using System.Security.Claims;
using Polly.Retry;
using OneApp.Logging;
using OneApp.Core.Models;
using OneApp.Cloud.Http;
using OneApp.Cloud.DTO;
using OneApp.Cloud.DTO.Ixneren;
using OneApp.Cloud.Models;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Enums;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Repositories;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ixneren;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Core.Models.DeviceAuthenticity;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Support;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;
using OneApp.Core.Models.Product.Logging;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Core.Models.Product.Projector;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Marketing;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Mobile;
using OneApp.Core.Models.DeviceInfo.Enums;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Iot;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.ProductHealthCenter.Upload;
using OneApp.Core.Models.Logging;
using OneApp.Core.Models.Product.ProductImage;
using OneApp.Core.Models.Reloved;
using Attachment = OneApp.Core.Models.Mail.Attachment;
using OneApp.Core.Data.Mail;
using OneApp.Core.Data.SoftwareUpdate;
using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.ReleaseNotes;
using OneApp.Cloud.DTO.Reloved;
using OneApp.Cloud.DTO.ReleaseNotes;
using OneApp.Cloud.DTO.Support;
using OneApp.Cloud.Http.Cache;
using OneApp.Cloud.Http.Exceptions;
using OneApp.Cloud.Http.Execution.Strategies;
using OneApp.Cloud.Mappings.Support;
using OneApp.Core.Data.ReleaseNotes;
using OneApp.Cloud.DTO.Notifications;
using OneApp.Cloud.Extensions;
using OneApp.Cloud.Models.DTO.FeatureFlags;
using OneApp.Cloud.DTO.Marketing;
using OneApp.Cloud.DTO.Location;
using OneApp.Cloud.DTO.Accounts.Impersonation;
using OneApp.Cloud.DTO.Product;
using OneApp.Cloud.DTO.Product.Shape;
using OneApp.Cloud.DTO.Product.ProductColor;
using OneApp.Cloud.DTO.Product.ToneTouch;
using OneApp.Cloud.DTO.Mobile;
using OneApp.Cloud.DTO.Media;
using OneApp.Cloud.DTO.NetRadio;
using OneApp.Cloud.DTO.Dlna;
using OneApp.Cloud.DTO.Accounts;
using OneApp.Cloud.DTO.SoftwareUpdate;
using OneApp.Cloud.Models.Context;
using OneApp.Cloud.Models.DTO.Accounts;
using OneApp.Cloud.Models.ExecutionStrategies;
using OneApp.Cloud.Models.Account;
using OneApp.Cloud.Models.Base;
using OneApp.Cloud.Models.DTO.Location;
using OneApp.Cloud.Models.DTO.FeatureFlags;
using OneApp.Cloud.Models.DTO.Mobile;
using OneApp.Cloud.Mappings.Extensions;
using OneApp.Core.Managers;
using OneApp.Cloud.DTO.Product.Logging;
using OneApp.Core.Interfaces.Media;
using OneApp.Core.Managers.ReleaseNotes;
using OneApp.Utilities;

namespace OneApp.Cloud
{
    /// <summary>
    /// Derives from RepositoryBase, which holds the HTTP executor, token storage, configuration,
    /// device info and messenger hub. This class adds endpoint-specific URL building, body shaping
    /// and result mapping. It keeps its own references to the ETag cache and device info for
    /// requests that need custom strategies or locally built bodies and form fields.
    /// </summary>
    public class Repository : RepositoryBase, IRepository
    {
        /// <summary>
        /// Because the field is static, one logger serves every instance. It records warnings for
        /// failed calls whose failure would otherwise show only as null, false or an empty object.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("Repository");
        /// <summary>
        /// Read only by CreateRequestWithETag, so only requests built there take part in ETag
        /// caching.
        /// </summary>
        private readonly IETagCache _eTagCache;
        /// <summary>
        /// Supplies the installation id, app version, build number, OS version and manufacturer
        /// used in request bodies and form fields, and is passed to the custom-header strategy.
        /// </summary>
        private readonly IDeviceInfoProvider _deviceInfoProvider;
        /// <summary>
        /// Passed, with the provider, to the custom-header pre-execution strategy used when pairing
        /// as owner.
        /// </summary>
        private readonly CoreDeviceInformation _deviceInformation;

        /// <summary>
        /// The device info provider and device information are forwarded to the base constructor
        /// and also kept here. The lazy messenger hub is passed straight to the base.
        /// </summary>
        public Repository(ICloudConfiguration cloudConfiguration, IHttpRequestExecutor httpRequestExecutor, IAccessTokenStorage accessTokenStorage,
                          CoreDeviceInformation deviceInformation, IDeviceInfoProvider deviceInfoProvider, IETagCache eTagCache, Lazy<ITinyMessengerHub> messengerHub) : base(httpRequestExecutor, accessTokenStorage, cloudConfiguration, deviceInfoProvider, deviceInformation, messengerHub)
        {
            _eTagCache = eTagCache;
            _deviceInfoProvider = deviceInfoProvider;
            _deviceInformation = deviceInformation;
        }

        /// <summary>
        /// Reads and writes go straight to the shared token storage, so a token set here is the one
        /// the next request picks up. Strategies created in this class receive the token string as
        /// it is at that moment. A later change does not reach a strategy that already exists.
        /// </summary>
        public string AccessToken
        {
            get
            {
                return AccessTokenStorage.AccessToken;
            }
            set
            {
                AccessTokenStorage.AccessToken = value;
            }
        }

        public async Task<UserInfo> GetUserAsync()
        {
            string url = $"api/v1/user";

            // The error text is passed along with the request; the result is taken from the
            // response wrapper's flags and data.
            RalvinexCloudRepositoryResponse<UserDto> result = await ExecuteGetRequestAsync<UserDto>(CreateRequest(url, "User"), $"Failed to obtain user information");
            // A not-found reply on the user endpoint is handled as an authentication problem and
            // given to the base handler together with the current token. The method then still
            // maps whatever data the response carries.
            if (result.IsNotFound)
            {
                HandleUnauthenticatedResponse(AccessToken);
            }

            return result.Data.FromDto();
        }

        public async Task<bool> RevokeAccountControlAccessCodesAsync(string pinCode)
        {
            // The pin code goes into the path without escaping, so it has to be URL-safe already.
            var url = $"api/v1/user/account/access/{pinCode}";
            Request request = CreateRequest(url, "AccountAccess");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Something went wrong deleting account access");

            // True only when the call succeeded and the body reports Result true. A successful
            // call with no body counts as false.
            return response.IsSuccess && response.Data?.Result == true;
        }

        public async Task<LoginAccessToken> LoginAsImpersonatorAsync(string pinCode)
        {
            // No body is posted; the pin code in the path is the only input to the installer
            // sign-in.
            string url = $"/api/v1/identity/authenticate/installation/{pinCode}";
            Request request = CreateRequest(url, "InstallerAuth");
            RalvinexCloudRepositoryResponse<LoginAccessTokenResultDto> response = await ExecutePostRequestAsync<LoginAccessTokenResultDto>(request, $"Something went wrong when logging in as an installer");
            LoginAccessTokenResultDto loginAccessTokenResultDto = response.Data;
            // On failure null is returned even if a body was parsed, so callers test the returned
            // token for null.
            return response.IsSuccess ? loginAccessTokenResultDto?.FromDto() : null;
        }

        public async Task<bool> DeleteAccountAsync()
        {
            var url = "api/v1/user";
            var response = await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "Account"),
                $"The http call detected a deleted account. Should automatically sign out of this session");

            // The answer comes only from the body's Result flag. A missing body or flag gives
            // false whatever the status was.
            return response.Data?.Result ?? false;
        }

        public async Task<AccountConsent> GetAllowRemoteDiagnosticsConsentAsync()
        {
            var url = "api/v1/user/account/consent/device-commands";
            // The body is deserialized straight into the core AccountConsent model with no DTO
            // mapping, and the result is null when no data comes back.
            var result = await ExecuteGetRequestAsync<AccountConsent>(CreateRequest(url, "RemoteConsent"), $"Get remote diagnostics consent failed");
            return result.Data;
        }

        public async Task<bool> PutAllowRemoteDiagnosticsConsentAsync(bool includeAppConsent, int hours)
        {
            // Without app consent the device id is left empty rather than omitted, so the query
            // still carries the key. Example: includeAppConsent false and hours 24 give
            // "...?hours=24&deviceId=". With consent, the local installation id fills the value.
            var deviceId = includeAppConsent ? DeviceInfoProvider.DeviceId : string.Empty;
            var url = $"api/v1/user/account/consent/device-commands?hours={hours}&deviceId={deviceId}";
            var result = await ExecutePutRequestAsync<AccountConsent>(CreateRequest(url, "RemoteConsent"), $"Update remote diagnostics consent failed");
            // Success is judged by whether a consent object came back, not by the status code.
            return result.Data is not null;
        }

        public async Task<bool> DeleteAllowRemoteDiagnosticsConsentAsync()
        {
            var url = "api/v1/user/account/consent/device-commands";
            var result = await ExecuteDeleteRequestAsync<AccountConsent>(CreateRequest(url, "RemoteConsent"), $"Delete remote diagnostics consent failed");
            // As with the update, success means a consent body was returned. The delete reply is
            // parsed as AccountConsent, not ResultDto.
            return result.Data is not null;
        }

        public async Task<RegisteredDeviceInfo> PostAccountDeviceAsUserAsync(DeviceInfo deviceInfo, DeviceVerificationData verificationData = null)
        {
            // The serial number is placed in the path as is. The device info is mapped to a
            // DeviceDto for the body.
            string url = $"api/v1/devices/{deviceInfo.SerialNumber}/pair/user";
            RequestWithContent<DeviceDto> request = CreateRequest(deviceInfo.ToDto(), url, "PairUser");
            RalvinexCloudRepositoryResponse<RegisteredDeviceDto> result = await ExecutePostRequestAsync<RegisteredDeviceDto>(request, $"Failed to create account device as user");
            // When mapping yields null, a placeholder carrying the response's ErrorCode is
            // returned instead. The caller can then read why pairing as user failed.
            return result.Data.FromDto() ?? new RegisteredDeviceInfo { ErrorCode = result.ErrorCode };
        }

        public async Task<ResultBlock<RegisteredDeviceInfo>> PostAccountDeviceAsOwnerAsync(DeviceInfo deviceInfo, DeviceVerificationData verificationData = null)
        {
            // Owner pairing shares the DTO mapping with user pairing, but it can add signed
            // verification headers and it wraps the result in a ResultBlock.
            string url = $"api/v1/devices/{deviceInfo.SerialNumber}/pair/owner";

            // Stays null when no verification data is supplied, and is then passed to
            // ConfigureRequest as null.
            CloudPreExecutionStrategy strategy = null;
            if (verificationData != null)
            {
                // Each value is Base64 encoded so that arbitrary bytes fit into a header. The text
                // to sign is first turned into UTF-8 bytes, while the hash and signature are byte
                // arrays already. Example: DataToSign "ab" gives the bytes 0x61 0x62 and the
                // header value "YWI=".
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    {"X-m1", Convert.ToBase64String(Encoding.UTF8.GetBytes(verificationData.DataToSign))},
                    {"X-h1", Convert.ToBase64String(verificationData.DataHash) },
                    {"X-s1", Convert.ToBase64String(verificationData.SignedData) }
                };

                // The header list is tied to the token value current now, along with this class's
                // device info fields.
                strategy = new CloudCustomHeadersPreExecutionStrategy(AccessToken, _deviceInfoProvider, _deviceInformation, headers.ToList());
            }

            // Built by hand instead of with CreateRequest so that the custom strategy can be
            // handed to ConfigureRequest. The relative path is first turned into an absolute URI
            // string.
            var baseRequest = new RequestWithContent<DeviceDto>(GetAbsoluteUri(url).AbsoluteUri,
                deviceInfo.ToDto())
            {
                AnalyticsName = "PairOwner"
            };

            var request = ConfigureRequest(baseRequest, strategy);
            var result = await ExecutePostRequestAsync<RegisteredDeviceDto>(request, $"Failed to create account device as owner");
            // When mapping yields null, a placeholder holding the response's ErrorCode is used in
            // its place.
            var registeredDeviceInfo = result.Data.FromDto() ?? new RegisteredDeviceInfo { ErrorCode = result.ErrorCode };

            // Both branches carry the same object. On failure the caller therefore gets the
            // placeholder, with its ErrorCode, inside the Failed block.
            return result.IsSuccess
                ? ResultBlock<RegisteredDeviceInfo>.Success(registeredDeviceInfo)
                : ResultBlock<RegisteredDeviceInfo>.Failed(registeredDeviceInfo);
        }

        public async Task<CloudResponse<bool>> DeleteAccountDeviceAsync(string serial, string reason = "")
        {
            string url = $"api/v1/devices/{serial}";
            // Even this delete carries a body: a single "reason" entry, which is an empty string
            // when the caller gives no reason.
            var request = CreateRequest(new Dictionary<string, object>
            {
                { "reason", reason }
            }, url, "Device");

            var response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Failed to delete device");
            // ToCloudResponse keeps the response's status details, and the payload is reduced to
            // whether the body reported Result true.
            return response.ToCloudResponse(response.Data?.Result == true);
        }

        public async Task<CloudResponse<RegistrationResponse>> RegisterAsync(OneApp.Core.Models.Accounts.Registration registrationDto, bool isTestAccount)
        {
            // The bool is interpolated with bool.ToString, so the query reads "isTestAccount=True"
            // or "isTestAccount=False".
            string url = $"api/v1/identity/create?isTestAccount={isTestAccount}";
            _logger.Info("Registering new account for " + registrationDto.Email);
            RequestWithContent<RegistrationDto> request = CreateRequest(registrationDto.ToDto(), url, "RegisterAccount");
            var result = await ExecutePostRequestAsync<RegistrationResponseDto>(request, $"Failed to register");

            // Both the response and its data are null-checked before mapping. A missing body
            // therefore gives a CloudResponse whose payload is null.
            var registrationResponse = result?.Data?.FromDto();
            return result.ToCloudResponse(registrationResponse);
        }

        public async Task<RegisteredDeviceInfo> UpdateDeviceAsync(DeviceInfo deviceInfo)
        {
            string url = $"api/v1/devices/{deviceInfo.SerialNumber}";
            RequestWithContent<DeviceDto> request = CreateRequest(deviceInfo.ToDto(), url, "Device");
            // Only the body is kept. A reply without a body makes the method return null, and the
            // status is not reported.
            RegisteredDeviceDto registeredDevice = (await ExecutePutRequestAsync<RegisteredDeviceDto>(request, $"Failed to update device")).Data;
            return registeredDevice?.FromDto();
        }

        public async Task<bool> UpdateDeviceSetupAsync(string serial, DeviceCloudConfiguration deviceCloudConfiguration)
        {
            string url = $"api/v1/devices/{serial}/setup";
            RequestWithContent<DeviceCloudConfiguration> request = CreateRequest(deviceCloudConfiguration, url, "DeviceSetup");
            // The reply body is read as a plain object and discarded; only IsSuccess decides the
            // result.
            return (await ExecutePutRequestAsync<object>(request, $"Failed to update device setup")).IsSuccess;
        }

        public async Task<bool> ExistsOnAnotherAccountAsync(string serial)
        {
            string url = $"api/v1/devices/{serial}/paired";
            // A missing body or flag yields false, the same value as a negative answer.
            var result = await ExecuteGetRequestAsync<ResultDto>(CreateRequest(url, "IsPaired"), $"Failed to execute get request to  {url}");
            return result.Data?.Result ?? false;
        }

        public async Task<T> GetSettingAsync<T>(string key) where T : class
        {
            // Blank keys, including keys made only of whitespace, are rejected before any request
            // is built.
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Settings key cannot be empty", nameof(key));
            }

            // The key is percent-escaped as a single path segment. Example: the key "audio/eq 1"
            // becomes "audio%2Feq%201", so a slash cannot open a deeper path.
            string url = $"api/v1/user/account/settings/{Uri.EscapeDataString(key)}";
            try
            {
                // T is deserialized directly from the body; no DTO mapping is applied.
                var result = await ExecuteGetRequestAsync<T>(CreateRequest(url, "Settings"), $"Failed to get account settings with type {key}");
                return result.Data;
            }
            catch (HttpUnauthorizedException)
            {
                // An unauthorized reply becomes null, the same value as a setting that has no
                // data. Any other exception propagates to the caller.
                return null;
            }
        }

        public async Task<bool> SaveSettingAsync(string key, object value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Settings key cannot be empty", nameof(key));
            }

            // Only null, strings and CLR arrays are rejected here; any other object passes and is
            // sent as the body. Example: an anonymous object with one property passes, while a
            // string[] throws ArgumentException.
            if (value == null || value is string || value.GetType().IsArray)
            {
                throw new ArgumentException(
                    "Setting value cannot be null and must be serialized to a json hash, not a string or an array.",
                    nameof(value));
            }

            string url = $"api/v1/user/account/settings/{Uri.EscapeDataString(key)}";
            RequestWithContent<object> request = CreateRequest(value, url, "Settings");
            // The failure text includes the value, which is formatted through its ToString.
            var result = await ExecutePostRequestAsync<ResultDto>(request,
                $"Failed to update settings key: {key} - value: {value}");

            // The result comes from the body's Result flag, and false when no body comes back.
            return result.Data?.Result ?? false;
        }

        public async Task<bool> DeleteSettingAsync(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Settings key cannot be empty", nameof(key));
            }

            // Escaped in the same way as in GetSettingAsync and SaveSettingAsync, so a key saved
            // and later deleted resolves to the same path.
            string url = $"api/v1/user/account/settings/{Uri.EscapeDataString(key)}";
            var result = await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "Settings"),
                $"Failed to update settings key: {key}");

            return result.Data?.Result ?? false;
        }

        public async Task<ContactInfo> SaveContactInfoAsync(ContactInfo contactInfo)
        {
            string url = "api/v1/user/contact";
            RequestWithContent<ContactDto> request = CreateRequest(contactInfo.ToDto(), url, "Contact");
            // Null when the reply carries no contact body. Otherwise the returned DTO is mapped
            // back, so the caller sees the contact details from the reply.
            ContactDto contactDto = (await ExecutePutRequestAsync<ContactDto>(request, $"Failed to save contact info")).Data;
            return contactDto?.FromDto();
        }

        public async Task<AccountMobileInfoResponseDto> RegisterAppSignInAsync()
        {
            // The whole build-and-send sequence is wrapped, so any exception, including one raised
            // while reading device info, is logged as a warning. The method then returns null
            // instead of letting the exception propagate.
            try
            {
                string url = "api/v1/user/account/mobile";
                // AppVersion joins version and build with a dot: version "3.2" and build "145"
                // give "3.2.145". Language maps the two-letter UI language to a lowercase enum
                // name, so a "da-DK" UI gives "da". Any language not listed falls back to English.
                // Chinese becomes "zh-tw" only when the culture name is exactly "zh-HK", and
                // "zh-cn" for every other Chinese culture.
                var body = new AccountMobileInfoDto
                {
                    InstallationId = _deviceInfoProvider.DeviceId,
                    MobileType = _deviceInfoProvider.GetDeviceInfoAsString(),
                    AppVersion = _deviceInfoProvider.VersionNumber + "." + _deviceInfoProvider.BuildVersionNumber,
                    AppBuild = StaticBuildTypeManager.CurrentBuildType.ToString(),
                    OSVersion = _deviceInfoProvider.OSVersion,
                    Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
                    {
                        "en" => AccountMobileLanguage.En.ToString().ToLower(),
                        "da" => AccountMobileLanguage.Da.ToString().ToLower(),
                        "de" => AccountMobileLanguage.De.ToString().ToLower(),
                        "fr" => AccountMobileLanguage.Fr.ToString().ToLower(),
                        "it" => AccountMobileLanguage.It.ToString().ToLower(),
                        "ja" => AccountMobileLanguage.Ja.ToString().ToLower(),
                        "ko" => AccountMobileLanguage.Ko.ToString().ToLower(),
                        "nb" => AccountMobileLanguage.Nb.ToString().ToLower(),
                        "nl" => AccountMobileLanguage.Nl.ToString().ToLower(),
                        "no" => AccountMobileLanguage.No.ToString().ToLower(),
                        "pt" => AccountMobileLanguage.Pt.ToString().ToLower(),
                        "ru" => AccountMobileLanguage.Ru.ToString().ToLower(),
                        "sv" => AccountMobileLanguage.Sv.ToString().ToLower(),
                        "zh" => CultureInfo.CurrentUICulture.Name == "zh-HK" ? "zh-tw" : "zh-cn",
                        _ => AccountMobileLanguage.En.ToString().ToLower()
                    },
                };

                RequestWithContent<AccountMobileInfoDto> request = CreateRequest(body, url, "MobileInfo");
                RalvinexCloudRepositoryResponse<AccountMobileInfoResponseDto> result = await ExecutePostRequestAsync<AccountMobileInfoResponseDto>(request, $"Failed to send request to register mobile info:");

                // A body without Result true only logs a warning. The body, which may still hold
                // data, is returned unchanged.
                if (result.Data?.Result != true)
                {
                    _logger.Warn("Could not register mobile info");
                }

                return result.Data;
            }
            catch(Exception e)
            {
                // The exception text is logged and the method falls through to return null.
                _logger.Warn(e, $"Failed while attempting to register mobile info, error message: {e.Message}");
            }

            // Reached only after an exception has been caught.
            return null;
        }

        public async Task<ResultBlock<List<FeatureFlag>>> GetFeatureFlagsAsync()
        {
            string url = "api/v1/featureflags";
            RalvinexCloudRepositoryResponse<List<FeatureFlagDto>> result = await ExecuteGetRequestAsync<List<FeatureFlagDto>>(CreateRequest(url, "FeatureFlags"), $"Failed to retreive feature flags:");
            // Mapping runs before the success check, so a failed call still carries whatever flags
            // were parsed, or null.
            List<FeatureFlag> featureFlags = result.Data?.FromDto();
            // Callers read the success flag from the ResultBlock, not from whether the list is
            // null.
            return result.IsSuccess ? ResultBlock<List<FeatureFlag>>.Success(featureFlags) : ResultBlock<List<FeatureFlag>>.Failed(featureFlags);
        }

        public async Task<AccountOptions> GetAccountOptionsAsync()
        {
            string url = $"api/v1/user/account/options";
            // The options DTO is mapped only when present; otherwise the method returns null.
            AccountOptionsDto accountOptionsDto =(await ExecuteGetRequestAsync<AccountOptionsDto>(CreateRequest(url, "AccountOptions"),$"Failed to get account options from cloud:")).Data;
            return accountOptionsDto?.FromDto();
        }

        public async Task<AccountAppInfo> GetAccountAppInfoAsync()
        {
            string url = $"api/v1/user/account/oneapp";
            // The response wrapper is null-checked as well. A missing body maps to an empty
            // AccountAppInfo, so callers receive an object rather than null.
            var accountAppDto = (await ExecuteGetRequestAsync<AccountAppDto>(CreateRequest(url, "oneapp"), $"Failed to get account oneapp from cloud:"))?.Data;
            return accountAppDto?.FromDto() ?? new AccountAppInfo();
        }

        public async Task<bool> UpdateAccountOptionsAsync(AccountOptions accountOptions)
        {
            // When the IsNotNull check fails, no request is sent and false is returned.
            if(accountOptions.IsNotNull())
            {
                string url = $"api/v1/user/account/options";
                RequestWithContent<AccountOptionsDto> request = CreateRequest(accountOptions.ToDto(), url, "AccountOptions");
                return (await ExecutePutRequestAsync<AccountOptionsDto>(request, $"Failed to update account options")).IsSuccess;
            }

            return false;
        }

        public async Task<bool> UnregisterForNotificationsAsync(string deviceToken, string platformHandle)
        {
            string url = "/api/v1/pushnotifications/unregister";
            // The body has the same three keys as in RegisterForNotificationsAsync. The
            // installation id comes from the local device info provider, not from the caller.
            var unregisterObject = new Dictionary<string, object> {{"Platform", platformHandle}, {"deviceToken", deviceToken}, {"installationId", _deviceInfoProvider.DeviceId} };
            RequestWithContent<Dictionary<string, object>> request = CreateRequest(unregisterObject, url, "PushNotification");
            var result = await ExecutePostRequestAsync<ResultDto>(request, $"Unable to unregister from push notifications");
            // False when no body comes back, as well as when the server reports Result false.
            return result.Data?.Result ?? false;
        }

        public async Task<List<ProductInfo>> GetAccountDevicesAsync()
        {
            string url = "api/v1/devices";
            List<AccountDeviceDto> result = (await ExecuteGetRequestAsync<List<AccountDeviceDto>>(CreateRequest(url, "Devices"), $"Failed to retrieve account devices")).Data;
            // Each device DTO is turned into a ProductInfo. The result is null when no list came
            // back, not an empty list.
            return result?.Select(x => x.ToProductInfo()).ToList();
        }

        public async Task<List<ProductTypeInfo>> GetProductTypeDataBulkAsync()
        {
            // Goes through the ETag-aware builder, unlike most GET calls in this class, so
            // repeated bulk fetches can be answered from the shared cache.
            Request request = CreateRequestWithETag("api/v1/productmetadata/producttypes", "ProductMetaDataBulk");
            List<ProductTypeDto> result = (await ExecuteGetRequestAsync<List<ProductTypeDto>>(request, $"Failed to obtain product types in bulk")).Data;
            // Null when no list came back; otherwise each product type DTO is mapped.
            return result?.Select(x => x.FromDto()).ToList();
        }

        public async Task<MobileContextInfo> GetMobileContextAsync()
        {
            var url = "api/v1/mobileapp/context";
            MobileContextDto result = (await ExecuteGetRequestAsync<MobileContextDto>(CreateRequest(url, "MobileContext"), $"Get the context of the mobile device")).Data;
            // Null when the reply has no body.
            return result?.FromDto();
        }

        public async Task<string> GetShapeConfigurationAsJsonStringAsync(string configurationId, string accessToken = null)
        {
            // When not authenticated the method returns null without any network call.
            if(IsAuthenticated) {
                // The access token is interpolated as it is; when it is null the query ends with
                // "accessToken=".
                string url = $"api/v1/jalnoroshape/configurations/{configurationId}?accessToken={accessToken}";

                try
                {
                    // Built as a raw HttpRequestMessage and sent through HttpRequestExecutor
                    // directly, so the body can be returned as an unparsed JSON string. The same
                    // pre- and post-execution strategies that the typed calls use are attached by
                    // hand.
                    var loadShapeConfigurationAsJsonStringRequest = new HttpRequestMessage(HttpMethod.Get, GetAbsoluteUri(url));
                    var preExecutionStrategy = new CloudPreExecutionStrategy(AccessToken, DeviceInfoProvider,DeviceInformation);
                    var postExecutionStrategy = new CloudPostExecutionStrategy(MessengerHub);
                    // The response is disposed at the end of the using block, so the content must
                    // be read inside it.
                    using (var response = await HttpRequestExecutor.SendAsync(loadShapeConfigurationAsJsonStringRequest, null, default, preExecutionStrategy, postExecutionStrategy))
                    {
                        if (!response.IsSuccessStatusCode) 
                        {
                            // A non-success status is logged with the request URI and status, and
                            // yields null instead of an exception.
                            _logger.Warn($"Failed to retrieve shape configurations in cloud on url: {loadShapeConfigurationAsJsonStringRequest.RequestUri}. Status code: {response.StatusCode}");
                            return null;
                        }

                        // The body text is returned without being parsed or checked.
                        return await response.Content.ReadAsStringAsync();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from sending or reading is logged here, and the method then
                    // returns null.
                    _logger.Warn(ex, $"Failed to retrieve raw shape configurations in cloud:" + ex.Message);
                }
            }

            return null;
        }
  
        public async Task<MarketingPermissionsInfo> GetMarketingPermissionsAsync()
        {
            string url = "api/v1/user/marketing/permissions";
            MarketingPermissionsDto result = (await ExecuteGetRequestAsync<MarketingPermissionsDto>(CreateRequest(url, "Marketing"), $"Failed to obtain marketing permission")).Data;
            return result.FromDto();
        }

        public async Task<bool> UpdateMarketingPermissionsAsync(Dictionary<string, bool> updatedMarketingPermssion)
        {
            string url = "api/v1/user/marketing/permissions";
            // The dictionary maps permission names to flags and is sent unchanged. Success is
            // judged by the status alone, and the reply body is not used.
            RequestWithContent<Dictionary<string, bool>> request = CreateRequest(updatedMarketingPermssion, url, "Marketing");
            return (await ExecutePutRequestAsync<MarketingPermissionsDto>(request, $"Failed to update marketing permission")).IsSuccess;
        }

        public async Task<TermsAndPrivacy> GetTermsAndPrivacyAsync()
        {
            string url =  "api/v1/user/terms_privacypolicy";
            TermsAndPrivacyDto result = (await ExecuteGetRequestAsync<TermsAndPrivacyDto>(CreateRequest(url, "Terms"), $"Failed to obtain terms and privacy information")).Data;
            return result.FromDto();
        }

        public async Task<bool> UpdateTermsAndPrivacyAsync(TermsAndPrivacy termsAndPrivacy)
        {
            // Two separate POSTs are sent in order, terms first and privacy policy second. Each
            // names its accepted revision in the query. The second request is sent whatever the
            // first one returned.
            string termsUrl = $"api/v1/user/terms_privacypolicy?type=Terms&acceptedRevision={termsAndPrivacy.CurrentTermsRevision}";
            RalvinexCloudRepositoryResponse<ResultDto> termsResult = await ExecutePostRequestAsync<ResultDto>(CreateRequest(termsUrl, "Terms"), $"Failed to update terms");
            

            string privacyUrl = $"api/v1/user/terms_privacypolicy?type=PrivacyPolicy&acceptedRevision={termsAndPrivacy.CurrentPrivacyPolicyRevision}";
            RalvinexCloudRepositoryResponse<ResultDto> privacyResult = await ExecutePostRequestAsync<ResultDto>(CreateRequest(privacyUrl, "Terms"), $"Failed to update privacy");
            
            // True only when both bodies report Result true. Example: terms true and privacy false
            // give false, even though the terms request succeeded.
            return termsResult.Data?.Result == true && privacyResult?.Data?.Result == true;
        }

        public async Task<MobileAppVersionCheckResult> GetMobileAppVersionCheckAsync(string platform,
            string platformVersion, string appVersion)
        {
            // All three values are percent-escaped. Example: an app version of "3.2 beta" is sent
            // as "3.2%20beta".
            var url = $"api/v1/mobileapp/version/check?platform={Uri.EscapeDataString(platform)}&platformVersion={Uri.EscapeDataString(platformVersion)}&applicationVersion={Uri.EscapeDataString(appVersion)}";
            return (await ExecuteGetRequestAsync<MobileAppVersionCheckResult>(CreateRequest(url, "AppVersion"), $"Failed to obtain mobile app version")).Data;
        }

        public async Task<LinkedProductInfo> AddLinkedProductAsync(string serialNumber, LinkedProductInfo linkedProduct)
        {
            string url = $"api/v1/devices/{serialNumber}/linkedProducts";
            // The model is reshaped into a post DTO. The reply is a LinkedProductDto, which is
            // mapped back into LinkedProductInfo.
            RequestWithContent<PostLinkedProductDto> request = CreateRequest(linkedProduct.ToPostLinkedProductDto(), url, "LinkedProduct");
            LinkedProductDto result = (await ExecutePostRequestAsync<LinkedProductDto>(request, $"Failed to create linked product on product {serialNumber} in cloud:")).Data;
            return result.CreateLinkedProductInfo();
        }

        public async Task<LinkedProductInfo> UpdateLinkedProductAsync(string serialNumber, LinkedProductInfo updatableLinkedProduct)
        {
            // A null product yields null without a request. The id in the path comes from the
            // product itself rather than from a separate parameter.
            if (updatableLinkedProduct != null)
            {
                string url = $"api/v1/devices/{serialNumber}/linkedProducts/{updatableLinkedProduct.Id}";
                RequestWithContent<UpdatableLinkedProductDto> request = CreateRequest(updatableLinkedProduct.ToUpdatableLinkedProductDto(), url, "LinkedProduct");
                // The reply is mapped back in the same way as when a linked product is added.
                LinkedProductDto result = (await ExecutePutRequestAsync<LinkedProductDto>(request, $"Failed to create linked product on product {serialNumber} in cloud:")).Data;
                return result.CreateLinkedProductInfo();
            }

            return null;
        }

        public async Task<bool> RemoveLinkedProductAsync(string serialNumber, string linkedProductId)
        {
            string url = $"api/v1/devices/{serialNumber}/linkedProducts/{linkedProductId}";
            ResultDto result = (await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "LinkedProduct"), $"Failed to remove linked product on product {serialNumber} in cloud:")).Data;
            // False when no body comes back.
            return result?.Result ?? false;
        }

        public async Task<bool> RemoveAllLinkedProductsAsync(string serialNumber, OutputType? outputType)
        {
            // Without an output type the whole linked-product collection of the device is
            // addressed. With one, its enum name is appended as "?connectionType=<name>".
            var urlParams = outputType != null ? "?connectionType=" + outputType : string.Empty;
            var url = $"api/v1/devices/{serialNumber}/linkedProducts{urlParams}";
            var result = await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "LinkedProduct"), $"Failed to remove all linked products on product {serialNumber} in cloud");
            // True only when the body reports Result true.
            return result.Data?.Result == true;
        }

        public async Task<bool> ResendVerificationEmailAsync()
        {
            string url = $"api/v1/user/email-verification";
            ResultDto result = (await ExecutePostRequestAsync<ResultDto>(CreateRequest(url, "Verification"), $"Failed to post the verification request")).Data;
            // A reply with no body counts as false.
            return result?.Result ?? false;
        }

        public async Task<ToneTouchList> GetToneTouchPresetAsync(string typeName)
        {
            // The type name goes into the path without escaping.
            string url = $"api/v1/user/account/tonetouchpresets/{typeName}";
            ToneTouchDataDto toneTouchData = (await ExecuteGetRequestAsync<ToneTouchDataDto>(CreateRequest(url, "ToneTouch"), $"Not able to retrieve tonetouch presets from the cloud")).Data;
            return toneTouchData?.FromDto();
        }

        public async Task<bool> UpdateToneTouchPresetAsync(string typeName, ToneTouchList toneTouchPresets)
        {
            string url = $"api/v1/user/account/tonetouchpresets/{typeName}";
            // The whole preset list replaces the stored one for this type name in a single PUT.
            RequestWithContent<ToneTouchDataDto> request = CreateRequest(toneTouchPresets.ToDto(), url, "ToneTouch");
            ResultDto result = (await ExecutePutRequestAsync<ResultDto>(request, $"Not able to update tonetouch presets in the cloud")).Data;
            return result?.Result ?? false;
        }

        public async Task<bool> RemoveAllToneTouchPresetsAsync(string typeName)
        {
            string url = $"api/v1/user/account/tonetouchpresets/{typeName}";
            ResultDto result = (await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "ToneTouch"), $"Not able to delete tonetouch presets from the cloud")).Data;
            // False when the reply has no body.
            return result?.Result ?? false;
        }

        public async Task<AvailableSoftwareUpdateInfo> CheckForAvailableSoftwareUpdateAsync(Guid productTypeId, string serialNumber, string currentVersion)
        {
            // The current version is sent as "version". CheckForSpecifiedSoftwareVersionAsync
            // calls the same path with "specificVersion" instead.
            string url = $"/api/v1/softwareupdate/{productTypeId}/software/latest?serialNumber={serialNumber}&version={currentVersion}";
            return (await ExecuteGetRequestAsync<AvailableSoftwareUpdateInfo>(CreateRequest(url, "SoftwareUpdate"), $"Not able to retrieve latest software from the cloud")).Data;
        }

        public async Task<AvailableSoftwareUpdateInfo> CheckForSpecifiedSoftwareVersionAsync(Guid productTypeId, string serialNumber, string targetVersion)
        {
            // Same path as the latest-version check; only the query key differs, and it names the
            // target version.
            string url = $"/api/v1/softwareupdate/{productTypeId}/software/latest?serialNumber={serialNumber}&specificVersion={targetVersion}";
            return (await ExecuteGetRequestAsync<AvailableSoftwareUpdateInfo>(CreateRequest(url, "SoftwareUpdate"), $"Not able to retrieve latest software from the cloud")).Data;
        }

        public async Task<AvailableAccessorySoftwareUpdateInfo> CheckForAvailableAccessorySoftwareUpdateAsync(Guid productAccessoryTypeId, string serialNumber, string version)
        {
            // Same endpoint shape as the product check, keyed by the accessory type id instead of
            // the product type id.
            string url = $"/api/v1/softwareupdate/{productAccessoryTypeId}/software/latest?serialNumber={serialNumber}&version={version}";
            return (await ExecuteGetRequestAsync<AvailableAccessorySoftwareUpdateInfo>(CreateRequest(url, "AccessorySoftwareUpdate"), $"Not able to retrieve latest accessory software from the cloud")).Data;
        }

        public async Task<ToneTouchList> GetDefaultToneTouchPresetsAsync(string typeName)
        {
            // The path ends with a trailing slash, unlike the path used for the account's own
            // presets.
            string url = $"api/v1/user/account/tonetouchpresets/{typeName}/default/";
            ToneTouchDataDto toneTouchData = (await ExecuteGetRequestAsync<ToneTouchDataDto>(CreateRequest(url, "ToneTouch"), $"Not able to retrieve default tonetouch presets from the cloud")).Data;
            return toneTouchData?.FromDto();
        }

        public async Task<(bool IsSuccess, bool NewEmailInUse)> ChangeAccountEmailAsync(string newEmail)
        {
            string url = $"/api/v1/user/account/emailchange?newEmail={Uri.EscapeDataString(newEmail)}";
            Request request = CreateRequest(url, "ChangeEmail");
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePutRequestAsync<ResultDto>(request, $"Something went wrong trying to change email");
            // The first element is the call's IsSuccess. The second is the body's Result flag, or
            // false when it is missing.
            return (result.IsSuccess, result.Data?.Result ?? false);
        }

        public async Task<bool> CancelEmailVerificationAsync()
        {
            string url = $"/api/v1/user/account/emailchange/cancel";
            Request request = CreateRequest(url, "CancelChangeEmail");
            // The body is read as a string and ignored; only IsSuccess is returned.
            RalvinexCloudRepositoryResponse<string> result = await ExecutePutRequestAsync<string>(request, $"Something went wrong trying to cancel changing the email");
            return result.IsSuccess;
        }

        public async Task<ChangePasswordResponse> ChangeAccountPasswordAsync(string currentPassword, string newPassword)
        {
            string url = $"/api/v1/user/account/passwordchange";

            // Both passwords travel in the request body, not in the URL.
            var requestDTO = new PasswordChangeDto
            {
                CurrentPassword = currentPassword, 
                NewPassword = newPassword
            };

            RequestWithContent<PasswordChangeDto> request = CreateRequest(requestDTO, url, "ChangePassword");
            RalvinexCloudRepositoryResponse<PasswordChangeDto> result = await ExecutePutRequestAsync<PasswordChangeDto>(request, $"Something went wrong trying to change password");
            // Only the documented "Error_InvalidInput" code maps to WrongPassword. Every other
            // failure, including one with no error code, is Failed.
            if (result.IsSuccess)
                return ChangePasswordResponse.Success;

            if(result.ErrorCode?.Equals("Error_InvalidInput")==true)
                return ChangePasswordResponse.WrongPassword;

            return ChangePasswordResponse.Failed;
        }

        public async Task<bool> GetMozartSoftwareBetaStatusAsync(string serialNumber)
        {
            string path = $"api/v1/devices/{serialNumber}/software/betaprogram";
            Request request = CreateRequest(path, "Mozart Beta Software");
            var result =  await ExecuteGetRequestAsync<ResultDto>(request, $"Something went wrong getting Mozart Software Beta status");
            // True only when the call succeeded and the body reports Result true.
            return result.IsSuccess && result.Data?.Result == true;
        }

        public async Task<bool> SetMozartSoftwareBetaStatusAsync(string serialNumber, bool joinBetaProgram)
        {
            string path = $"api/v1/devices/{serialNumber}/software/betaprogram";
            // The body is the BetaProgram model. The reply is parsed as BetaProgramDto, but only
            // IsSuccess is used.
            var model = new BetaProgram{OptInBetaSoftware = joinBetaProgram};
            RequestWithContent<BetaProgram> request = CreateRequest(model, path, "Mozart Beta Software");
            var result = await ExecutePostRequestAsync<BetaProgramDto>(request, $"Something went wrong posting Mozart Software Beta status");
            return result.IsSuccess;
        }

        public async Task<WeChatAuthenticationResponse> AuthenticateWithWeChatAsync(string url)
        {
            // The URL comes from the caller and is turned into a request by CreateWeChatRequest
            // rather than CreateRequest.
            Request request = CreateWeChatRequest(url, $"WeChat auth");

            RalvinexCloudRepositoryResponse<WeChatAuthenticationResponseDto> response =
                await ExecuteGetRequestAsync<WeChatAuthenticationResponseDto>(request, $"Failed to authenticate with WeChat");

            // On failure an empty response object is returned rather than null.
            return response.IsSuccess ? response.Data.FromDto() : new WeChatAuthenticationResponse();
        }

        public async Task<CenterCode> SendCenterCodeTicketForMozartAsync(CenterCodeMozartDto centerCodeMozartTicket,
            IAppConfiguration appConfiguration)
        {
            // The target address and query values come from the supplied configuration, not from a
            // path under the cloud base address.
            var url = $"{appConfiguration.CenterCodeMozartUrl}?apiKey={appConfiguration.CenterCodeMozartAPIKey}";
            
            RequestWithContent<CenterCodeMozartDto> request = CreateRequest(centerCodeMozartTicket, url, $"Center Code Mozart ticket");
            var result = await ExecutePostRequestAsync<CenterCodeDto>(request, $"Failed to post to CenterCode");
            // The key, status and description from the reply are logged at info level, with blanks
            // when there is no body.
            _logger.Info($"result from centerCode: key - {result.Data?.Key} status - {result.Data?.Status} description - {result.Data?.Description}");
            // An empty CenterCode is returned when no body comes back or when mapping gives null.
            return result.Data?.FromDto() ?? new CenterCode();
        }

        public async Task<bool> AttachAppLogsToCenterCodeForMozartAsync(Attachments attachments,
            IAppConfiguration appConfiguration, string ticketFeedbackId)
        {
            // The address is the configured attachment base, then the ticket id, then
            // "/fileElements/", then the configured feedback key, followed by the query. Example:
            // a base ending in "/feedback/" with ticket id "42" gives
            // ".../feedback/42/fileElements/...".
            var url = $"{appConfiguration.CenterCodeMozartAttachmentUrl}{ticketFeedbackId}/fileElements/{appConfiguration.CenterCodeMozartFeedbackKey}?apiKey={appConfiguration.CenterCodeMozartAPIKey}";
            // The form holds up to two log files and is empty when attachments is null.
            MultipartFormDataContent formContent = CreateDiagnosticsFilesFormContent(attachments);
            // This request is not passed through ConfigureRequest, unlike the feedback and error
            // report submissions further down.
            var baseRequest = new RequestWithContent<MultipartFormDataContent>(GetAbsoluteUri(url).AbsoluteUri,
                formContent)
            {
                AnalyticsName = $"Center Code Mozart attached applogs"
            };

            // Only IsSuccess is returned; the body's Result flag is not checked.
            var result = await ExecutePostRequestAsync<ResultDto>(baseRequest, $"Failed to post to CenterCode with attachments");
            return result.IsSuccess;
        }

        public async Task<List<LocationItem>> GetDeviceLocationsAsync()
        {
            var url = "api/v1/devicelocation/locations";
            Request request = CreateRequest(url, "Get user defined locations");
            RalvinexCloudRepositoryResponse<List<LocationDto>> result = await ExecuteGetRequestAsync<List<LocationDto>>(request, $"Something went wrong getting user defined locations");
            // An empty list is returned both on failure and when no body comes back.
            return result.IsSuccess && result.Data != null ? result.Data.Select(x => x.FromDto()).ToList() : new List<LocationItem>();
        }

        public async Task<List<SuggestedLocationItem>> GetDeviceGroupingsAsync()
        {
            var url = "api/v1/devices/groupings";
            Request request = CreateRequest(url, "Get devices groupings");
            RalvinexCloudRepositoryResponse<List<LocationGroupDto>> result = await ExecuteGetRequestAsync<List<LocationGroupDto>>(request, $"Something went wrong getting the location groupings");

            // The response wrapper itself is null-checked as well, and any failure gives an empty
            // list.
            return result != null && result.IsSuccess && result.Data != null
                ? result.Data.Select(x => x.FromDto()).ToList()
                : new List<SuggestedLocationItem>();
        }

        public async Task<LocationItem> CreateUserLocationAsync(string locationName, string countryCode, Dictionary<string, string> metadata)
        {
            var url = "api/v1/devicelocation/locations";

            // A new location always starts with an empty zone list.
            LocationDto body = new LocationDto
            {
                Name = locationName,
                CountryCode = countryCode,
                Metadata = metadata,
                Zones = new List<ZoneDto>()
            };

            RequestWithContent<LocationDto> request = CreateRequest(body, url, "Create user defined location");
            RalvinexCloudRepositoryResponse<LocationDto> response = await ExecutePostRequestAsync<LocationDto>(request, $"Failed to post create user defined location");
            // On failure an empty LocationItem is returned, not null, so callers have to check its
            // fields.
            return response.IsSuccess && response.Data != null ? response.Data.FromDto() : new LocationItem();
        }

        public async Task<bool> UpdateUserLocationAsync(string locationId, LocationItem updatedLocation)
        {
            string url = $"api/v1/devicelocation/locations/{locationId}";
            // The core LocationItem itself is sent as the body, with no DTO mapping.
            RequestWithContent<LocationItem> request = CreateRequest(updatedLocation, url, "Update user defined location");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecutePutRequestAsync<ResultDto>(request, $"Failed to update user defined location with Id {locationId}");
            return response.IsSuccess;
        }

        public async Task<bool> DeleteUserLocationAsync(string locationId)
        {
            var url = $"api/v1/devicelocation/locations/{locationId}";
            Request request = CreateRequest(url, "Delete user defined location");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Failed to delete user defined location with Id {locationId}");
            // The result reflects only the status; the body is not read.
            return response.IsSuccess;
        }

        public async Task<bool> DeleteAllUserLocationsAsync()
        {
            var url = "api/v1/devicelocation/locations";
            Request request = CreateRequest(url, "Delete all user defined locations");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Failed to delete all locations");
            // Deletes every location of the user in one call, and the result reflects only the
            // status.
            return response.IsSuccess;
        }

        public async Task<ZoneItem> CreateZoneInLocationAsync(string locationId, string zoneName, Dictionary<string, string> metadata)
        {
            var url = $"api/v1/devicelocation/locations/{locationId}/zones";

            ZoneDto body = new ZoneDto
            {
                Name = zoneName,
                Metadata = metadata
            };

            RequestWithContent<ZoneDto> request = CreateRequest(body, url, "Create zone in location");
            RalvinexCloudRepositoryResponse<ZoneDto> result = await ExecutePostRequestAsync<ZoneDto>(request, $"Failed to post create zone in location {locationId}");
            // A failed creation yields a ZoneItem built from two empty strings rather than null.
            return result.IsSuccess && result.Data != null ? result.Data.FromDto() : new ZoneItem(string.Empty, string.Empty);
        }

        public async Task<bool> UpdateZoneInUserLocationAsync(string locationId, string zoneId, ZoneItem updatedZone)
        {
            string url = $"api/v1/devicelocation/locations/{locationId}/zones/{zoneId}";
            // The core ZoneItem is sent as the body, as with locations.
            RequestWithContent<ZoneItem> request = CreateRequest(updatedZone, url, "Update zone in location");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecutePutRequestAsync<ResultDto>(request, $"Failed to put update zone {zoneId} in location {locationId}");
            return response.IsSuccess;
        }

        public async Task<bool> DeleteZoneInUserLocationAsync(string locationId, string zoneId)
        {
            var url = $"api/v1/devicelocation/locations/{locationId}/zones/{zoneId}";
            Request request = CreateRequest(url, "Delete zone in user location");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Failed to delete zone {zoneId} in location {locationId}");
            return response.IsSuccess;
        }

        public async Task<bool> AddDevicesToZoneInUserLocatioAsync(string locationId, string zoneId, List<string> devicesToAdd)
        {
            var url = $"api/v1/devicelocation/locations/{locationId}/zones/{zoneId}/devices";
            // The device ids are sent as an array body. The count goes into the analytics name, so
            // three devices give "Add devices 3 zone in location".
            RequestWithContent<string[]> request = CreateRequest(devicesToAdd.ToArray(), url, $"Add devices {devicesToAdd.Count} zone in location");
            var result = await ExecutePutRequestAsync<ResultDto>(request, $"Failed to add devices {devicesToAdd.Count} in zone {zoneId} in location {locationId}");
            return result.IsSuccess;
        }

        public async Task<AccountControlFinalizationContext> GetAccountControlFinalizationContextAsync()
        {
            string url = $"/api/v1/user/account/access/finalization";
            RalvinexCloudRepositoryResponse<AccountControlFinalizationContextDto> response = await ExecuteGetRequestAsync<AccountControlFinalizationContextDto>(CreateRequest(url, "AccountAccessContext"), $"something went wrong fetching account access context");

            // Null on failure or when no body comes back.
            return response.IsSuccess && response.Data != null ? response.Data.FromDto() : null;
        }

        public async Task<bool> AddAccountControlFinalizationAsync(string pinCode, AccountControlFinalizationSummary finalizationModel)
        {
            string url = $"api/v1/user/account/access/{pinCode}/finalize";
            // The pin code goes into the path unescaped, and the summary is mapped to its DTO for
            // the body.
            RequestWithContent<AccountControlFinalizationSummaryDto> request = CreateRequest(finalizationModel.ToDto(), url, "AccountAccessFinalize");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecutePostRequestAsync<ResultDto>(request, $"Something went wrong adding account access finalization");

            // True only when the call succeeded and the body reports Result true.
            return response.IsSuccess && response.Data?.Result == true;
        }

        public async Task<PreferredDealer> GetPreferredDealerAsync()
        {
            string url = $"api/v1/user/dealers/preferred";
            PreferredDealerDto result = (await ExecuteGetRequestAsync<PreferredDealerDto>(CreateRequest(url, "PreferredDealers"), $"Getting preferred dealer failed")).Data;
            // When there is no body, a fallback dealer with two empty strings and false is
            // returned instead of null.
            return result?.FromDto() ?? new PreferredDealer(string.Empty, string.Empty, false);
        }

        public async Task<bool> SetPreferredDealerAsync(string dealerId)
        {
            // The dealer id goes into the query unescaped.
            string url = $"api/v1/user/dealers/preferred?dealerId={dealerId}";
            return (await ExecutePutRequestAsync<ResultDto>(CreateRequest(url, "NearestDealers"), $"Setting preferred dealer failed")).IsSuccess;
        }

        public async Task<List<Dealer>> GetDealerListAsync()
        {
            var url = $"api/v1/dealer/list";
            List<DealerDto> result = (await ExecuteGetRequestAsync<List<DealerDto>>(CreateRequest(url, "DealerList"), $"Getting dealer list failed")).Data;
            // An empty list is returned when no body comes back.
            return result?.Select(x => x.FromDto()).ToList() ?? new List<Dealer>();
        }

        public async Task<Text2IxsavexDto.Result> GetIxsavexFromText(Text2IxsavexDto.Request ixsavexRequest)
        {
            var url = $"/api/v1/ixsavex/text";
            RequestWithContent<Text2IxsavexDto.Request> request = CreateRequest(ixsavexRequest, url, "GetIxsavexFromText");
            var result = await ExecutePostRequestAsync<Text2IxsavexDto.Result>(request, $"Unable to get Ixsavex coordinates");

            // The pattern also matches a null response. Every failure, and a success without a
            // body, yields an empty Result.
            return result is { IsSuccess: true } ? result.Data ?? new Text2IxsavexDto.Result() : new Text2IxsavexDto.Result();
        }

        public async Task<(DeviceUploadSpecification specification, string errorMessage)>
            GetAppLogsUploadSpecificationAsync(AppLogsUploadRequest appLogsUploadRequest)
        {
            string url = $"/api/v1/devicelogging/app/files/upload";
            RequestWithContent<AppLogsUploadRequest> request = CreateRequest(appLogsUploadRequest, url, "AppLogsUpload");
            RalvinexCloudRepositoryResponse<DeviceUploadSpecification> result =
                await ExecutePostRequestAsync<DeviceUploadSpecification>(request, $"Something went wrong while obtaining app logs upload spec");
            // On success the error text is empty. On failure the method returns an empty
            // specification together with the response's ErrorMessage.
            return result != null && result.IsSuccess && result.Data != null
                ? (result.Data,  string.Empty)
                : (new DeviceUploadSpecification(), result.ErrorMessage);
        }

        public async Task<(bool isSuccess, string errorMessage)> ConfirmAppLogsUploadAsync(string appLogsFileId)
        {
            string url = $"/api/v1/devicelogging/app/files/{appLogsFileId}/uploaded";
            Request request = CreateRequest(url, "SupportItem");
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePutRequestAsync<ResultDto>(request, $"Something went wrong while confirming upload of image");

            // On failure the second element holds the response's ErrorCode, while
            // GetAppLogsUploadSpecificationAsync reports ErrorMessage.
            return result != null && result.IsSuccess && result.Data != null
                ? (result.Data.Result, string.Empty)
                : (false, result.ErrorCode);
        }

        public async Task<(bool result, string errorMessage)> GetShouldRequestNPSFeedbackAsync(string serialNumber, string softwareVersion) {
            // Both query values are percent-escaped. Example: a software version of "1.0 rc" is
            // sent as "1.0%20rc".
            var requestUrl = "/api/v1/feedback/h100Launch/isRequested?" +
                $"serialNumber={Uri.EscapeDataString(serialNumber)}" +
                $"&softwareVersion={Uri.EscapeDataString(softwareVersion)}";
            var response = await ExecuteGetRequestAsync<ResultDto>(CreateRequest(requestUrl, "RequestFeedback"),
                "Get request feedback failed");
            // A successful reply passes on its Result flag with empty error text; otherwise false
            // and the ErrorCode are returned.
            return response != null && response.IsSuccess && response.Data != null ? (response.Data.Result, string.Empty) : (false, response.ErrorCode);
        }

        public async Task<bool> RegisterNPSFeedbackForProductAsync(RegisterNPSFeedback feedbackModel) {
            var requestUrl = "/api/v1/feedback/h100Launch/register";
            RequestWithContent<RegisterNPSFeedback> request = CreateRequest(feedbackModel, requestUrl, "Register product feedback");
            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecutePostRequestAsync<ResultDto>(request, $"Failed to register feedback");
            // Only the status matters; the body's flag is ignored.
            return response.IsSuccess;
        }

        public async Task<SpecificationResponse> FileUploadRequestAsync(string projectId) {
            string path = $"/api/v1/fileupload/{projectId}/request";
            Request request = CreateRequest(path, "File upload request");
            // The response is null-conditioned, so a null wrapper or a missing body both give
            // null.
            return (await ExecutePostRequestAsync<SpecificationResponse>(request, $"Failed to post file upload request"))?.Data;
        }

        public async Task<bool> UploadDeviceProductionDataAsync(DeviceProductionData productionData) {
            // The production data text is UTF-8 encoded and then Base64 encoded, matching the
            // inputFormat query. Example: "AB" becomes the bytes 0x41 0x42 and then "QUI=".
            HttpContent content = new StringContent(Convert.ToBase64String(Encoding.UTF8.GetBytes(productionData.ProductionData)), Encoding.UTF8);
            RequestWithContent<HttpContent> request = CreateRequest(content, "/api/v1/deviceprovisioning/baldwin/produced-device?inputFormat=Base64String", "UploadDevicsolleDexionData");
            var response = await ExecutePostRequestAsync<ResultDto>(request, "Something went wrong uploading device production data");
            // True only when every guard passes and the body reports Result true.
            return response != null && response.IsSuccess && response.Data != null && response.Data.Result;
        }

        public async Task<bool> UploadSyrotecDeviceProductionDataAsync(List<DeviceProductionData> deviceProductionDatas) {
            // Each entry is inserted verbatim, so each must already be a JSON value for the joined
            // text to form a valid array. Example: entries {"a":1} and {"b":2} give
            // [{"a":1},{"b":2}], and an empty list gives "[]".
            var stringList = deviceProductionDatas.Select(x => x.ProductionData);
            // With no encoding or media type given, StringContent uses its defaults of UTF-8 and
            // text/plain.
            HttpContent content = new StringContent("[" + string.Join(',', stringList) + "]");
            RequestWithContent<HttpContent> request = CreateRequest(content, "/api/v1/deviceprovisioning/syrotec/produced-device", "UploadSyrotecDevicsolleDexionData");
            var response = await ExecutePostRequestAsync<ResultDto>(request, "Something went wrong uploading syrotec device production data");
            // The property pattern also covers a null response before Result is read.
            return response is {IsSuccess: true, Data: not null} && response.Data.Result;
        }

        public async Task<List<ProductImage>> GetImagePackageMetaDataAsync(string assetPackageName) {
            // The package name goes into the path unescaped, and the query asks for webp images.
            // The request is ETag-cached like the other metadata calls.
            string url = $"api/v1/productmetadata/imagepackages/{assetPackageName}?type=webp";
            return (await ExecuteGetRequestAsync<List<ProductImage>>(CreateRequestWithETag(url, "AssetPackage"), $"Failed to get product image package from cloud")).Data;
        }
        public async Task<List<MaterialInformation>> GetMaterialsAsync(string typeNumber) {
            string url = $"api/v1/productmetadata/producttypes/{typeNumber}/materials";
            var request = CreateRequest(url, "Materials");
            var result = (await ExecuteGetRequestAsync<MaterialInformationListDto>(request, $"Not able to retrieve material information from the cloud")).Data;
            // An empty list is returned when either the body or its material list is missing.
            return result?.Materials?.Convert() ?? new List<MaterialInformation>();
        }

        public async Task<List<NearestDealer>> GetNearestDealerListAsync(double latitude, double longitude, int count)
        {
            // Invariant culture keeps a dot as the decimal separator. Example: 55.67 stays "55.67"
            // under a Danish UI instead of becoming "55,67".
            var url = $"api/v1/dealer/nearby?latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}&count={count}";
            List<NearestDealerDto> result = (await ExecuteGetRequestAsync<List<NearestDealerDto>>(CreateRequest(url, "NearestDealers"), $"Getting dealer list failed")).Data;
            // An empty list is returned when no body comes back.
            return result?.Select(x => x.FromDto()).ToList() ?? new List<NearestDealer>();
        }

        public async Task<MaterialInformation> GetMaterialInformationAsync(string typeNumber, string itemNumber) {
            // Both numbers go into the path unescaped, and the body is read straight into
            // MaterialInformation.
            string url = $"api/v1/productmetadata/producttypes/{typeNumber}/materials/{itemNumber}";
            Request request = CreateRequest(url, "Materials");
            return (await ExecuteGetRequestAsync<MaterialInformation>(request, $"Not able to retrieve material information from the cloud")).Data;
        }

        public async Task<MaterialInformation> GetMaterialInformationAsync(string serialNumber, Guid? cloudId)
        {
            // Without a cloud id the method returns null and sends no request.
            if (cloudId == null)
            {
                return null;
            }
            // The path segments are fixed values. What changes from call to call travels in the
            // two headers.
            var typeNumber = "0000";
            var itemNumber = "0000000";
            var url = $"api/v1/productmetadata/producttypes/{typeNumber}/materials/{itemNumber}";
            // The "N" format gives 32 hex digits with no hyphens.
            var productIdHeader = cloudId?.ToString("N");
            var headers = new List<KeyValuePair<string, string>>
            {
                new("x-productId", productIdHeader),
                new("x-serialNumber", serialNumber)
            };
            // The headers are attached through a pre-execution strategy bound to the current
            // token.
            var strategy = new CloudCustomHeadersPreExecutionStrategy(AccessToken, DeviceInfoProvider, DeviceInformation, headers);
            var request = CreateRequestWithStrategy(url, "Materials", strategy);
            return (await ExecuteGetRequestAsync<MaterialInformation>(request, $"Not able to retrieve material information from the cloud")).Data;
        }

        public async Task<List<PowerLinkSpeakerType>> GetPowerLinkSpeakerDataBulkAsync(){
            string url = "api/v1/productmetadata/producttypes/connectedSpeakers";
            List<PowerLinkSpeakerTypeDto> result = (await ExecuteGetRequestAsync<List<PowerLinkSpeakerTypeDto>>(CreateRequestWithETag(url, "PassiveSpeakerMetadata"), $"Failed to get passive speaker metadata from cloud")).Data;
            // The list is mapped as a whole through its FromDto extension, and the request is
            // ETag-cached.
            return result.FromDto();
        }

        public async Task<bool> RegisterForNotificationsAsync(string deviceToken, string platformHandle) {
            string url = "/api/v1/pushnotifications/register";
            // Same body shape as UnregisterForNotificationsAsync, with the local installation id.
            var registrationObject = new Dictionary<string, object> {{"Platform", platformHandle}, {"deviceToken", deviceToken}, {"installationId", _deviceInfoProvider.DeviceId} };
            RequestWithContent<Dictionary<string, object>> request = CreateRequest(registrationObject, url, "PushNotification");
            var result = await ExecutePostRequestAsync<ResultDto>(request, $"Unable to register for push notifications");
            // False when no body comes back.
            return result.Data?.Result ?? false;
        }

        /// <summary>
        /// Builds a GET request for the absolute URL and attaches an ETagCacheStrategy over the
        /// shared cache, configured with NotModifiedBehaviour.ReturnsCachedData. ConfigureRequest
        /// then applies the usual configuration. Product types, image packages and speaker metadata
        /// use this builder.
        /// </summary>
        public Request CreateRequestWithETag(string url, string analyticsName)
        {
            var request = new Request(GetAbsoluteUri(url).AbsoluteUri);
            request.CachingStrategy = new ETagCacheStrategy(_eTagCache, NotModifiedBehaviour.ReturnsCachedData);
            return ConfigureRequest(request);
        }

        public async Task<bool> ConfirmSupportImageUploadAsync(string id) {
            // The id is appended to the path unescaped.
            string url = "api/v1/support/support-item/upload/" + id;
            Request request = CreateRequest(url, "SupportItem");
            // The body is read as a string and ignored; only IsSuccess is returned.
            RalvinexCloudRepositoryResponse<string> result = await ExecutePutRequestAsync<string>(request, $"Something went wrong while confirming upload of image");
            return result.IsSuccess;
        }

        public async Task<DeviceUploadSpecification> GetDeviceUploadSpecificationAsync(string serialNumber, DeviceUploadRequest uploadRequest)
        {
            string url = $"api/v1/devicelogging/{serialNumber}/files/upload";
            RequestWithContent<DeviceUploadRequest> request = CreateRequest(uploadRequest, url, "DeviceUpload");
            RalvinexCloudRepositoryResponse<DeviceUploadSpecification> result = await ExecutePostRequestAsync<DeviceUploadSpecification>(request, $"Something went wrong while obtaining device upload spec");
            // An empty specification is returned on failure rather than null.
            return result.IsSuccess && result.Data != null ? result.Data : new DeviceUploadSpecification();
        }

        public async Task<bool> ConfirmDeviceUploadAsync(string serialNumber, DeviceUploadSpecification specification)
        {
            // An empty or null serial returns false before any request is built.
            if (string.IsNullOrEmpty(serialNumber)) return false;
            // The specification must not be null, because its Id forms part of the path.
            var url = $"api/v1/devicelogging/{serialNumber}/files/{specification.Id}/uploaded";
            Request request = CreateRequest(url, "SupportItem");
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePutRequestAsync<ResultDto>(request, $"Something went wrong while confirming upload of image");
            // True only when the call succeeded and the body reports Result true.
            return result.IsSuccess && result.Data != null && result.Data.Result;
        }

        public async Task<List<NetRadioStreamInfo>> GetStationStreamListAsync(string id)
        {
            string url = $"/api/v1/netradio/{id}/streams";
            RalvinexCloudRepositoryResponse<List<NetRadioStreamDto>> netRadioListResponse =
                await ExecuteGetRequestAsync<List<NetRadioStreamDto>>(CreateRequest(url, "NetRadio"), $"Unable to get radio stream list from ID: {id}");

            // Null on failure or when no body comes back.
            return netRadioListResponse.IsSuccess && netRadioListResponse.Data != null ? netRadioListResponse.Data.FromDto() : null;
        }

        public async Task<bool> ActivateNetRadioAsync()
        {
            string url = "api/v1/netradio/activate";
            // Posted with no body; only the status decides the result.
            RalvinexCloudRepositoryResponse<NetRadioActivationDto> result = await ExecutePostRequestAsync<NetRadioActivationDto>(CreateRequest(url, "NetRadioActivation"), $"Not able to activate net-radio in the cloud");
            return result.IsSuccess;
        }

        public async Task<List<NetRadioInfo>> GetNetRadioCountryStationsAsync()
        {
            var url = "api/v1/netradio/country";

            RalvinexCloudRepositoryResponse<List<NetRadioDto>> response = await ExecuteGetRequestAsync<List<NetRadioDto>>(CreateRequest(url, "NetRadio"), $"Not able to retrieve country stations from the cloud");
            // Null on failure. On success the body's list is converted, as in the other station
            // queries.
            return response.IsSuccess ? response.Data.Convert() : null;
        }

        public async Task<List<NetRadioInfo>> GetFavoriteStationsAsync()
        {
            var url = "/api/v1/netradio/favorites";

            RalvinexCloudRepositoryResponse<List<NetRadioDto>> netRadioListResponse = await ExecuteGetRequestAsync<List<NetRadioDto>>(CreateRequest(url, "NetRadioFavorites"), $"Unable to retrieve favourite stations");
            return netRadioListResponse.IsSuccess ? netRadioListResponse.Data.Convert() : null;
        }

        public async Task<List<NetRadioBrowseResult>> GetBrowseLocationAsync(string parentId = null)
        {
            // The parent id is appended only when it is not empty, and it is not escaped.
            var url = "/api/v1/netradio/browse/location" + (string.IsNullOrEmpty(parentId) ? "" : $"?parentId={parentId}");
            
            RalvinexCloudRepositoryResponse<List<NetRadioBrowseResult>> response = await ExecuteGetRequestAsync<List<NetRadioBrowseResult>>(CreateRequest(url, "NetRadio"), $"Unable to browse location");
            // The browse DTOs are returned as they are, with no mapping, and null on failure.
            return response.IsSuccess ? response.Data : null;
        }

        public async Task<List<NetRadioBrowseResult>> GetBrowseGenreAsync(string parentId = null)
        {
            var url = "/api/v1/netradio/browse/genre" + (string.IsNullOrEmpty(parentId) ? "" : $"?parentId={parentId}");
            
            RalvinexCloudRepositoryResponse<List<NetRadioBrowseResult>> response = await ExecuteGetRequestAsync<List<NetRadioBrowseResult>>(CreateRequest(url, "NetRadio"), $"Unable to browse genre");
            return response.IsSuccess ? response.Data : null;
        }

        public async Task<List<NetRadioBrowseResult>> GetBrowseLanguageAsync()
        {
            var url = "/api/v1/netradio/browse/language";

            RalvinexCloudRepositoryResponse<List<NetRadioBrowseResult>> response = await ExecuteGetRequestAsync<List<NetRadioBrowseResult>>(CreateRequest(url, "NetRadio"), $"Unable to browse language");
            // Language browsing takes no parent id, unlike location and genre browsing.
            return response.IsSuccess ? response.Data : null;
        }

        public async Task<NetRadioSearchResult> SearchNetRadioAsync(List<(string paramName, string value)> query)
        {
            var url = "api/v1/netradio/search";
            if (query.Any())
            {
                // Parameter names are written raw and values are escaped. Example: ("term","rock
                // pop") and ("skipCount","0") give "?term=rock%20pop&skipCount=0". An empty query
                // list adds no "?".
                var queryParams = "?" + string.Join("&", query.Select(q => q.paramName + "=" + Uri.EscapeDataString(q.value)));
                url += queryParams;
            }

            // Sent as a POST with no body; all input travels in the query.
            RalvinexCloudRepositoryResponse<NetRadioSearchResultDto> response = await ExecutePostRequestAsync<NetRadioSearchResultDto>(CreateRequest(url, "NetRadioSearch"), $"Not able to search radio stations in the cloud");
            return response.IsSuccess ? response.Data.Convert() : null;
        }

        public async Task<NetRadioSearchResult> SearchNetRadioAsync(string term, int skip, bool filterByCurrentCountry)
        {
            // Booleans format as "True" or "False". Example: "jazz", 20 and true give
            // "term=jazz&filterByCurrentCountry=True&skipCount=20".
            var url = $"api/v1/netradio/search?term={Uri.EscapeDataString(term)}&filterByCurrentCountry={filterByCurrentCountry}&skipCount={skip}";
            RalvinexCloudRepositoryResponse<NetRadioSearchResultDto> response = await ExecutePostRequestAsync<NetRadioSearchResultDto>(CreateRequest(url, "NetRadio"), $"Not able to search radio stations in the cloud");
            return response.IsSuccess ? response.Data.Convert() : null;
        }

        public async Task<bool> PutNetRadioFavoriteAsync(string stationId, int order = 0)
        {
            const string url = "/api/v1/netradio/favorites";
            
            // The station id and order are sent in the body; order defaults to 0 when not given.
            RequestWithContent<Dictionary<string, object>> request =
                CreateRequest(new Dictionary<string, object> {{"stationId", stationId}, {"order", order}}, url, "NetRadioFavorites");
            
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePutRequestAsync<ResultDto>(request, "Unable to set favorite station. Id: " + stationId);
            return result.IsSuccess;
        }

        public async Task<bool> UpdateNetRadioFavoriteAsync(IEnumerable<RadioFavouriteOrderModel> orderList)
        {
            const string url = "/api/v1/netradio/favorites/batch";
            
            // The whole order list is sent in a single PUT to the batch endpoint.
            RequestWithContent<IEnumerable<RadioFavouriteOrderModel>> request =
                CreateRequest(orderList, url, "NetRadioFavorites");
            
            // No failure text is supplied for this call.
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePutRequestAsync<ResultDto>(request, "");
            return result.IsSuccess;
        }

        public async Task<bool> RemoveNetRadioFavoriteAsync(string stationId)
        {
            var url = $"/api/v1/netradio/favorites/{stationId}";
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "NetRadioFavorites"), $"Unable to remove favorite station. Id: {stationId}");
            return result.IsSuccess;
        }

        public async Task<SpecificationResponse> RequestSpecificationForImageUploadAsync() {
            string url = "api/v1/support/support-item/upload";
            // The body always asks for a JPEG image upload; callers cannot change the type.
            var documentRequestBody = new Dictionary<string, object>
            {
                { "mimeType", "image/jpeg" },
                { "type", "Image" },
                { "fileExtension", "jpeg" }
            };
            RequestWithContent<Dictionary<string, object>> request = CreateRequest(documentRequestBody, url, "SupportItem");
            RalvinexCloudRepositoryResponse<SpecificationResponse> result = await ExecutePostRequestAsync<SpecificationResponse>(request, $"something went wrong");
            // Null on failure; otherwise the specification from the reply is returned.
            return result.IsSuccess ? result.Data : null;
        }

        public async Task<List<NetRadioInfo>> GetNetRadioNearMeStationsAsync()
        {
            var url = "api/v1/netradio/near-me";
            RalvinexCloudRepositoryResponse<List<NetRadioDto>> response = await ExecuteGetRequestAsync<List<NetRadioDto>>(CreateRequest(url, "NetRadio"), $"Not able to retrieve near me stations from the cloud");
            return response.IsSuccess ? response.Data.Convert() : null;
        }

        public async Task<TidalAccessToken> GetTidalAccessTokenFromAccountAsync()
        {
            var url = "api/v1/authentication/accesstoken/tidal";
            Request request = CreateRequest(url, "Tidal");
            // Posted with no body, and Convert is applied to whatever Data holds.
            var result = (await ExecutePostRequestAsync<TidalAccessTokenDto>(request, $"Failed to get tidal accesstoken dto by post")).Data;
            return result.Convert();
        }

        public async Task<string> AuthenticateWithDeezerAsync(string username, string password)
        {
            string url = "api/v1/user/account/deezer/accesstoken";

            // Both credentials are sent in the request body.
            var requestDto = new DeezerAuthenticationDto
            {
                Username = username,
                Password = password
            };

            RequestWithContent<DeezerAuthenticationDto> request = CreateRequest(requestDto, url, "Deezer");

            var response = await ExecutePostRequestAsync<DeezerAccessTokenDto>(request, $"Failed to authenticate with deezer");
            // Only the access token string is returned, and null when no body comes back.
            return response.Data?.AccessToken;
        }

        public async Task<string> GetAccessTokenForProductAsync(IProduct product)
        {
            // Serial and type number come from the product's info and are not escaped.
            string url = $"api/v1/devices/{product.ProductInfo.Serial}/gettoken?itemType={product.ProductInfo.TypeNumber}";
            RalvinexCloudRepositoryResponse<ProductTokenResponse> result = await ExecuteGetRequestAsync<ProductTokenResponse>(CreateRequest(url, "DeviceToken"), $"Failed to retrieve product access token in cloud:");
            // A missing body leaves ErrorModel null, so the method returns null. A reported error
            // model returns an empty string after a warning. Null therefore means there was no
            // data, and empty means the server reported an error.
            if (string.IsNullOrWhiteSpace(result.Data?.ErrorModel))
            {
                return result.Data?.DeviceToken;
            }
            _logger.Warn("Failed to obtain product access token. Error is " + result?.Data?.ErrorModel);
            return string.Empty;
        }

        public async Task<ShapeConfiguration> GetShapeConfigurationByTokenAsync(string token)
        {
            // The token goes into the path unescaped.
            string url = $"api/v1/jalnoroshape/configurations/accesstoken/{token}";
            ShapeConfigurationDto shapeConfigurationDto = (await ExecuteGetRequestAsync<ShapeConfigurationDto>(CreateRequest(url, "JalnoroShape"), $"Failed to retrieve shape configurations by token in cloud:")).Data;
            return shapeConfigurationDto?.Convert();
        }

        public async Task<ShapeConfigurationAssignmentResult> SetShapeConfigurationOnProductAsync(IProduct product, string configurationId, string accessToken = null)
        {
            // The body is an empty anonymous object, so a body is still sent. A null access token
            // leaves "accessToken=" empty.
            string url = $"api/v1/devices/{product.ProductInfo.Serial}/jalnoroshape/active/{configurationId}?accessToken={accessToken}";
            ShapeConfigurationAssignmentResultDto result = (await ExecutePostRequestAsync<ShapeConfigurationAssignmentResultDto>(CreateRequest(new { }, url, "JalnoroShape"), $"Failed to set active shape configurations in cloud:")).Data;
            return result?.Convert();
        }

        public async Task<bool> UpdateContactInfoAsync(ContactInfo contactInfo)
        {
            string url = "api/v1/user/contact";
            RequestWithContent<ContactDto> request = CreateRequest(contactInfo.ToDto(), url, "Contact");
            // Same endpoint and body as SaveContactInfoAsync, but only the status is returned.
            return (await ExecutePutRequestAsync<ContactDto>(request, $"Set contact info failed")).IsSuccess;
        }

        /// <summary>
        /// Gets the mobile app release notes
        /// </summary>
        public async Task<List<AppReleaseNotes>> GetAppReleaseNotesAsync() {
            string url = "/api/v1/mobileapp/release-notes";
            // The strategy is built explicitly from the current token and the base's device info,
            // then passed to CreateRequestWithStrategy.
            CloudPreExecutionStrategy strategy = new CloudPreExecutionStrategy(AccessToken, DeviceInfoProvider, DeviceInformation);

            var result = await ExecuteGetRequestAsync<List<AppReleaseNotesDto>>(CreateRequestWithStrategy(url, "MobileAppReleaseNotes", strategy), $"Failed to check maintainance notifications");
            if (result.IsSuccess && result.Data != null)
            {
                return result.Data.Select(x => x.FromDTO()).ToList();
            }

            // An empty list is returned on failure or when no body comes back.
            return new List<AppReleaseNotes>();
        }

        public async Task<DeviceCloudConfiguration> GetDeviceSetupAsync(string serial)
        {
            string url = $"api/v1/devices/{serial}/setup";
            Request request = CreateRequest(url, "DeviceSetup");
            // The body is read straight into DeviceCloudConfiguration, the same type that
            // UpdateDeviceSetupAsync sends.
            return (await ExecuteGetRequestAsync<DeviceCloudConfiguration>(request, $"Failed to get device setup")).Data;
        }

        public async Task<List<SoftwareUpdateRelease>> GetReleaseNotesForProductTypeAsync(Guid productType)
        {
            string url = $"/api/v1/softwareupdate/{productType}/releases";
            
            RalvinexCloudRepositoryResponse<List<SoftwareUpdateReleaseDto>> result = await ExecuteGetRequestAsync<List<SoftwareUpdateReleaseDto>>(CreateRequest(url, "Releases"), $"Not able to retrieve releases from the cloud");
            // Null on failure; on success each release DTO is mapped to its model.
            return result.IsSuccess ? result.Data.Select(x => x.ToModel()).ToList() : null;
        }

        public async Task<bool> RegisterAccessorySoftwareAsync(Guid productAccessoryTypeId, RegisterAccessorySoftwareDto dto)
        {
            string url = $"/api/v1/softwareupdate/{productAccessoryTypeId}/software/state";
            
            RequestWithContent<RegisterAccessorySoftwareDto> request = CreateRequest(dto, url, "RegisterAccessorySoftware");
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePostRequestAsync<ResultDto>(request, $"Not able to register software for accessory");
            // Only the status decides the result.
            return result.IsSuccess;
        }

        public async Task<SoftwareUpdateReleaseNotes> GetReleaseNotesForSpecificSoftwareReleaseAsync(Guid productType, string softwareVersion)
        {
            string url = $"/api/v1/softwareupdate/{productType}/releases/{softwareVersion}/releasenotes";
            RalvinexCloudRepositoryResponse<SoftwareUpdateReleaseNotesDto> result = await ExecuteGetRequestAsync<SoftwareUpdateReleaseNotesDto>(CreateRequest(url, "ReleaseNotes"), $"Not able to retrieve release notes from the cloud");
            // Null on failure or when no body comes back.
            return result.IsSuccess ? result.Data?.ToModel() : null;
        }

        public async Task<IxnerenEligibilityInfo> GetDeviceIxnerenEligibilityAsync(string productSerialNumber)
        {
            var url = $"/api/v1/deviceextendedwarranty/{productSerialNumber}/eligibility";
            Request request = CreateRequest(url, "IxnerenEligibility");
            var response = await ExecuteGetRequestAsync<IxnerenEligibilityDto>(request, $"Something went wrong retrieving the Ixneren eligibility");
            // An empty eligibility object is returned when the response or its data is missing.
            return response?.Data?.ToInfo() ?? new IxnerenEligibilityInfo();
        }

        public async Task<IxnerenActivateResult> ActivateIxneRenForProductAsync(string productSerialNumber, ContactInfo contactData,
            ContactInfo shippingInfo, ContactInfo billingInfo, bool marketingOptedIn)
        {
            var url = $"/api/v1/deviceextendedwarranty/{productSerialNumber}/activate";
            // The core ContactInfo objects are placed into the DTO as they are, alongside the
            // marketing opt-in flag.
            IxnerenActivateDto activateDto = new();
            activateDto.ContactDetails = contactData;
            activateDto.MarketingOptIn = marketingOptedIn;
            activateDto.ShippingInfo = shippingInfo;
            activateDto.BillingInfo = billingInfo;
            RequestWithContent<IxnerenActivateDto> request = CreateRequest(activateDto, url, "ActivateIxnerenForProduct");
            var response = await ExecutePostRequestAsync<IxnerenActivateResultDto>(request, $"Something went wrong while activating Ixneren");
            return response.Data.FromDto();
        }

        public Task<RalvinexCloudRepositoryResponse<ResultDto>> PostReSendDoubleOptInEmail()
        {
            var url = "/api/v1/user/marketing/permissions/opt-in";
            Request request = CreateRequest(url, "PostSendDoubleOptInEmail");
            // The task is returned without being awaited. The caller receives the full response
            // wrapper, with status and error details.
            return ExecutePostRequestAsync<ResultDto>(request, $"Something went wrong with retrieving ixneren status");
        }

        public async Task<ShapeConfiguration> GetShapeConfigurationFromProductInfoAsync(ProductInfo productInfo)
        {
            // Same endpoint as GetShapeConfigurationFromProductAsync; only the source of the
            // serial differs.
            string url = $"api/v1/devices/{productInfo.Serial}/jalnoroshape/active";

            ShapeConfigurationDto shapeConfigurationDto = (await ExecuteGetRequestAsync<ShapeConfigurationDto>(CreateRequest(url, "JalnoroShape"), $"Failed to retrieve active shape configurations in cloud:")).Data;
            return shapeConfigurationDto?.Convert();
        }

        public async Task<ShapeConfiguration> GetShapeConfigurationFromProductAsync(IProduct product)
        {
            string url = $"api/v1/devices/{product.ProductInfo.Serial}/jalnoroshape/active";

            ShapeConfigurationDto shapeConfigurationDto = (await ExecuteGetRequestAsync<ShapeConfigurationDto>(CreateRequest(url, "JalnoroShape"), $"Failed to retrieve active shape configurations in cloud:")).Data;
            return shapeConfigurationDto?.Convert();
        }

        public async Task<byte[]> GetShapeConfigurationImageAsync(string configurationId, string accessToken = null, bool isDesignImage = true, int? width = null, int? height = null)
        {
            // Unauthenticated callers get null without any network call.
            if(!IsAuthenticated)
            {
                return null;
            }

            // The flag is written as lowercase "true" or "false" explicitly, unlike the bool
            // interpolation used elsewhere, which gives "True" or "False".
            string url = $"api/v1/jalnoroshape/configurations/{configurationId}/image?accessToken={accessToken}&isDesignImage={(isDesignImage ? "true":"false")}";
            // Size limits are added only when both values are positive, and a null compares as
            // false. Example: width 400 with a null height adds nothing, while 400 and 300 add
            // "&maxImageWidth=400&maxImageHeight=300".
            if(width > 0 && height > 0)
            {
                url += $"&maxImageWidth={width}&maxImageHeight={height}";
            }

            // Computed before the try block so that the catch can log the full URL.
            var fullUrl = GetAbsoluteUri(url);
            try
            {
                var preExecutionStrategy = new CloudPreExecutionStrategy(AccessToken, DeviceInfoProvider,DeviceInformation);
                var postExecutionStrategy = new CloudPostExecutionStrategy(MessengerHub);
                // Raw send with hand-attached strategies, as in
                // GetShapeConfigurationAsJsonStringAsync, so that bytes can be returned instead of
                // a parsed DTO.
                using (var result = await HttpRequestExecutor.SendAsync(new HttpRequestMessage(HttpMethod.Get, fullUrl), null, default, preExecutionStrategy, postExecutionStrategy)) {
                    if(result.IsSuccessStatusCode)
                    {
                        var bytes = await result.Content.ReadAsByteArrayAsync();
                        // The message is built lazily, only when debug logging asks for it.
                        _logger.Debug(() => $"Loading shape configurations image for configuration {configurationId} returned {bytes?.Length} bytes");
                        return bytes;
                    }
                    
                    _logger.Debug(() => $"Loading shape configurations image for configuration {configurationId} returned statuscode {result.StatusCode}");

                    // A non-success status yields null rather than an exception.
                    return null;
                } 
            }
            catch(Exception ex)
            {
                // The executor's timeout is logged with the URL to help explain timeouts.
                _logger.Warn(ex, $"Failed to retrieve shape configurations image from cloud, url: {fullUrl}, timeout: {HttpRequestExecutor.Timeout}, error {ex.Message}");
            }

            return null;
        }

        public async Task<List<AccountAccess>> GetAccountControlAccessCodesAsync()
        {
            var url = $"api/v1/user/account/access";
            Request request = CreateRequest(url, "AccountAccess");

            RalvinexCloudRepositoryResponse<List<AccountAccessDto>> response = await ExecuteGetRequestAsync<List<AccountAccessDto>>(request, $"Something went wrong getting account access");

            // A success with no body gives an empty list; a failure gives null.
            return response.IsSuccess
                ? (response.Data ?? []).Select(x => x.FromDto()).ToList()
                : null;
        }

        public async Task<AccountAccess> GenerateAccountControlAccessCodeAsync()
        {
            // The label is fixed for installation access codes.
            var accountAccessCreationDto = new AccountAccessCreationDto
            {
                Label = "Installation"
            };

            var url = $"api/v1/user/account/access/installation";
            var request = CreateRequest(accountAccessCreationDto, url, "AccountAccess");

            var response = await ExecutePostRequestAsync<AccountAccessDto>(request, $"Something went wrong generating account access");

            // Null unless the call succeeded and a body came back.
            return response is { IsSuccess: true, Data: not null }
                ? response.Data.FromDto()
                : null;
        }

        public async Task<AccountAccess> GenerateThirdPartyIntegrationAccessCodeAsync(string label)
        {
            // The anonymous object serializes to a single label property carrying the caller's
            // text.
            var body = new { label };
            var url = $"/api/v1/user/account/access/third-party-integration";
            var request = CreateRequest(body, url, "AccountAccess");

            var response = await ExecutePostRequestAsync<AccountAccessDto>(request, $"Something went wrong generating a new third party integration access code");

            // A success with no body maps an empty DTO, so the caller still gets an object. A
            // failure gives null.
            return response.IsSuccess
                ? (response.Data ?? new AccountAccessDto()).FromDto()
                : null;
        }

        public async Task<IEnumerable<DlnaServerDto>> GetDlnaServersAsync()
        {
            var url = "api/v1/dlnas";
            // The server DTOs are returned directly, with no mapping.
            return (await ExecuteGetRequestAsync<IEnumerable<DlnaServerDto>>(CreateRequest(url, "Dlna"), $"Failed to retrieve dlna servers in cloud:")).Data;
        }

        public Task<RalvinexCloudRepositoryResponse<DlnaServerDto>> CreateDlnaServerAsync(DlnaServerDto newDlnaServerDto)
        {
            var url = $"api/v1/dlnas";
            var request = CreateRequest(newDlnaServerDto, url, "Dlna");

            // Returned without awaiting, so the caller handles the full response wrapper.
            return ExecutePostRequestAsync<DlnaServerDto>(request, $"Failed to create dlna servers in cloud:");
        }

        public async Task<DlnaServerDto> UpdateDlnaServerAsync(string dlnaServerId, UpdateDlnaServerDto updateDto)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}";
            return (await ExecutePutRequestAsync<DlnaServerDto>(CreateRequest(updateDto, url, "Dlna"), $"Failed to update dlna servers {dlnaServerId} in cloud:")).Data;
        }

        public async Task<bool> DeleteDlnaServerAsync(string dlnaServerId)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}";
            // False when no body comes back.
            return (await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "Dlna"), $"Failed to delete dlna servers {dlnaServerId} in cloud:")).Data?.Result ?? false;
        }

        public async Task<IEnumerable<DlnaServerPinDto>> GetDlnaServerPinsAsync(string dlnaServerId)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}/pins";
            // Parsed as a List and returned as IEnumerable; null when no body comes back.
            return (await ExecuteGetRequestAsync<List<DlnaServerPinDto>>(CreateRequest(url, "Dlna"), $"Failed to get dlna servers pins from {dlnaServerId} in cloud:")).Data;
        }

        public async Task<DlnaServerPinDto> CreateDlnaServerPinAsync(string dlnaServerId, DlnaServerPinDto newDlnaServerPinDto)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}/pins";
            return (await ExecutePostRequestAsync<DlnaServerPinDto>(CreateRequest(newDlnaServerPinDto, url, "Dlna"), $"Failed to create dlna servers pin from {dlnaServerId} in cloud:")).Data;
        }

        public async Task<ResetEmailResult> ResetPasswordAsync(ForgotEmail forgotEmail)
        {
            var url = $"api/v1/identity/resetpassword";
            RalvinexCloudRepositoryResponse<ResetEmailResultDto> resetTokenDtoResponse = await ExecutePostRequestAsync<ResetEmailResultDto>(CreateRequest(forgotEmail.ToDto(), url, "ForgotPassword"), $"Reset password failed");
            // When there is no body, a fallback with an empty email and EmailSent false is
            // returned instead of null.
            return resetTokenDtoResponse.Data?.FromDto() ?? new ResetEmailResult{ Email = string.Empty, EmailSent = false };
        }

        public async Task<DlnaServerPinDto> UpdateDlnaServerPinsAsync(string dlnaServerId, string dlnaServerPinId, UpdateDlnaServerPinDto newDlnaServerPinDto)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}/pins/{dlnaServerPinId}";
            return (await ExecutePutRequestAsync<DlnaServerPinDto>(CreateRequest(newDlnaServerPinDto, url, "Dlna"), $"Failed to update dlna servers pin from {dlnaServerId} and id {dlnaServerPinId} in cloud:")).Data;
        }

        public async Task<bool> DeleteDlnaServerPinAsync(string dlnaServerId, string dlnaServerPinId)
        {
            var url = $"api/v1/dlnas/{dlnaServerId}/pins/{dlnaServerPinId}";
            return (await ExecuteDeleteRequestAsync<ResultDto>(CreateRequest(url, "Dlna"), $"Failed to delete dlna servers pin on {dlnaServerId} and id {dlnaServerPinId} in cloud:")).Data?.Result ?? false;
        }

        public async Task<List<PersonalizedFeed>> GetPersonalizedFeedAsync(bool skipRead)
        {
            // The bool formats as "True" or "False" in the query.
            var url = $"api/v1/personalizedfeed?skipRead={skipRead}";
            Request request = CreateRequest(url, "PersonalizedFeed");

            RalvinexCloudRepositoryResponse<List<PersonalizedFeedDto>> response = await ExecuteGetRequestAsync<List<PersonalizedFeedDto>>(request, $"Something went wrong fetching personalized feed");

            // Null on failure; a success with no body also gives null because of the
            // null-conditional Convert.
            return response.IsSuccess ? response.Data?.Convert() : null;
        }

        public async Task<bool> ChangePersonalizedFeedAsync(string feedItemId, bool isRead = true, bool isActedOn = false, bool isDismissed = false)
        {
            var url = $"api/v1/personalizedfeed/{feedItemId}";
            // All three flags are sent on every call. The defaults mark the item read without
            // setting acted-on or dismissed.
            RequestWithContent<Dictionary<string, bool>> request =
                CreateRequest(
                    new Dictionary<string, bool> {{"isRead", isRead}, {"isActedOn", isActedOn}, {"isDismissed", isDismissed}}, url,
                    "PersonalizedFeed");

            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecutePutRequestAsync<ResultDto>(request, $"Something went wrong updating personalized feed");

            return response.IsSuccess;
        }

        public async Task<bool> RemovePersonalizedFeedAsync(string feedItemId)
        {
            var url = $"api/v1/personalizedfeed/{feedItemId}";
            Request request = CreateRequest(url, "PersonalizedFeed");

            RalvinexCloudRepositoryResponse<ResultDto> response = await ExecuteDeleteRequestAsync<ResultDto>(request, $"Something went wrong deleting personalized feed");

            return response.IsSuccess;
        }

        /// <summary>
        /// Gets user maintenance notifications
        /// </summary>
        public async Task<MaintainanceNotification> GetMaintenanceNotificationAsync(bool onlyActive = true) {
            string url = "api/v1/mobileapp/maintenance/notification";
            // The strategy is built explicitly from the current token, as for the release notes
            // call.
            var strategy = new CloudPreExecutionStrategy(AccessToken, DeviceInfoProvider, DeviceInformation);

            var result = await ExecuteGetRequestAsync<MaintainanceNotification>(CreateRequestWithStrategy(url, "MaintenanceNotification", strategy), $"Failed to check maintainance notifications");
            // Null on failure.
            return result.IsSuccess ? result.Data : null;
        }

        /// <summary>
        /// Null or empty strings are skipped, so the form carries no blank text fields.
        /// </summary>
        private static void AddIfNotEmpty(MultipartFormDataContent content, string name, string value)
        {
            if(!string.IsNullOrEmpty(value)) {
                content.Add(new StringContent(value), name);
            }
        }

        /// <summary>
        /// Null attachments are skipped. Others become binary parts, with the attachment's Name as
        /// the file name.
        /// </summary>
        private static void AddIfNotEmpty(MultipartFormDataContent content, string name, Attachment attachment)
        {
            if (attachment != null)
            {
                content.Add(new ByteArrayContent(attachment.Content), name, attachment.Name);
            }
        }

        /// <summary>
        /// Builds a form with up to two log files; a null attachments object gives an empty form.
        /// </summary>
        private MultipartFormDataContent CreateDiagnosticsFilesFormContent(Attachments attachments)
        {
            var content = new MultipartFormDataContent();
            AddIfNotEmpty(content, "appLogFile", attachments?.CurrentAppLog);
            AddIfNotEmpty(content, "appLogFile2", attachments?.PreviousAppLog);
            return content;
        }

        public async Task<List<ProjectorMode>> GetProjectorModelsAsync()
        {
            string url = $"/api/v1/projectormode/models";
            Request request = CreateRequest(url, "ProjectorMode");
            RalvinexCloudRepositoryResponse<List<ProjectorModeDto>> response = await ExecuteGetRequestAsync<List<ProjectorModeDto>>(request, $"Something went wrong retrieving the projector models");
            return response?.Data?.Select(x => x.FromDto()).ToList() ?? new List<ProjectorMode>();
        }

        public async Task<List<PUCRecord>> GetPUCRecordsAsync()
        {
            const string url = $"api/v1/puc/records";
            RalvinexCloudRepositoryResponse<List<PUCRecordDto>> response = await ExecuteGetRequestAsync<List<PUCRecordDto>>(CreateRequest(url, "PUC records"), $"Failed to obtain puc records");
            return response?.Data?.Select(x => x.FromDto()).ToList() ?? new List<PUCRecord>();
        }

        public async Task<bool> SubmitFeedbackAsync(CloudApiRegisterFeedbackModel feedback, Attachments attachments)
        {
            var url = "api/v1/support/feedback";
            MultipartFormDataContent feedbackFormContent = CreateFeedbackFormContent(feedback, attachments);
            var baseRequest = new RequestWithContent<MultipartFormDataContent>(GetAbsoluteUri(url).AbsoluteUri, feedbackFormContent);

            // The analytics name is assigned after ConfigureRequest has run.
            var request = ConfigureRequest(baseRequest);
            request.AnalyticsName = "Feedback";
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePostRequestAsync<ResultDto>(request, $"Failed to register feedback");

            // Only an explicit false logs a warning. A missing body returns false without logging.
            if(result.Data?.Result == false)
            {
                _logger.Warn("An error occurred while sending a feedback email.");
            }

            return result.Data?.Result == true;
        }

        public async Task<bool> SubmitErrorDataAsync(ErrorReportData errorReportData, Attachments attachments)
        {
            string url = "api/v1/support/register-error?key=YOUR_ERROR_REPORT_KEY";
            // The form combines report fields, local device details and up to two log files.
            MultipartFormDataContent formContent = CreateFormContent(errorReportData, attachments);
            var baseRequest = new RequestWithContent<MultipartFormDataContent>(GetAbsoluteUri(url).AbsoluteUri, formContent);
            var request = ConfigureRequest(baseRequest);
            RalvinexCloudRepositoryResponse<ResultDto> result = await ExecutePostRequestAsync<ResultDto>(request, $"Failed to create error report");

            // As with feedback, only an explicit false is logged, and a missing body still returns
            // false.
            if(result.Data?.Result == false)
            {
                _logger.Warn("An error occoured while sending an error report.");
            }

            return result.Data?.Result == true;
        }

        public async Task<ProductIotStatus> GetCloudConnectionStatusForProductAsync(IProduct product)
        {
            var url = $"api/v1/devices/{product.ProductInfo.Serial}/iot/status";
            var result = await ExecuteGetRequestAsync<ProductIoTStatusDto>(CreateRequest(url, "IoTStatus"),$"Failed to retrieve product iot status in cloud:");
            // The message is built lazily and formats the product and the response wrapper through
            // their ToString.
            _logger.Debug(() => $"Cloud IoT status for product {product}: {result}");

            if (result?.Data is not null)
            {
                return result.Data.FromDto();
            }

            // A missing body yields a status of None rather than null.
            return new ProductIotStatus
            {
                Status = IotStatus.None
            };
        }

        public async Task<RalvinexCloudRepositoryResponse<ResultDto>> AssociateWeChatThirdPartyLoginAsync(ExternalProviderSignInResult externalProviderSignInResult)
        {
            var url = "/api/v1/identity/associate";
            // The provider name is fixed, and the token and context are copied from the sign-in
            // result.
            var body = new Dictionary<string, string>
            {
                { "provider", "WeChat" },
                { "authToken", externalProviderSignInResult.AccessToken },
                { "authContext", externalProviderSignInResult.AuthenticationContext },
            };
            RequestWithContent<Dictionary<string, string>> request = CreateRequest(body, url, "AssociateWeChatThirdPartyLogin");
            // The full response is returned so the caller can inspect status and errors.
            return await ExecutePostRequestAsync<ResultDto>(request, $"Something went wrong when associating WeChat third-party login");
        }

        public async Task<RelovedResult> GetRelovedDeviceInformationAsync(string serialNumber)
        {
            var url = $"/api/v1/devices/{serialNumber}/reloved";
            RalvinexCloudRepositoryResponse<RelovedDto> response = await ExecuteGetRequestAsync<RelovedDto>(CreateRequest(url, "Reloved"), $"Unable to retrieve reloved information");
            // Null unless the call succeeded and a body came back.
            return response != null && response.IsSuccess && response.Data != null ? response.Data.FromDto() : null;
        }

        /// <summary>
        /// The fields are added in this order. The version and device fields come from the local
        /// device info provider, and empty values are left out.
        /// </summary>
        private MultipartFormDataContent CreateFormContent(ErrorReportData supportData, Attachments attachments)
        {
            var content = new MultipartFormDataContent();
            AddIfNotEmpty(content, "description", supportData.Description);
            AddIfNotEmpty(content, "sessionKey", supportData.SessionKey);
            AddIfNotEmpty(content, "products", supportData.ProductString);
            AddIfNotEmpty(content, "version", _deviceInfoProvider.VersionNumber);
            AddIfNotEmpty(content, "device", _deviceInfoProvider.Manufacturer);
            AddIfNotEmpty(content, "appLogFile", attachments?.CurrentAppLog);
            AddIfNotEmpty(content, "appLogFile2", attachments?.PreviousAppLog);
            return content;
        }

        private MultipartFormDataContent CreateFeedbackFormContent(CloudApiRegisterFeedbackModel feedbackModel, Attachments attachments)
        {
            var content = new MultipartFormDataContent();
            // The model is serialized with System.Text.Json. A null model serializes to "null",
            // which is not empty, so this part is always added.
            AddIfNotEmpty(content, "modelAsJson", JsonSerializer.Serialize(feedbackModel));
            AddIfNotEmpty(content, "appLogFile", attachments?.CurrentAppLog);
            AddIfNotEmpty(content, "appLogFile2", attachments?.PreviousAppLog);
            // A third file, the diagnostics attachment, is added only for feedback forms.
            AddIfNotEmpty(content, "diagnosticsFile", attachments?.DiagnosticsAttachment);
            return content;
        }
    }
}
