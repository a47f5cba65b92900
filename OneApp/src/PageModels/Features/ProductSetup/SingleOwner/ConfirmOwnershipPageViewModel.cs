/*
 * Drives a proof-of-ownership setup page through four screen states: initial, waiting, failed and
 * success. Every change of the State property redraws the body text, the button labels and the
 * failure dialog. From the initial or failed state, the primary button starts verification.
 * Verification picks the Baldwin or Play authenticator by product type and shows a one-second
 * countdown from that authenticator's timeout. It then turns the three-way result into success,
 * failure or moving straight on. The secondary button leaves the setup flow.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ANC;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup.SingleOwner.POOAuthenticators;
using OneApp.SharedPortableAudio;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner;

public class ConfirmOwnershipPageViewModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key whose value must be a JSON boolean; OnViewInitializedAsync reads it
    /// to choose the ANC-based fallback confirmation for Baldwin products.
    /// </summary>
    public const string UseFallbackKey = "UseFallbackKey";
    public const string JabberIdKey = "JabberIdKey";

    /// <summary>
    /// Inital is the default value, so _state holds it before any transition happens.
    /// </summary>
    private enum ScreenState
    {
        Inital,
        Waiting,
        Failed,
        Success
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ConfirmOwnershipPageViewModel");
    private readonly Lazy<Cloud.IRepository> _repository;
    /// <summary>
    /// Used when the product is an IBaldwinProduct; every other product goes to
    /// _playPOOAuthenticator.
    /// </summary>
    private readonly SyrotecPOOAuthenticator _baldwinPOOAuthenticator;
    private readonly PlayPOOAuthenticator _playPOOAuthenticator;

    private ScreenState _state;
    /// <summary>
    /// Seconds left in the countdown: set from the authenticator's timeout when verification
    /// starts, decremented by OnTimer and never below zero.
    /// </summary>
    private int _remaining;

    /// <summary>
    /// Ticks once a second while verification is awaited and is disposed as soon as the result
    /// arrives.
    /// </summary>
    private Timer? _timer;

    private string _timerText = string.Empty;
    private bool _useFallback;
    private FormattedText _text = new(string.Empty, false);

    public ConfirmOwnershipPageViewModel(Lazy<IProductList> productList, Lazy<Cloud.IRepository> repository)
    {
        PageTitle = FeatureResources.ProofOfOwnershipTitle;
        _repository = repository;
        _baldwinPOOAuthenticator = new SyrotecPOOAuthenticator(SetupConductor, productList, repository);
        _playPOOAuthenticator = new PlayPOOAuthenticator(SetupConductor);

        FailedNotificationVM = new AppDialogViewModel(FeatureResources.ProofOfOwnershipWarningFailed)
        {
            FeatureIcon = Core.Models.Images.ImageType.Barricade
        };

        TextVM = new BodyTextViewModel();

        FooterViewModel.UsePrimaryButton(FeatureResources.ProofOfOwnershipButtonStart, new RelayCommand(ButtonPress));
        // The secondary button starts with no label; SetButtonTexts only gives it text in the
        // Failed state.
        FooterViewModel.UseSecondaryButton(string.Empty, new RelayCommand(Exit));
    }

    public override bool HasMiniPlayer => false;

    public override bool HasTabbar => false;

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Back;

    public AppDialogViewModel FailedNotificationVM { get; }
    public BodyTextViewModel TextVM { get; }

    /// <summary>
    /// Assigning State always redraws the page, so every transition must go through this setter
    /// rather than _state.
    /// </summary>
    private ScreenState State
    {
        get => _state;
        set
        {
            _state = value;
            UpdateContentOnStateChanged();
        }
    }

    /// <summary>
    /// Falls back from the product's friendly name to the BLE name, then the service name, and
    /// finally an empty string.
    /// </summary>
    private string ProductName => SetupConductor.Parameters?.Product?.FriendlyName ??
                                  SetupConductor.Parameters?.BleFriendlyName ??
                                  ProductInfo?.ServiceName ??
                                  string.Empty;

    private bool IsBaldwinProduct => SetupConductor.Parameters?.Product is IBaldwinProduct;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (IsBaldwinProduct)
        {
            ProductImageType = ProductImageType.GeneralConnection;
        }
        else
        {
            ProductImageType = ProductImageType.FoundMyEarbuds;
        }

        ProductInfo = SetupConductor.Parameters?.ProductInfo;

        // The indexer throws if the key is missing, and the value must be a JSON literal such as
        // true or false.
        _useFallback = JsonSerializer.Deserialize<bool>(parameters[UseFallbackKey]);

        // State is still Inital here, so this draws the initial text and Start button before any
        // press.
        UpdateContentOnStateChanged();

        return base.OnViewInitializedAsync(parameters);
    }

    private void UpdateContentOnStateChanged()
    {
        TextVM.SpanText = GetBodyTextForState(State);
        SetButtonTexts();
        FailedNotificationVM.IsVisible = State == ScreenState.Failed;
    }

    /// <summary>
    /// Failed reuses the initial wording, and the separate failure dialog shows the error; the
    /// fallback flag only changes the Baldwin text, and non-Baldwin products use the Calranex text.
    /// </summary>
    private FormattedText GetBodyTextForState(ScreenState state) =>
        state switch
        {
            ScreenState.Inital or ScreenState.Failed => IsBaldwinProduct
                ? new FormattedText(
                    _useFallback
                        ? FeatureResources.ProofOfOwnershipBodyInitialAnc.SafeFormat(ProductName)
                        : FeatureResources.ProofOfOwnershipBodyInitial.SafeFormat(ProductName), false)
                : new FormattedText(FeatureResources.ProofOfOwnershipBodyInitialCalranex.SafeFormat(ProductName), false),

            ScreenState.Waiting => IsBaldwinProduct
                ? new FormattedText(FeatureResources.ProofOfOwnershipBodyWaiting, false)
                : new FormattedText(FeatureResources.ProofOfOwnershipBodyWaitingEarbuds, false),

            ScreenState.Success => new FormattedText(FeatureResources.ProofOfOwnershipBodySuccess.FormatMarkupText().SafeFormat(ProductName), true).ConvertBoldTagsToSpan(),
            _ => new FormattedText(string.Empty, false)
        };

    /// <summary>
    /// Waiting and Success clear the primary label, so no action is offered while a result is
    /// pending or being shown.
    /// </summary>
    private void SetButtonTexts()
    {
        switch (_state)
        {
            case ScreenState.Inital:
                FooterViewModel.Primary.Text = FeatureResources.ProofOfOwnershipButtonStart;
                break;
            case ScreenState.Waiting:
                FooterViewModel.Primary.Text = string.Empty;
                break;
            case ScreenState.Failed:
                FooterViewModel.Primary.Text = FeatureResources.ProofOfOwnershipButtonRetry;
                // When setup was started because proof of ownership was missing, the exit button
                // reads as "later" instead of exiting setup.
                FooterViewModel.Secondary.Text = SetupConductor.Parameters?.StartType ==
                    SetupStartType.MissingProofOfOwnership
                        ? FeatureResources.GeneralLater
                        : FeatureResources.ProductSetupSelectorDialogExitSetupButtonText;
                break;
            case ScreenState.Success:
                FooterViewModel.Primary.Text = string.Empty;
                break;
            default:
                FooterViewModel.Primary.Text = string.Empty;
                FooterViewModel.Secondary.Text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// This is async void because RelayCommand needs a void handler. A press in Waiting does
    /// nothing, so repeated taps cannot start a second verification.
    /// </summary>
    private async void ButtonPress()
    {
        if (State is ScreenState.Failed or ScreenState.Inital)
        {
            State = ScreenState.Waiting;
            await PerformVerificationAsync();
        }
        else if (State == ScreenState.Success)
        {
            await SetupConductor.NextComponentAsync();
        }
    }

    private async void Exit()
    {
        await SetupConductor.ExitSetupFlowAsync();
    }

    private async Task PerformVerificationAsync()
    {
        var parameters = SetupConductor.Parameters;
        State = ScreenState.Waiting;
        PageTitle = FeatureResources.ProofOfOwnershipTitleAwaitingConfirmation;

        // Reset first, because the chosen authenticator's timeout replaces any value left from a
        // previous attempt.
        _remaining = 0;
        if (IsBaldwinProduct)
        {
            _remaining = _baldwinPOOAuthenticator.GetTimeoutInSec();
        }
        else
        {
            _remaining = _playPOOAuthenticator.GetTimeoutInSec();
        }

        // Called once directly so the full value shows at once. For example, a 30-second timeout
        // shows 30 now and 29 after the first tick, then stays at 0.
        OnTimer(this, null);
        _timer = new Timer(TimeSpan.FromSeconds(1).TotalMilliseconds);
        _timer.Elapsed += OnTimer;
        _timer.Enabled = true;

        // A null result comes only from the Baldwin path, when there is no product info or no
        // Baldwin product; the Play path yields true or false.
        bool? successful = null;
        if (IsBaldwinProduct)
        {
            successful = await _baldwinPOOAuthenticator.StartAwaitConfirmationAsync(ProductInfo, _useFallback);
        }
        else
        {
            successful = await _playPOOAuthenticator.PerformPOOReconfigurationAsync();
        }

        // Stop the countdown and clear its text before showing the outcome.
        _timer?.Dispose();
        TextVM.MetaText = string.Empty;

        if (successful == true)
        {
            State = ScreenState.Success;
            PageTitle = FeatureResources.ProofOfOwnershipTitleConfirmed;
            // The success text stays visible for two seconds before setup moves on.
            await Task.Delay(2000);
            await SetupConductor.NextComponentAsync();
        }
        else if (successful == false)
        {
            State = ScreenState.Failed;
        }
        else
        {
            // A null result moves on without showing a success or failure screen.
            await SetupConductor.NextComponentAsync();
        }
    }

    /// <summary>
    /// Shows the current value before decrementing, so the first display equals the full timeout.
    /// </summary>
    private void OnTimer(object? sender, ElapsedEventArgs? e)
    {
        TextVM.MetaText = FeatureResources.ProofOfOwnershipBodyWaitingTimer.SafeFormat(_remaining);
        _remaining = Math.Max(0, _remaining - 1);
    }
}
