/*
 * Runs the app's start-up sequence and signals when navigation may begin. Both start paths
 * bootstrap after account work: StartUpInControlPageAsync first prepares initial account data,
 * while NavigationFromWelcome first loads caches from the cloud and registers a user sign-in.
 * Essential bootstrapping is then started without being awaited, and the rest of bootstrapping
 * runs synchronously. OnBootReadyForNavigation raises IsReadyToNavigateChanged only on the first
 * change of the flag from false to true. Dependencies are Lazy and are resolved on first use.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Common;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Utilities.Threading;
using OneApp.Managers.Notification;
namespace OneApp.Managers;

public class StartFlowManager : IStartFlowManager
{
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<IAuthenticationManager> _authenticationManager;
    private readonly Lazy<IBootstrapper> _bootstrapper;
    private readonly Lazy<IRegionalCapabilityService> _regionalCapabilityManager;
    private readonly Lazy<IStorageService> _storageService;

    public StartFlowManager(Lazy<IAccountManager> accountManager, Lazy<IAuthenticationManager> authenticationManager, Lazy<IBootstrapper> bootstrapper, Lazy<IRegionalCapabilityService> regionalCapabilityManager, Lazy<IStorageService> storageService)
    {
        _accountManager = accountManager;
        _authenticationManager = authenticationManager;
        _bootstrapper = bootstrapper;
        _regionalCapabilityManager = regionalCapabilityManager;
        _storageService = storageService;
    }

    public event EventHandler? IsReadyToNavigateChanged;
    public bool IsReadyToNavigate { get; private set; }

    private IAccountManager AccountManager => _accountManager.Value;
    private IAuthenticationManager AuthenticationManager => _authenticationManager.Value;
    private IBootstrapper Bootstrapper => _bootstrapper.Value;
    private IRegionalCapabilityService RegionalCapabilityManager => _regionalCapabilityManager.Value;
    private IStorageService StorageService => _storageService.Value;

    public async Task StartUpInControlPageAsync()
    {
        await AccountManager.PrepareInitialDataAsync();
		// The essentials task is started here and handed off without being awaited, so
		// BootstrapRest can run before it finishes.
		BackgroundTask.RunNonBlocking(Bootstrapper.BootstrapEssentialsAsync(), true);
        Bootstrapper.BootstrapRest();
    }

    public async Task NavigationFromWelcome()
    {
        await AccountManager.InitializeCachesFromCloud();
        await AuthenticationManager.RegisterSignInAsync(Core.Models.Enums.SignInMethod.User);
        BackgroundTask.RunNonBlocking(Bootstrapper.BootstrapEssentialsAsync(), true);
        Bootstrapper.BootstrapRest();
    }

    public void OnBootReadyForNavigation()
    {
        // Runs on every call, even after the flag is already set.
        PushNotificationParser.Initialize(this);
        // The guard keeps repeated calls from raising the event again.
        if (!IsReadyToNavigate)
        {
            IsReadyToNavigate = true;
            IsReadyToNavigateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool CheckIfShowChinaTerms()
    {
        // The terms check applies only on Android; every other platform returns false.
        if (DeviceInfo.Platform != DevicePlatform.Android)
        {
            return false;
        }

        var didAcceptGeneralTerms = StorageService.LoadPreference("UserHasAcceptedChineseGeneralTermsKey", false);
        var didAcceptShareWithOversea = StorageService.LoadPreference("UserHasAcceptedChineseOverseaTermsKey", false);
        var didAcceptShareWithGroup = StorageService.LoadPreference("UserHasAcceptedChineseShareWithRalvinexGroupTermsKey", false);

        // Terms are shown unless all three stored flags are true; each missing key defaults to
        // false, so a fresh install sees them. General and oversea accepted but group not accepted
        // gives !(true && true && false), which is true.
        return !(didAcceptGeneralTerms && didAcceptShareWithOversea && didAcceptShareWithGroup);
    }
}
