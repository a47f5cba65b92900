/*
 * Decides whether to show a WeChat sheet to the signed-in user, and which one.
 * StartWeChatCheckAsync loads the "OneApp.WeChatCampaign" feature flag into _weChatFeatureFlag. If
 * the flag exists, CheckWhatSheetToDisplayAsync compares the user's identity provider and social
 * logins with two stored preferences to choose the migration sheet or the campaign sheet.
 * ShowSheetForWeChat records that sheet as seen, then hands it to the sheet manager along with the
 * WeChat authentication manager. AddWeChatToSocialLoginsAsync sends a linking result to the
 * repository and shows a notification, followed by the campaign sheet on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Cloud;
using OneApp.Cloud.DTO;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.Managers.Social
{
    public class WeChatCampaignManager : IWechatCampaignManager
    {
        /// <summary>
        /// Metadata keys, also read by WeChatAuthenticationManager.OpenCompetitionURL.
        /// </summary>
        public static readonly string _appURL = "appURL";
        public static readonly string _campaignURL = "campaignURL";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WeChatCampaignManager));

        private readonly IAppManagers _appManagers;
        /// <summary>
        /// The Lazy wrappers mean these dependencies are resolved on first use through the
        /// properties below, not in the constructor.
        /// </summary>
        private readonly Lazy<IStorageService> _storageService;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly Lazy<IWeChatAuthenticationManager> _weChatAuthenticationManager;
        /// <summary>
        /// Set by StartWeChatCheckAsync, and null until then or when no matching flag exists. Both
        /// the sheet choice and the post-link sheet read it.
        /// </summary>
        private FeatureFlag _weChatFeatureFlag;



        public WeChatCampaignManager(IAppManagers appManagers, Lazy<IStorageService> storageService, Lazy<IRepository> repository, Lazy<ITinyMessengerHub> tinyMessengerHub, Lazy<ISheetManager> sheetmanager, Lazy<IWeChatAuthenticationManager> weChatAuthenticationManager)
        {

            _appManagers = appManagers;

            _storageService = storageService;
            _repository = repository;
            _tinyMessengerHub = tinyMessengerHub;
            _sheetManager = sheetmanager;
            _weChatAuthenticationManager = weChatAuthenticationManager;

        }

        public IStorageService StorageService => _storageService.Value;

        public IRepository Repository => _repository.Value;

        public IWeChatAuthenticationManager WeChatAuthenticationManager => _weChatAuthenticationManager.Value;

        public ISheetManager Sheetmanager => _sheetManager.Value;

        /// <summary>
        /// Entry point; nothing more happens when no matching flag is found.
        /// </summary>
        public async Task StartWeChatCheckAsync()
        {
            _weChatFeatureFlag = await GetFeatureFlagIfAnyAsync();
            if (_weChatFeatureFlag is not null)
            {
                await CheckWhatSheetToDisplayAsync();
            }
        }

        /// <summary>
        /// async void, so callers cannot await it. It returns quietly on a null result and reports
        /// an empty access token as the default failure without calling the repository.
        /// </summary>
        private async void AddWeChatToSocialLoginsAsync(ExternalProviderSignInResult providerSignInResult)
        {
            if (providerSignInResult is not null)
            {
                if (string.IsNullOrEmpty(providerSignInResult.AccessToken))
                {
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WeChatAssociateDefaultErrorNotification, NotificationType.Error));
                    return;
                }
                var response = await Repository.AssociateWeChatThirdPartyLoginAsync(providerSignInResult);

                var url = string.Empty;
                var campaignDesc = string.Empty;

                // The check is true only when Data is non-null and its Result is true; otherwise
                // the error-code branches below decide the notification.
                if (response.Data?.Result is true)
                {
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WeChatAssociateSuccessNotification, NotificationType.Success));

                    if(_weChatFeatureFlag is not null)
                    {
                        // If the flag is null, url and campaignDesc stay empty. No header is
                        // passed, so the default competition header is used, and an empty
                        // description is kept as it is because only null falls back.
                        _weChatFeatureFlag.Metadata.TryGetValue("url", out url);
                        _weChatFeatureFlag.Metadata.TryGetValue("campaignDescription", out campaignDesc);
                    }
                    
                    // Showing the campaign sheet also stores url as the last seen campaign URL.
                    ShowSheetForWeChat(true, url, campaignDescription: campaignDesc);
                }
                else if (response.ErrorCode == "Error_AssociateLoginFailed")
                {
                    // Error_AssociateLoginFailed maps to the already-bound notification, and every
                    // other failure gets the default error notification.
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WeChatAssociateAlreadyBindedNotification, NotificationType.Error));
                }
                else
                {
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WeChatAssociateDefaultErrorNotification, NotificationType.Error));
                }

            }
        }



        private async Task CheckWhatSheetToDisplayAsync()
        {
            //Verify or user should see a campaign announcement or WeChat migration
            var user = await Repository.GetUserAsync();
            // Nothing is shown when the user cannot be loaded.
            if (user is null)
            {
                return;
            }

            if (_weChatFeatureFlag is not null && WeChatAuthenticationManager is not null)
            {
                var currentCampaignURL = string.Empty;
                var campaignDescription = string.Empty;
                var campaignHeader = string.Empty;
                _weChatFeatureFlag.Metadata.TryGetValue(_campaignURL, out currentCampaignURL);
                _weChatFeatureFlag.Metadata.TryGetValue("campaignDescription", out campaignDescription);
                _weChatFeatureFlag.Metadata.TryGetValue("campaignHeader", out campaignHeader);

                // "Migrated" means wechat is the identity provider, and "associated" means
                // "WeChat" appears in SocialLogins.
                var isUserMigrated = user.IdentityProvider == "wechat";
                var hasUserAssociatedWeChat = user.SocialLogins.Contains("WeChat");
                // The migration sheet is shown at most once, because ShowSheetForWeChat sets this
                // preference when it shows that sheet.
                var hasUserSeenWeChatMigration = _storageService.Value.LoadPreference<bool>("HasUserSeenWeChatMigrationKey", false);
                // The campaign counts as seen only if the stored URL equals the current one, so a
                // new campaignURL in the flag makes the sheet show again.
                var hasUserSeenCampaign = _storageService.Value.LoadPreference<string>("HasUserSeenLastWeChatCampaignURL", null) == currentCampaignURL;

                // Example: a user with a non-wechat provider, no WeChat login and the preference
                // false gets the migration sheet. After linking, if the stored URL differs from
                // the flag's URL, the same user gets the campaign sheet.
                var shouldShowMigration = (!isUserMigrated && !hasUserAssociatedWeChat) && !hasUserSeenWeChatMigration;
                var shouldShowCampaign = (hasUserAssociatedWeChat | isUserMigrated) && !hasUserSeenCampaign;

                if (shouldShowMigration)
                {
                    ShowSheetForWeChat(false, null);
                    _logger.Info("Showing WeChat Migration Sheet");
                }
                else if (shouldShowCampaign && currentCampaignURL != string.Empty)
                {
                    ShowSheetForWeChat(true, currentCampaignURL, campaignHeader, campaignDescription);
                    _logger.Info("Showing WeChat Campaign Sheet");
                }
                else
                {
                    _logger.Info($"WeChat Sheet were never shown: " +
                    $"\nIs user migrated: {shouldShowMigration}," +
                    $"\nHas user seen campaign: {hasUserSeenCampaign}");
                }
            }
        }

        /// <summary>
        /// async void, so callers continue without waiting for the sheet. A campaign uses the given
        /// header and description, falling back to resources when they are null, while the
        /// migration sheet always uses fixed resources.
        /// </summary>
        private async void ShowSheetForWeChat(bool shouldShowCampaign, string currentCampaignURL, string campaignHeader = null, string campaignDescription = null)
        {
            var headerText = string.Empty;
            var informationText = string.Empty;

            if (shouldShowCampaign)
            {
                headerText = campaignHeader ?? FeatureResources.WeChatCompetitionHeader;
                informationText = campaignDescription ?? FeatureResources.WeChatCompetitionDescription;
            }
            else
            {
                headerText = FeatureResources.WeChatSignIn;
                informationText = FeatureResources.WeChatConvertDescription;
            }
            var assetNames = new List<ImageType>(new[]
            {
                ImageType.ImageWeChat
            });

            string sheettitle = shouldShowCampaign == true ? FeatureResources.WeChatCompetitionTitle : FeatureResources.WeChatConvertMetaText;
            string buttontext = shouldShowCampaign == true ? FeatureResources.WeChatCompetitionButton : FeatureResources.WeChatUseAccount;
            // The seen state is saved before the sheet is displayed, so it is recorded even if the
            // display does not complete.
            if (shouldShowCampaign)
            {
                _storageService.Value.SavePreference("HasUserSeenLastWeChatCampaignURL", currentCampaignURL ?? string.Empty);
            }
            else
            {
                _storageService.Value.SavePreference("HasUserSeenWeChatMigrationKey", true);
            }

            await Sheetmanager.DisplayWeChatSheetAsync(headerText, assetNames, informationText, sheettitle, buttontext, shouldShowCampaign, WeChatAuthenticationManager);
        }

        /// <summary>
        /// Returns the first flag named "OneApp.WeChatCampaign", or null when the list is null or
        /// has no match. The .Result here reads a property of the awaited response object.
        /// </summary>
        private async Task<FeatureFlag> GetFeatureFlagIfAnyAsync()
        {
            var flags = (await _repository.Value.GetFeatureFlagsAsync()).Result;
            return flags?.FirstOrDefault(flag => flag.Name == "OneApp.WeChatCampaign");
        }
    }
}
