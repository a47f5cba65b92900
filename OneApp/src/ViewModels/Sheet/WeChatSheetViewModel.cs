/*
 * Backs a sheet that shows WeChat promotion content and runs its action button. Display values
 * come in through the constructor, and the marketing permissions manager is resolved from the
 * service helper during construction. PerformWeChatAsync first turns on push-notification
 * marketing permission. It then either opens the competition URL or requests a WeChat access
 * token, depending on campaign eligibility.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Models.Images;
using OneApp.Logging;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Sheet;

public class WeChatSheetViewModel : BindableViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WeChatSheetViewModel));
    private IWeChatAuthenticationManager _weChatAuthenticationManager;
    private IMarketingPermissionsManager _marketingPermissionsManager;
    
    public WeChatSheetViewModel(string title, List<ImageType> images, string description, string metaText, string buttonText, bool isEligibleForCompetition, IWeChatAuthenticationManager weChatAuthenticationManager)
    {
        Title = title;
        Images = images;
        Description = description;
        MetaText = metaText;
        ButtonText = buttonText;
        // The constructor's competition flag is stored as the campaign eligibility that later
        // picks the branch in PerformWeChatAsync.
        IsEligibleForCampaign = isEligibleForCompetition;
        _weChatAuthenticationManager = weChatAuthenticationManager;
        // Resolved here rather than passed in, so a registration for this manager must exist
        // before the sheet is built.
        _marketingPermissionsManager = ServiceHelper.GetService<IMarketingPermissionsManager>();
    }

    public string Title { get; internal set; }

    public List<ImageType> Images { get; internal set; }

    public string Description { get; internal set; }

    public string MetaText { get; internal set; }

    public string ButtonText { get; internal set; }

    public bool IsEligibleForCampaign { get; set; }

    /// <summary>
    /// Returns void, so callers cannot await completion or observe exceptions raised after the
    /// first await.
    /// </summary>
    public async void PerformWeChatAsync()
    {
        // Permission is granted before either branch runs, so it stays set even when the later
        // step fails.
        await _marketingPermissionsManager.SetPushNotificationMarketingPermissionAsync(true);
        
        if (IsEligibleForCampaign)
        {
            _weChatAuthenticationManager.OpenCompetitionURL();
        }
        else
        {
            await _weChatAuthenticationManager.GetAccessTokenAsync();
        }
    }
}
