using OneApp.Cloud.DTO.Dlna;
using OneApp.Cloud.DTO.Product.ToneTouch;
using OneApp.Cloud.Models;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Data.Mail;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.DeviceAuthenticity;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.Iot;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Marketing;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Mobile;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;
using OneApp.Core.Models.Product.Logging;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Core.Models.ProductHealthCenter.Upload;
using OneApp.Core.Models.ReleaseNotes;
using OneApp.Core.Models.Reloved;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Core.Models.Support;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Cloud
{
    /// <summary>
    /// Every cloud call the app makes, authorised with AccessToken.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// The token used for requests; settable so the caller can replace it after sign-in or
        /// refresh.
        /// </summary>
        string AccessToken { get; set; }

        /// <returns>{ListProductInfo}</returns>
        Task<List<ProductInfo>> GetAccountDevicesAsync();

        /// <returns>{List} with {ListPUCRecord}</returns>
        Task<List<PUCRecord>> GetPUCRecordsAsync();

        Task<UserInfo> GetUserAsync();

        Task<List<AccountAccess>> GetAccountControlAccessCodesAsync();

        Task<AccountAccess> GenerateAccountControlAccessCodeAsync();

        Task<bool> RevokeAccountControlAccessCodesAsync(string pinCode);

        Task<AccountAccess> GenerateThirdPartyIntegrationAccessCodeAsync(string label);

        Task<LoginAccessToken> LoginAsImpersonatorAsync(string pinCode);

        /// <param name="typeNumber">Product type number.</param>
        /// <returns>PDID metadata</returns>
        Task<List<MaterialInformation>> GetMaterialsAsync(string typeNumber);

        Task<MaterialInformation> GetMaterialInformationAsync(string typeNumber, string itemNumber);

        /// <summary>
        /// Overload that looks up material information by serial number, with an optional cloud id.
        /// </summary>
        Task<MaterialInformation> GetMaterialInformationAsync(string serialNumber, Guid? cloudId);

        Task<bool> DeleteAccountAsync();

        Task<AccountConsent> GetAllowRemoteDiagnosticsConsentAsync();

        /// <summary>
        /// hours sets how long the remote diagnostics consent lasts.
        /// </summary>
        Task<bool> PutAllowRemoteDiagnosticsConsentAsync(bool includeAppConsent, int hours);

        Task<bool> DeleteAllowRemoteDiagnosticsConsentAsync();

        Task<bool> UpdateContactInfoAsync(ContactInfo contactDto);

        /// <summary>
        /// verificationData is optional and defaults to null.
        /// </summary>
        Task<RegisteredDeviceInfo> PostAccountDeviceAsUserAsync(DeviceInfo deviceDto, DeviceVerificationData verificationData = null);

        /// <summary>
        /// Owner registration returns a ResultBlock, unlike the user variant, which returns the
        /// info directly.
        /// </summary>
        Task<ResultBlock<RegisteredDeviceInfo>> PostAccountDeviceAsOwnerAsync(DeviceInfo deviceDto, DeviceVerificationData verificationData = null);

        /// <summary>
        /// reason defaults to an empty string when the caller gives none.
        /// </summary>
        Task<Models.Base.CloudResponse<bool>> DeleteAccountDeviceAsync(string serial, string reason = "");

        /// <summary>
        /// isTestAccount is passed through with the registration.
        /// </summary>
        Task<Models.Base.CloudResponse<RegistrationResponse>> RegisterAsync(Registration registrationDto, bool isTestAccount);

        Task<RegisteredDeviceInfo> UpdateDeviceAsync(DeviceInfo accountDeviceDto);

        Task<bool> UpdateDeviceSetupAsync(string serial, DeviceCloudConfiguration deviceCloudConfiguration);

        Task<DeviceCloudConfiguration> GetDeviceSetupAsync(string serial);

        Task<bool> ExistsOnAnotherAccountAsync(string serial);

        /// <summary>
        /// T must be a reference type, so a missing setting can come back as null.
        /// </summary>
        Task<T> GetSettingAsync<T>(string key) where T : class;

        /// <summary>
        /// value is an object, so any serializable shape can be stored under the key.
        /// </summary>
        Task<bool> SaveSettingAsync(string key, object value);

        Task<bool> DeleteSettingAsync(string key);

        Task<ContactInfo> SaveContactInfoAsync(ContactInfo contactInfo);

        Task<string> AuthenticateWithDeezerAsync(string username, string password);

        /// <returns>TidalAccessToken</returns>
        Task<TidalAccessToken> GetTidalAccessTokenFromAccountAsync();

        Task<ResetEmailResult> ResetPasswordAsync(ForgotEmail forgotEmail);

        Task<DTO.Mobile.AccountMobileInfoResponseDto> RegisterAppSignInAsync();

        /// <summary>
        /// Feature flags come wrapped in a ResultBlock.
        /// </summary>
        Task<ResultBlock<List<FeatureFlag>>> GetFeatureFlagsAsync();

        Task<AccountOptions> GetAccountOptionsAsync();

        Task<AccountAppInfo> GetAccountAppInfoAsync();

        Task<bool> UpdateAccountOptionsAsync(AccountOptions accountOptionsDto);

        /// <param name="assetPackageName">Name of the asset package to get the metadata of</param>
        /// <returns>The metadata of the asset package</returns>
        Task<List<ProductImage>> GetImagePackageMetaDataAsync(string assetPackageName);

        Task<bool> RegisterForNotificationsAsync(string deviceToken, string platformHandle);

        Task<bool> UnregisterForNotificationsAsync(string deviceToken, string platformHandle);

        Task<List<ProductTypeInfo>> GetProductTypeDataBulkAsync();
        /// <summary>
        /// Bulk fetch of all PowerLink speaker types in one call, alongside the product type bulk
        /// fetch.
        /// </summary>
        Task<List<Core.Models.Product.Powerlink.PowerLinkSpeakerType>> GetPowerLinkSpeakerDataBulkAsync();

        /// <summary>
        /// Sends text and language and gets back x, y, z coordinates and a reason.
        /// </summary>
        Task<Text2IxsavexDto.Result> GetIxsavexFromText(Text2IxsavexDto.Request ixsavexRequest);

        /// <returns>MobileContextInfo</returns>
        Task<MobileContextInfo> GetMobileContextAsync();

        /// <summary>
        /// Returns a product-specific access token, separate from the account token.
        /// </summary>
        Task<string> GetAccessTokenForProductAsync(IProduct product);

        /// <param name="product">to check the status of</param>
        Task<ProductIotStatus> GetCloudConnectionStatusForProductAsync(IProduct product);

        /// <summary>
        /// Looks up a Shape configuration by a token rather than by product.
        /// </summary>
        Task<ShapeConfiguration> GetShapeConfigurationByTokenAsync(string token);

        /// <summary>
        /// accessToken is optional and defaults to null.
        /// </summary>
        Task<ShapeConfigurationAssignmentResult> SetShapeConfigurationOnProductAsync(IProduct product, string configurationId, string accessToken = null);

        /// <param name="productInfo">The ProductInfo object for Shape asset contentId.</param>
        Task<ShapeConfiguration> GetShapeConfigurationFromProductInfoAsync(ProductInfo productInfo);

        Task<ShapeConfiguration> GetShapeConfigurationFromProductAsync(IProduct product);

        /// <param name="configurationId">The Id of the configuration</param>
        /// <param name="accessToken">an optional token to use</param>
        /// <param name="isDesignImage">Selects the Shape path. Is Design Image is used</param>
        /// <param name="width">No longer used. Here to not break the older version of the app</param>
        /// <param name="height">No longer used. Here to not break the older version of the app</param>
        /// <returns>Image bytes or null</returns>
        Task<byte[]> GetShapeConfigurationImageAsync(string configurationId, string accessToken = null, bool isDesignImage = true, int? width = null, int? height = null);

        /// <param name="configurationId">The Id of the configuration</param>
        /// <param name="accessToken">an optional token to use</param>
        Task<string> GetShapeConfigurationAsJsonStringAsync(string configurationId, string accessToken = null);

        Task<IEnumerable<DlnaServerDto>> GetDlnaServersAsync();

        /// <summary>
        /// Creation returns a wrapper response rather than the bare DTO.
        /// </summary>
        Task<RalvinexCloudRepositoryResponse<DlnaServerDto>> CreateDlnaServerAsync(DlnaServerDto newDlnaServerDto);

        Task<DlnaServerDto> UpdateDlnaServerAsync(string dlnaServerId, UpdateDlnaServerDto updateDto);

        Task<bool> DeleteDlnaServerAsync(string dlnaServerId);

        Task<IEnumerable<DlnaServerPinDto>> GetDlnaServerPinsAsync(string dlnaServerId);

        /// <summary>
        /// Feedback and its attachments are sent together.
        /// </summary>
        Task<bool> SubmitFeedbackAsync(CloudApiRegisterFeedbackModel feedback, Attachments attachments);

        Task<bool> SubmitErrorDataAsync(ErrorReportData errorReportData, Attachments attachments);

        Task<DlnaServerPinDto> CreateDlnaServerPinAsync(string dlnaServerId, DlnaServerPinDto newDlnaServerPinDto);

        Task<DlnaServerPinDto> UpdateDlnaServerPinsAsync(string dlnaServerId, string dlnaServerPinId, UpdateDlnaServerPinDto newDlnaServerPinDto);

        Task<bool> DeleteDlnaServerPinAsync(string dlnaServerId, string dlnaServerPinId);

        Task<MarketingPermissionsInfo> GetMarketingPermissionsAsync();

        Task<bool> UpdateMarketingPermissionsAsync(Dictionary<string, bool> updatedMarketingPermssion);

        Task<TermsAndPrivacy> GetTermsAndPrivacyAsync();

        Task<bool> UpdateTermsAndPrivacyAsync(TermsAndPrivacy termsAndPrivacyDto);

        /// <param name="platform">Client platform</param>
        /// <param name="platformVersion">Version of client platform</param>
        /// <param name="appVersion">Version of client app</param>
        Task<MobileAppVersionCheckResult> GetMobileAppVersionCheckAsync(string platform, string platformVersion, string appVersion);

        /// <summary>
        /// onlyActive defaults to true, so only current notifications come back unless asked
        /// otherwise.
        /// </summary>
        Task<MaintainanceNotification> GetMaintenanceNotificationAsync(bool onlyActive = true);

        Task<LinkedProductInfo> AddLinkedProductAsync(string serialNumber, LinkedProductInfo linkedProduct);

        Task<LinkedProductInfo> UpdateLinkedProductAsync(string serialNumber, LinkedProductInfo updatableLinkedProduct);

        Task<bool> RemoveLinkedProductAsync(string serialNumber, string linkedProductId);

        /// <summary>
        /// A null outputType is allowed.
        /// </summary>
        Task<bool> RemoveAllLinkedProductsAsync(string serialNumber, OutputType? outputType);

        Task<bool> ResendVerificationEmailAsync();

        Task<ToneTouchList> GetToneTouchPresetAsync(string typeName);

        Task<ToneTouchList> GetDefaultToneTouchPresetsAsync(string typeName);

        /// <param name="typeName">Product Type Name.</param>
        /// <param name="toneTouchPreset">Updated Tone Touch Preset.</param>
        Task<bool> UpdateToneTouchPresetAsync(string typeName, ToneTouchList toneTouchPreset);

        /// <param name="typeName">Product Type Name.</param>
        Task<bool> RemoveAllToneTouchPresetsAsync(string typeName);

        /// <summary>
        /// Checks by product type, serial number and the version currently installed.
        /// </summary>
        Task<AvailableSoftwareUpdateInfo> CheckForAvailableSoftwareUpdateAsync(Guid productTypeId, string serialNumber, string currentVersion);

        /// <summary>
        /// Same lookup, but for a named target version instead of the latest.
        /// </summary>
        Task<AvailableSoftwareUpdateInfo> CheckForSpecifiedSoftwareVersionAsync(Guid productTypeId, string serialNumber, string targetVersion);

        /// <param name="productAccessoryTypeId">Mozart Connect product type id</param>
        /// <param name="seriaNumber">Mozart Connect serial number</param>
        /// <param name="version">Mozart Connect app version</param>
        /// <returns>AvailableAccessorySoftwareUpdateInfo object with DisplayStringId to display Text</returns>
        Task<AvailableAccessorySoftwareUpdateInfo> CheckForAvailableAccessorySoftwareUpdateAsync(Guid productAccessoryTypeId, string seriaNumber, string version);

        Task<bool> RegisterAccessorySoftwareAsync(Guid productAccessoryTypeId, DTO.SoftwareUpdate.RegisterAccessorySoftwareDto dto);

        Task<SoftwareUpdateReleaseNotes> GetReleaseNotesForSpecificSoftwareReleaseAsync(Guid productType, string softwareVersion);

        Task<List<SoftwareUpdateRelease>> GetReleaseNotesForProductTypeAsync(Guid productType);

        Task<bool> UpdateNetRadioFavoriteAsync(IEnumerable<RadioFavouriteOrderModel> orderList);

        /// <summary>
        /// skip pages through results; filterByCurrentCountry narrows them to the current country.
        /// </summary>
        Task<NetRadioSearchResult> SearchNetRadioAsync(string term, int skip, bool filterByCurrentCountry);

        /// <summary>
        /// Overload taking raw name/value query pairs, in order, with duplicates allowed by the
        /// list type.
        /// </summary>
        Task<NetRadioSearchResult> SearchNetRadioAsync(List<(string paramName, string value)> query);

        Task<bool> ActivateNetRadioAsync();

        Task<List<NetRadioInfo>> GetNetRadioCountryStationsAsync();

        Task<List<NetRadioInfo>> GetNetRadioNearMeStationsAsync();

        Task<List<NetRadioInfo>> GetFavoriteStationsAsync();

        /// <summary>
        /// parentId defaults to null to start from the top level.
        /// </summary>
        Task<List<NetRadioBrowseResult>> GetBrowseLocationAsync(string parentId = null);

        Task<List<NetRadioBrowseResult>> GetBrowseGenreAsync(string parentId = null);

        Task<List<NetRadioBrowseResult>> GetBrowseLanguageAsync();

        Task<List<NetRadioStreamInfo>> GetStationStreamListAsync(string id);

        /// <summary>
        /// order defaults to 0.
        /// </summary>
        Task<bool> PutNetRadioFavoriteAsync(string stationId, int order = 0);

        Task<bool> RemoveNetRadioFavoriteAsync(string stationId);

        /// <summary>
        /// Upload flow: request a specification, upload with IAppContentClient, then confirm.
        /// </summary>
        Task<SpecificationResponse> RequestSpecificationForImageUploadAsync();

        Task<bool> ConfirmSupportImageUploadAsync(string id);

        /// <summary>
        /// Device uploads follow the same request, upload, confirm sequence keyed by serial number.
        /// </summary>
        Task<DeviceUploadSpecification> GetDeviceUploadSpecificationAsync(string serialNumber, DeviceUploadRequest request);

        Task<bool> ConfirmDeviceUploadAsync(string serialNumber, DeviceUploadSpecification specification);

        /// <summary>
        /// The tuple reports separately whether the email clashed and whether the change began.
        /// </summary>
        Task<(bool IsSuccess, bool NewEmailInUse)> ChangeAccountEmailAsync(string newEmail);

        Task<bool> CancelEmailVerificationAsync();

        Task<ChangePasswordResponse> ChangeAccountPasswordAsync(string currentPassword, string newPassword);

        Task<List<PersonalizedFeed>> GetPersonalizedFeedAsync(bool skipRead);

        /// <summary>
        /// Defaults mark the item read without acting on or dismissing it.
        /// </summary>
        Task<bool> ChangePersonalizedFeedAsync(string feedItemId, bool isRead = true, bool isActedOn = false, bool isDismissed = false);

        Task<bool> RemovePersonalizedFeedAsync(string feedItemId);

        Task<bool> GetMozartSoftwareBetaStatusAsync(string serialNumber);

        Task<bool> SetMozartSoftwareBetaStatusAsync(string serialNumber, bool joinBetaProgram);

        Task<WeChatAuthenticationResponse> AuthenticateWithWeChatAsync(string url);

        /// <summary>
        /// The app configuration is passed in with the ticket.
        /// </summary>
        Task<CenterCode> SendCenterCodeTicketForMozartAsync(DTO.Product.CenterCodeMozartDto centerCodeMozartTicket, IAppConfiguration appConfiguration);

        Task<bool> AttachAppLogsToCenterCodeForMozartAsync(Attachments attachments, IAppConfiguration appConfiguration, string ticketFeedbackId);

        Task<List<LocationItem>> GetDeviceLocationsAsync();

        Task<List<SuggestedLocationItem>> GetDeviceGroupingsAsync();

        /// <param name="locationName">Name of the new location</param>
        /// <param name="countryCode">2 letter country code of the new location</param>
        /// <param name="metadata">The metadata to include with the new location</param>
        Task<LocationItem> CreateUserLocationAsync(string locationName, string countryCode, Dictionary<string, string> metadata);

        /// <param name="updatedLocation">Data object containing information to update with</param>
        Task<bool> UpdateUserLocationAsync(string locationId, LocationItem updatedLocation);

        Task<bool> DeleteUserLocationAsync(string locationId);

        Task<bool> DeleteAllUserLocationsAsync();

        /// <param name="locationId">ID of the specified location</param>
        /// <param name="zoneName">Name of the new zone</param>
        /// <param name="metadata">The metadata to include with the new zone</param>
        Task<ZoneItem> CreateZoneInLocationAsync(string locationId, string zoneName, Dictionary<string, string> metadata);

        /// <param name="updatedZone">Data object containing information to update with</param>
        Task<bool> UpdateZoneInUserLocationAsync(string locationId, string zoneId, ZoneItem updatedZone);

        Task<bool> DeleteZoneInUserLocationAsync(string locationId, string zoneId);

        /// <summary>
        /// Adds several devices to one zone in a single call.
        /// </summary>
        Task<bool> AddDevicesToZoneInUserLocatioAsync(string locationId, string zoneId, List<string> devicesToAdd);

        /// <param name="externalProviderSignInResult">The result of the user selecting the account of their provider</param>
        Task<RalvinexCloudRepositoryResponse<DTO.ResultDto>> AssociateWeChatThirdPartyLoginAsync(ExternalProviderSignInResult externalProviderSignInResult);

        Task<AccountControlFinalizationContext> GetAccountControlFinalizationContextAsync();

        /// <returns>null or a preferred dealer object.</returns>
        Task<PreferredDealer> GetPreferredDealerAsync();

        /// <param name="latitude">Client's latitude as obtained from geolocation services.</param>
        /// <param name="longitude">Client's longitude as obtained from geolocation services.</param>
        /// <param name="count">Number of closest dealers to return.</param>
        /// <returns>a list of dealers sorted by distance from the client</returns>
        Task<List<NearestDealer>> GetNearestDealerListAsync(double latitude, double longitude, int count);

        /// <param name="dealerId">Unique id of the dealer to mark as preferred</param>
        /// <returns>true if the preferred dealer was successfully set</returns>
        Task<bool> SetPreferredDealerAsync(string dealerId);

        /// <returns>a list of dealers</returns>
        Task<List<Dealer>> GetDealerListAsync();

        /// <summary>
        /// Finalises account control using the given pin code.
        /// </summary>
        Task<bool> AddAccountControlFinalizationAsync(string pinCode, AccountControlFinalizationSummary finalizationModel);

        /// <param name="appLogsUploadRequest">request to SS</param>
        Task<(DeviceUploadSpecification specification, string errorMessage)> GetAppLogsUploadSpecificationAsync(AppLogsUploadRequest appLogsUploadRequest);

        /// <param name="appLogsFileId">the ID of the app log file to check</param>
        /// <returns>an indication if message was successfully uploaded and the URL to the uploaded file</returns>
        Task<(bool isSuccess, string errorMessage)> ConfirmAppLogsUploadAsync(string appLogsFileId);

        Task<List<Core.Models.Product.Projector.ProjectorMode>> GetProjectorModelsAsync();

        /// <param name="productSerialNumber">Unique number for the device.</param>
        /// <returns>Detailed eligibility information</returns>
        Task<Core.Models.Ixneren.IxnerenEligibilityInfo> GetDeviceIxnerenEligibilityAsync(string productSerialNumber);

        /// <summary>
        /// Contact, shipping and billing details are passed separately; marketing opt-in goes with
        /// them.
        /// </summary>
        Task<Core.Models.Ixneren.IxnerenActivateResult> ActivateIxneRenForProductAsync(string productSerialNumber, ContactInfo contactData, ContactInfo shippingInfo, ContactInfo billingInfo, bool marketingOptedIn);

        Task<List<AppReleaseNotes>> GetAppReleaseNotesAsync();

        /// <returns>Cloud response that returns if the resend was a success and error message if failed.</returns>
        Task<RalvinexCloudRepositoryResponse<DTO.ResultDto>> PostReSendDoubleOptInEmail();

        /// <param name="serialNumber">Product's serial number.</param>
        /// <param name="softwareVersion">Software version of the product.</param>
        Task<(bool result, string errorMessage)> GetShouldRequestNPSFeedbackAsync(string serialNumber, string softwareVersion);

        Task<bool> RegisterNPSFeedbackForProductAsync(RegisterNPSFeedback feedbackModel);

        Task<SpecificationResponse> FileUploadRequestAsync(string projectId);

        Task<bool> UploadDeviceProductionDataAsync(DeviceProductionData productionData);

        /// <summary>
        /// Uploads a batch of production records in one call, unlike the single-record method
        /// above.
        /// </summary>
        Task<bool> UploadSyrotecDeviceProductionDataAsync(List<DeviceProductionData> deviceProductionDatas);

        Task<RelovedResult> GetRelovedDeviceInformationAsync(string serialNumber);
    }
}
