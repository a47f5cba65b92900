/*
 * Decides whether to ask the user for a store review and, if they agree, opens the store listing.
 * Checks run in order: the configuration switch, a signed-in account, account age, run count and
 * product count, and any failure returns quietly. After that, two stored timestamps gate the
 * dialog: one for the last acceptance and one for the last dismissal. Accepting stores a new
 * acceptance time, clears the dismissal and launches an Android view intent, while declining
 * stores the dismissal time. Dependencies are wrapped in Lazy and resolved only on first use.
 */
using Android.Content;
using Android.OS;
using Microsoft.Maui.Devices;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;
using OneApp.Strings;
using Application = Android.App.Application;
using Uri = Android.Net.Uri;

namespace OneApp.Managers;

public class ReviewPromptManager(Lazy<IAccountManager> accountManager, Lazy<ISessionStorage> sessionStorage, Lazy<Core.Interfaces.IAppConfiguration> appConfiguration, Lazy<IStorageService> storageService, Lazy<IDialogService> dialogService) : IReviewPromptManager
{
    private const string MostRecentReviewPromptDismissalKey = "MostRecentReviewPromptDismissal";
    private const string MostRecentReviewKey = "MostRecentReview";
    
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ReviewPromptManager));
    /// <summary>
    /// Minimum gap after a declined prompt before asking again. The accept timeout below is the
    /// longer gap that applies after an accepted one.
    /// </summary>
    public TimeSpan ReviewPromptDismissalTimeout { get; set; } = TimeSpan.FromDays(120);
    public TimeSpan ReviewPromptAcceptTimeout { get; set; } = TimeSpan.FromDays(365);
    private TimeSpan _minimumAccountAge = TimeSpan.FromDays(7);

    private IAccountManager AccountManager => accountManager.Value;
    
    private ISessionStorage SessionStorage => sessionStorage.Value;

    private Core.Interfaces.IAppConfiguration AppConfiguration => appConfiguration.Value;

    public TimeSpan MinimumAccountAge
    {
        get => _minimumAccountAge;
        set
        {
            // Zero or negative ages are rejected. The run and product minimums below do accept
            // zero, which makes those checks always pass.
            if (value <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException(nameof(MinimumAccountAge));
            }

            _minimumAccountAge = value;
        }
    }

    private int _minimumRunCount = 3;

    public int MinimumRunCount
    {
        get => _minimumRunCount;
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(MinimumRunCount));
            }

            _minimumRunCount = value;
        }
    }

    private int _minimumProductCount = 1;

    public int MinimumProductCount
    {
        get => _minimumProductCount;
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(MinimumProductCount));
            }

            _minimumProductCount = value;
        }
    }

    private IStorageService StorageService => storageService.Value;
    private IDialogService DialogService => dialogService.Value;

    public async Task PromptForReviewIfRelevant()
    {
        if (!AppConfiguration.PromptForAppStoreReview)
        {
            return;
        }

        var account = AccountManager.GetAccount();

        if (account == null)
        {
            return;
        }

        // Age is measured against UTC now, so an account created three days ago fails the
        // seven-day default.
        if (DateTime.UtcNow.Subtract(account.Created) < MinimumAccountAge)
        {
            return;
        }

        var runCount = SessionStorage.GetRunCount();

        if (runCount < MinimumRunCount)
        {
            return;
        }

        // A null product list counts as zero products.
        var productCount = AccountManager.GetProducts()?.Count() ?? 0;

        if (productCount < MinimumProductCount)
        {
            return;
        }

        await RequestReviewAsync();
    }

    private async Task RequestReviewAsync()
    {
        // With no stored value the default is DateTime.MinValue, so the elapsed time far exceeds
        // any timeout and this check passes.
        var mostRecentReview = StorageService.LoadPreference(MostRecentReviewKey, default(DateTime));
        if (DateTime.UtcNow.Subtract(mostRecentReview) < ReviewPromptAcceptTimeout)
        {
            return;
        }

        var mostRecentReviewPromptDismissal = StorageService.LoadPreference(MostRecentReviewPromptDismissalKey, default(DateTime));
        // For example, a dismissal 30 days ago is under the 120-day default, so the user is not
        // asked again yet.
        if (DateTime.UtcNow.Subtract(mostRecentReviewPromptDismissal) < ReviewPromptDismissalTimeout)
        {
            return;
        }

        var storeName = DeviceInfo.Platform == DevicePlatform.Android ? "Google Play Store" : "App Store";
        var shouldReview = await DialogService.ShowPromptAsync(FeatureResources.ReviewPromptDialogText.SafeFormat(storeName), null, FeatureResources.ReviewPromptDialogConfirm, FeatureResources.ReviewPromptDialogDismiss);

        if (!shouldReview)
        {
            StorageService.SavePreference(MostRecentReviewPromptDismissalKey, DateTime.UtcNow);
            return;
        }

        // Clearing the dismissal means only the acceptance timeout governs the next prompt.
        StorageService.SavePreference(MostRecentReviewKey, DateTime.UtcNow);
        StorageService.DeletePreference(MostRecentReviewPromptDismissalKey);
        
        var appUriString = "market://details?id=com.bang_allavel.OneApp";
        try
        {
            var intent = GetRateIntent(appUriString);
            global::Android.App.Application.Context.StartActivity(intent);
        }
        catch (Exception ex)
        {
            // Launch failures are logged and swallowed. The acceptance time stays saved, so no
            // prompt follows within the accept timeout.
            _logger.Error($"Unable to launch app store: {ex.Message}");
        }
    }

    private Intent GetRateIntent(string url)
    {
        
#pragma warning disable CA1422
        // Builds a view intent for the given URI with NoHistory and MultipleTask, so the opened
        // activity is not kept on the back stack and runs as its own task.
        var intent = new Intent(Intent.ActionView, Uri.Parse(url));
        intent.AddFlags(ActivityFlags.NoHistory);
        intent.AddFlags(ActivityFlags.MultipleTask);
        // It's deprecated in API 21 (Lollipop),in favor of Intent.FLAG_ACTIVITY_NEW_DOCUMENT
        if ((int)Build.VERSION.SdkInt >= 21)
        {
            intent.AddFlags(ActivityFlags.NewDocument);
        }
        else
        {
            intent.AddFlags(ActivityFlags.ClearWhenTaskReset);
        }
#pragma warning restore CA1422
        intent.SetFlags(ActivityFlags.ClearTop);
        intent.SetFlags(ActivityFlags.NewTask);
            
        return intent;

    }
}
