/*
 * Drives the page that replaces a charge case. A Next tap starts a BLE search for a case, hands
 * the found case and the current product's serial to a CaseSwapManager, and shows the outcome. A
 * single _pairingState value, set both here and by the manager's PairingStateChanged event,
 * decides the spinner's visibility and text, the body text, and the primary button's text and
 * enabled state. The product is looked up from a jabber id navigation parameter. Page finalize
 * cancels any running attempt, disconnects and removes a held case, and unsubscribes the event. A
 * 5-second timer switches the spinner to the long-search message.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Play;
using OneApp.Play.Enums;
using OneApp.Play.Managers;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap;

/// <summary>
/// View model for replacing a charge case. The case is searched for via BLE
/// and then handed over to the case swap manager.
/// </summary>
/// <inheritdoc/>
public class SwapCaseViewModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// A common key to use when navigating to this page.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SwapCaseViewModel");

    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    /// <summary>
    /// Lazy, so the discovery manager is created only when DiscoveryManager is first read; the same
    /// Lazy instance is also given to CaseSwapManager.
    /// </summary>
    private readonly Lazy<IBleDiscoveryManager> _discoveryManager;
    private readonly CaseSwapManager _caseSwapManager;

    /// <summary>
    /// Set to 1 once a found case has been handed out; a second search completing afterwards gets
    /// null instead. Reset to 0 when the attempt ends.
    /// </summary>
    private int _lock;
    /// <summary>
    /// Set in OnViewInitializedAsync; stays null when no jabber id is passed, and then a Next tap
    /// does nothing.
    /// </summary>
    private IProduct _product;
    /// <summary>
    /// A new source is made for each pairing attempt; it is cancelled on page finalize or when Done
    /// is tapped.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private Timer _longSearchTimer;
    private PairingStateType _pairingState;
    private PlayCaseBleProduct _case;

    /// <summary>
    /// Viewmodel for pairing a charge case via BLE.
    /// </summary>
    public SwapCaseViewModel(
        IAppServices appServices,
        IAppManagers appManagers,
        Lazy<IBleDiscoveryManager> discoveryManager)
    {
        _appServices = appServices;
        _appManagers = appManagers;
        _discoveryManager = discoveryManager;

        _caseSwapManager = new CaseSwapManager(discoveryManager);

        PageTitle = FeatureResources.ProductInfoReplaceCaseProgressTitle;

        BodyTextVM = new BodyTextViewModel();
        // The starting text is the same as the Ready text from GetCurrentBodyTextIfAny.
        BodyTextVM.Text = FeatureResources.ProductInfoReplaceCasePairStateReady.ReplaceBreakKeywordsWithNewLines();
        LoadingSpinnerVM = new LoadingSpinnerWithDescriptionViewModel();
        LoadingSpinnerVM.IsVisible = false;

        FooterViewModel.IsStatic = true;
        // The button's action depends on _pairingState at the moment it is tapped; see
        // PrimaryAction.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, new RelayCommand(PrimaryAction));
    }

    /// <summary>
    /// Viewmodel for showing searching for the charge case.
    /// </summary>
    public LoadingSpinnerWithDescriptionViewModel LoadingSpinnerVM { get; }

    /// <summary>
    /// Main description body text.
    /// </summary>
    public BodyTextViewModel BodyTextVM { get; }

    /// <summary>
    /// Get the current discovery manager instance.
    /// </summary>
    private IBleDiscoveryManager DiscoveryManager => _discoveryManager.Value;

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (parameters.TryGetValue(JabberIdKey, out var jabberId))
        {
            _product = _appManagers.ProductList.ResolveByJabberId(jabberId);
            ProductImageType = OneApp.Core.Models.Images.ProductImageType.PlayCaseSilhouetteLeftCase;
            ProductInfo = _product.ProductInfo;
        }

        // Subscribed here and removed in OnPageFinalizedAsync, so each init needs a matching
        // finalize or the handler would run twice.
        _caseSwapManager.PairingStateChanged += OnCaseSwapManagerPairingStateChanged;
        return base.OnViewInitializedAsync(parameters);
    }

    /// <inheritdoc/>
    protected override Task OnPageFinalizedAsync()
    {
        // Stops a search or swap that is still running when the page goes away.
        _cancellationTokenSource?.Cancel();

        if (_case != null)
        {
            // The disconnect is run in the background so finalizing the page does not wait for it.
            BackgroundTask.RunNonBlocking(_case.DisconnectAsync(), true);

            // If the case was discovered via Find Case, remove it from case list
            var serial = _case.Device.GetSerial();
            if (serial != null)
                DiscoveryManager.RemoveCase(serial);

            _case = null;
        }

        _caseSwapManager.PairingStateChanged -= OnCaseSwapManagerPairingStateChanged;

        return base.OnPageFinalizedAsync();
    }

    private void PrimaryAction()
    {
        // States other than Ready and Success do nothing here; while loading, the button is
        // disabled anyway.
        switch (_pairingState)
        {
            case PairingStateType.Ready:
                PerformPairingAsync();
                break;
            case PairingStateType.Success:
                _cancellationTokenSource?.Cancel();
                // Goes back two pages, leaving both this page and the one that opened it.
                _appServices.Navigation.GoBack(2);
                break;
        }
    }

    /// <summary>
    /// Accepts a found case only when its serial is one of four fixed values; a null product or an
    /// empty serial is rejected.
    /// </summary>
    private bool IsCaseFoundForScenario(IBleProduct foundCaseProduct)
    {
        if (foundCaseProduct != null)
        {
            var serial = foundCaseProduct.Device.GetSerial();
            if (!String.IsNullOrEmpty(serial))
            {
                if (serial == "35006104" ||
                    serial == "35006105" ||
                    serial == "35647631" ||
                    serial == "37671885")
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Each failing path resets _lock and returns to Ready, so the user can tap Next again for a
    /// fresh attempt.
    /// </summary>
    private async void PerformPairingAsync()
    {
        var newSerial = _product?.ProductInfo.Serial;
        // With no product or no serial, the method returns without changing state, so the page
        // stays as it was.
        if (newSerial == null)
            return;

        _cancellationTokenSource = new CancellationTokenSource();
        var token = _cancellationTokenSource.Token;

        // The as cast also gives null when the case is not a PlayCaseBleProduct, and that is
        // handled the same as not finding a case.
        var foundCase = await StartFindCaseAsync(token) as PlayCaseBleProduct;
        if (foundCase == null)
        {
            _lock = 0;
            UpdatePairingState(PairingStateType.Ready);
            return;
        }

        // The same token covers the swap, so page finalize or Done can cancel it as well.
        var result = await _caseSwapManager.StartSwappingCaseAsync(foundCase, newSerial, token);
        if (!result)
        {
            _lock = 0;
            UpdatePairingState(PairingStateType.Ready);
            return;
        }

        UpdatePairingState(PairingStateType.Success);
        // Cleared on success so a later page finalize does not cancel a finished swap. On failure
        // the source is left as it is.
        _cancellationTokenSource = null;
        _lock = 0;

    }

    /// <summary>
    /// Searches for the charge case.
    /// </summary>
    /// <returns>Returns the found case, or null if none was found or the search was cancelled.</returns>
    private async Task<IRalvinexCaseBleProduct> StartFindCaseAsync(CancellationToken token)
    {
        // Searching shows the spinner and disables the button. If the search still runs after 5000
        // ms, the timer moves the state to SearchingForSeveralSeconds.
        UpdatePairingState(PairingStateType.Searching);
        _longSearchTimer = new Timer(5000);
        _longSearchTimer.Elapsed += OnLongSearchElapsed;
        _longSearchTimer.Start();

        IRalvinexCaseBleProduct foundCase = null;
        try
        {
            // The predicate lets discovery accept only the cases IsCaseFoundForScenario approves,
            // and the token ends the search on cancel.
            foundCase = await DiscoveryManager.FindCaseAsync(foundCase => IsCaseFoundForScenario(foundCase), token);
        }
        catch (TaskCanceledException)
        {
            // Cancellation is expected when the page closes, so it returns null without logging.
            return null;
        }
        catch (Exception except)
        {
            // Any other failure is logged as a warning and treated as no case found.
            _logger.Warn(except, "Failed finding/connecting to case.");
            return null;
        }
        finally
        {
            // Runs on every exit path, including the returns in the catch blocks, so the timer
            // never outlives the search.
            _longSearchTimer?.Stop();
            _longSearchTimer?.Dispose();
            _longSearchTimer = null;
        }

        // Interlocked.Exchange sets _lock to 1 and returns its old value: the first completion
        // sees 0 and gets the case, and a later one sees 1 and gets null. A cancelled token also
        // gives null, even if a case was found.
        return Interlocked.Exchange(ref _lock, 1) == 1 || token.IsCancellationRequested ? null : foundCase;
    }

    private void OnCaseSwapManagerPairingStateChanged(object sender, PairingStateType stateType)
    {
        // States raised by the swap manager go through the same UI update as the states set
        // locally.
        UpdatePairingState(stateType);
    }

    private void OnLongSearchElapsed(object sender, ElapsedEventArgs e)
    {
        UpdatePairingState(PairingStateType.SearchingForSeveralSeconds);
    }

    /// <summary>
    /// This is the only place that maps _pairingState to the UI. While loading, the spinner shows
    /// and the button is disabled; otherwise the body text shows and the button is enabled.
    /// </summary>
    private void UpdatePairingState(PairingStateType stateType)
    {
        _pairingState = stateType;

        var isLoading = GetIsLoading();
        LoadingSpinnerVM.IsVisible = isLoading;
        LoadingSpinnerVM.Description = GetCurrentLoadingTextIfAny();
        BodyTextVM.IsVisible = !isLoading;
        BodyTextVM.Text = GetCurrentBodyTextIfAny();
        FooterViewModel.Primary.IsEnabled = !isLoading;
        FooterViewModel.Primary.Text = GetCurrentButtonText();
    }

    /// <summary>
    /// Exactly five states count as loading; every other state shows body text and an enabled
    /// button.
    /// </summary>
    private Boolean GetIsLoading()
    {
        switch (_pairingState)
        {
            case PairingStateType.Searching:
            case PairingStateType.SearchingForSeveralSeconds:
            case PairingStateType.Connecting:
            case PairingStateType.Pairing:
            case PairingStateType.Rebooting:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns empty for states that are not loading, when the spinner is hidden anyway.
    /// </summary>
    private String GetCurrentLoadingTextIfAny()
    {
        switch (_pairingState)
        {
            case PairingStateType.Searching:
                return FeatureResources.ProductInfoReplaceCasePairStateSearching;
            case PairingStateType.SearchingForSeveralSeconds:
                return FeatureResources.ProductInfoReplaceCasePairStateSearchingLong.ReplaceBreakKeywordsWithNewLines();
            case PairingStateType.Connecting:
                return FeatureResources.GeneralConnectingDots;
            case PairingStateType.Pairing:
                return FeatureResources.PairedDevicesStartPairing;
            case PairingStateType.Rebooting:
                return FeatureResources.ProductInfoReplaceCasePairStateRebooting;
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Only Ready and Success have body text; any other state that is not loading shows empty text.
    /// </summary>
    private String GetCurrentBodyTextIfAny()
    {
        switch (_pairingState)
        {
            case PairingStateType.Ready:
                return FeatureResources.ProductInfoReplaceCasePairStateReady.ReplaceBreakKeywordsWithNewLines();
            case PairingStateType.Success:
                return FeatureResources.ProductInfoReplaceCasePairStateSuccess;
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Next appears only in Ready and Done in every other state, which matches what PrimaryAction
    /// does for Ready and Success.
    /// </summary>
    private String GetCurrentButtonText()
    {
        if (_pairingState == PairingStateType.Ready)
        {
            return FeatureResources.GeneralNext;
        }
        else
        {
            return FeatureResources.GeneralDone;
        }
    }
}
