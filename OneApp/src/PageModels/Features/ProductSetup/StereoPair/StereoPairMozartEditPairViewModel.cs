/*
 * Shows an existing stereo pair for editing: the user can play a test sound on the left or right
 * speaker, swap the audio channels, or break up the pair. OnViewInitializedAsync has to run before
 * the commands do anything useful. It resolves the primary speaker from the navigation parameter
 * and asks it whether it uses the digital power link protocol. That flag picks one of two ways to
 * find the secondary speaker and the primary's side. The commands share both speakers, the
 * protocol flag and the left-side flag. A successful swap updates the left-side flag, so later
 * test sounds follow the new layout. Separating asks for confirmation, breaks the pair, resets
 * both speakers' stereo state and returns to the main tab.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.StatusTable;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.AnalyticsFlow.AnalyticsKeys;
using OneApp.Core.Models.ControlDefinitions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product.SpeakerLink;
using System.Collections.Generic;
using OneApp.Logging;
using OneApp.Mozart.Models;
using System.Reactive.Disposables;
using OneApp.Controls.ViewModels.Miscellaneous;
using System.Linq;
using OneApp.Controls.ViewModels.Navigation;
using OneApp.Controls.ViewModels.Tags;
using OneApp.Controls.ViewModels.BulletStatus;
using OneApp.Layouts.Archetypes.ViewModels;
using OneApp.Core.Models.Product;
using OneApp.Play.Strings;


namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public class StereoPairMozartEditPairViewModel : FixedArchetypeModel
{
    /// <summary>
    /// Key in the navigation parameters whose value is the primary speaker's jabber id.
    /// </summary>
    public const string ParameterKey = "ParameterKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StereoPairMozartEditPairViewModel));

    private readonly Lazy<IProductList> _productList;

    private readonly Lazy<INavigationService> _navigationService;

    private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;

    private readonly Lazy<INotificationManager> _notificationManager;

    private readonly Lazy<ITinyMessengerHub> _messengerHub;

    private readonly Lazy<IDialogService> _dialogService;

    private IProduct _primarySpeaker;

    private IProduct _secondarySpeaker;

    /// <summary>
    /// True when the primary speaker plays the left channel. It is set during initialization and
    /// again after each successful swap, and it decides which product the left and right test-sound
    /// commands target.
    /// </summary>
    private bool _isPrimaryProductOnLeftSide;

    private bool _hasSmallImage;

    /// <summary>
    /// Read once from the primary speaker during initialization. It selects the association-based
    /// calls or the per-speaker role and channel calls in both initialization and swapping, and it
    /// is passed on when breaking the pair.
    /// </summary>
    private bool _useDigitalPowerLinkProtocol;

    public RelayCommand PlaySoundOnLeftSpeakerCommand { get; }

    public RelayCommand PlaySoundOnRightSpeakerCommand { get; }

    public RelayCommand SeparateSpeakersCommand { get; }

    public RelayCommand SwapAudioChannelsCommand { get; }

    public IProduct PrimarySpeaker
    {
        get => _primarySpeaker;
        private set => Set(ref _primarySpeaker, value);
    }

    public IProduct SecondarySpeaker
    {
        get => _secondarySpeaker;
        private set => Set(ref _secondarySpeaker, value);
    }

    public bool HasSmallImage
    {
        get => _hasSmallImage;
        set => Set(ref _hasSmallImage, value);
    }

    public string ButtonText => FeatureResources.StereoPairMozartBreakUpPairButtonTitle;
    public string SpeakerSelectedText => FeatureResources.StereoPairingSelectedExplanationLabel;

    private IProductList ProductList => _productList.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private ISpeakerLinkGroupManager SpeakerLinkGroupManager => _speakerLinkGroupManager.Value;

    private IDialogService DialogService => _dialogService.Value;

    private string SeparatePairAlertTitle => FeatureResources.StereoPairMozartBreakUpAlertTitle;

    private string SeparatePairAlertDescription => FeatureResources.StereoPairMozartBreakUpAlertDescription;

    /// <summary>
    /// Prompt text used instead of the normal break-up description when no secondary speaker could
    /// be resolved.
    /// </summary>
    private string SeparatePrimaryAlertDescription => Unfinished.StereoPairing.Text("The other speaker is currently not available. Separating the stereo pair might leave the other speaker in an unreachable state if it comes back online.");

    public StereoPairMozartEditPairViewModel(Lazy<IProductList> productList,
                                             Lazy<INavigationService> navigationService,
                                             Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager,
                                             Lazy<INotificationManager> notificationManager,
                                             Lazy<ITinyMessengerHub> messengerHub,
                                             Lazy<IDialogService> dialogService)
    {
        PageTitle = FeatureResources.StereoPairingTitle;
        _productList = productList;
        _navigationService = navigationService;
        _speakerLinkGroupManager = speakerLinkGroupManager;
        _notificationManager = notificationManager;
        _messengerHub = messengerHub;
        _dialogService = dialogService;

        PlaySoundOnLeftSpeakerCommand = new RelayCommand(PlaySoundOnLeftSpeaker);
        PlaySoundOnRightSpeakerCommand = new RelayCommand(PlaySoundOnRightSpeaker);
        SeparateSpeakersCommand = new RelayCommand(SeparateSpeakers);
        SwapAudioChannelsCommand = new RelayCommand(SwapAudioChannels);

        // The footer's hero button runs the same command as SeparateSpeakersCommand.
        FooterViewModel.UseHeroButton(ButtonText, SeparateSpeakersCommand);
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The parameter must be present; it carries the primary's jabber id.
        var primaryJabberId = parameters[ParameterKey];

        // An id that matches no known product ends initialization with an exception, so the rest
        // of this method always has a primary speaker.
        PrimarySpeaker = ProductList.ResolveByJabberId(primaryJabberId) ?? throw new ArgumentNullException(nameof(parameters));

        // A missing ProductType makes the whole chain null, and GetValueOrDefault turns that into
        // false.
        HasSmallImage = (PrimarySpeaker.ProductType?.Capabilities.SetupCapabilities.UseSmallStereoPairImage).GetValueOrDefault(false);

        _useDigitalPowerLinkProtocol = await PrimarySpeaker.SpeakerLink.IsSpeakerUsingDigitalPowerLinkAsync();

        _logger.Info($"Uses new speakerlink api {_useDigitalPowerLinkProtocol}");

        if (_useDigitalPowerLinkProtocol)
        {
            var association = await PrimarySpeaker.SpeakerLink.GetSpeakerLinkAssociationAsync();
            // Maps each secondary serial number to a known product, drops unknown ones and keeps
            // the first. If Secondaries is null or nothing resolves, SecondarySpeaker stays null.
            // Swapping then only logs an error, and separating shows the warning prompt.
            SecondarySpeaker = association.Secondaries?.Select(ProductList.ResolveBySerialNumber).Where(s => s != null).FirstOrDefault();
            _isPrimaryProductOnLeftSide = association.PrimaryChannel == SpeakerLinkChannel.Left;
        }
        else
        {
            // Non-digital-power-link path: the group manager supplies the secondaries, and an
            // empty result leaves SecondarySpeaker null.
            var secondarySpeaker = await SpeakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(PrimarySpeaker);
            SecondarySpeaker = secondarySpeaker.FirstOrDefault();

            var primarySpeakerChannel = await PrimarySpeaker.SpeakerLink.GetSpeakerLinkChannelAsync();
            _isPrimaryProductOnLeftSide = primarySpeakerChannel == SpeakerLinkChannel.Left;
        }
    }

    /// <summary>
    /// If either speaker is missing, this only logs. With the digital power link protocol, one call
    /// on the primary swaps the pair. The association is then reread to learn the new channels, and
    /// a None link type counts as failure. On the other path, each speaker's channel is set
    /// individually. Nothing is shown to the user on failure.
    /// </summary>
    private async void SwapAudioChannels()
    {
        if (_primarySpeaker == null || _secondarySpeaker == null)
        {
            _logger.Error("Something went wrong when swapping channels");
            return;
        }

        bool result = false;

        var primaryChannel = SpeakerLinkChannel.Unknown;
        var secondaryChannel = SpeakerLinkChannel.Unknown;
        if (_useDigitalPowerLinkProtocol)
        {
            result = await _primarySpeaker.SpeakerLink.SwapChannelsAsync();
            if (result)
            {
                var association = await _primarySpeaker.SpeakerLink.GetSpeakerLinkAssociationAsync();
                result = association.Type != SpeakerLinkType.None;
                if (result)
                {
                    primaryChannel = association.PrimaryChannel;
                    secondaryChannel = association.SecondaryChannel;
                }
            }
        }
        else
        {
            // Both roles are fetched concurrently; WhenAll keeps argument order, so index 0 is the
            // primary and index 1 the secondary.
            var speakerRoles = await Task.WhenAll(_primarySpeaker.SpeakerLink.GetSpeakerRoleAsync(), _secondarySpeaker.SpeakerLink.GetSpeakerRoleAsync());

            var primarySpeakerRole = speakerRoles[0];
            var secondarySpeakerRole = speakerRoles[1];

            if (primarySpeakerRole is not null && secondarySpeakerRole is not null)
            {
                // The primary's new channel is OtherChannel of its current one, and the secondary
                // takes OtherChannel of that result.
                primaryChannel = primarySpeakerRole.Channel.OtherChannel();
                secondaryChannel = primaryChannel.OtherChannel();

                // The secondary is changed first. If the primary's change then fails, the
                // secondary is set back to the channel it had before, so the pair is not left half
                // swapped.
                result = await _secondarySpeaker.SpeakerLink.SetSpeakerLinkChannelAsync(secondaryChannel);
                if (result)
                {
                    result = await _primarySpeaker.SpeakerLink.SetSpeakerLinkChannelAsync(primaryChannel);
                    if (!result)
                    {
                        await _secondarySpeaker.SpeakerLink.SetSpeakerLinkChannelAsync(secondarySpeakerRole.Channel);
                    }
                }
            }
        }

        // Only after a successful swap are the new channels recorded in the group manager for both
        // speakers and the left-side flag updated.
        if (result)
        {
            await Task.WhenAll(SpeakerLinkGroupManager.SetStereoPairChannelForProductAsync(_primarySpeaker, primaryChannel), SpeakerLinkGroupManager.SetStereoPairChannelForProductAsync(_secondarySpeaker, secondaryChannel));
            _isPrimaryProductOnLeftSide = primaryChannel == SpeakerLinkChannel.Left;
        }
    }

    private void PlaySoundOnLeftSpeaker()
    {
        // The left speaker is the primary when the primary is on the left, otherwise the
        // secondary. Only a MozartProduct can play the test, so a null or other product does
        // nothing. The test runs in the background and any error is only logged.
        if ((_isPrimaryProductOnLeftSide ? PrimarySpeaker : SecondarySpeaker) is MozartProduct mozartProduct)
        {
            BackgroundTask.RunNonBlocking(mozartProduct.AmbientMusic.StartLeftTestAsync(60),
                ex => _logger.Error(ex, "Failed to play stereo sound on left speaker"));
        }
    }

    private void PlaySoundOnRightSpeaker()
    {
        // The mirror of the left case: the right speaker is the secondary when the primary is on
        // the left.
        if ((_isPrimaryProductOnLeftSide ? SecondarySpeaker : PrimarySpeaker) is MozartProduct mozartProduct)
        {
            BackgroundTask.RunNonBlocking(mozartProduct.AmbientMusic.StartRightTestAsync(60),
                ex => _logger.Error(ex, "Failed to play stereo sound on right speaker"));
        }
    }

    private void SeparateSpeakers()
    {
        // The task is discarded so the command returns at once; SeparateSpeakersAsync reports its
        // own outcome through notifications.
        _ = SeparateSpeakersAsync();
    }

    private async Task SeparateSpeakersAsync()
    {
        // With no primary, no prompt is shown and the method returns. Without a secondary, the
        // prompt warns about the unreachable speaker instead. Choosing cancel returns false.
        var shouldBreakPair = _primarySpeaker is not null && (_secondarySpeaker is null
            ? await DialogService.ShowPromptAsync(SeparatePrimaryAlertDescription, SeparatePairAlertTitle, FeatureResources.GeneralContinue, FeatureResources.GeneralCancel)
            : await DialogService.ShowPromptAsync(SeparatePairAlertDescription, SeparatePairAlertTitle, FeatureResources.GeneralContinue, FeatureResources.GeneralCancel));

        if (!shouldBreakPair)
        {
            return;
        }

        // The loading indicator stays up for the rest of the method and is released on every
        // return path.
        using var scope = PageLoader.CreateLoadingScope();

        if (_primarySpeaker == null)
        {
            return;
        }

        // The analytics message is published before the break attempt, so it is sent even when
        // breaking fails.
        _messengerHub.Value.Publish(ConnectedAudioStereoPairAnalyticsMessageBase.BreakStereoPair(_primarySpeaker.ProductInfo, _primarySpeaker.ProductType));

        // On failure an error notification is shown and the page stays open, with neither
        // speaker's stored state reset.
        if (!await SpeakerLinkGroupManager.BreakPairAsync(_primarySpeaker, _secondarySpeaker, _useDigitalPowerLinkProtocol))
        {
            _notificationManager.Value.ShowNotification(new NotificationMessage(FeatureResources.StereoPairMozartBreakUpPairUnsuccessful, NotificationType.Error));
            return;
        }

        _notificationManager.Value.ShowNotification(new NotificationMessage(FeatureResources.StereoPairMozartBreakUpPairSuccessful, NotificationType.Success));

        // The secondary is reset only if it was resolved; the primary is always reset and
        // refreshed. Navigation clears history, so back cannot return to the dissolved pair.
        if (_secondarySpeaker != null)
        {
            await SpeakerLinkGroupManager.ResetStereoPairStateForProductAsync(_secondarySpeaker);
            await ProductList.UpdateProductInfoAsync(_secondarySpeaker.ProductInfo);
        }

        await SpeakerLinkGroupManager.ResetStereoPairStateForProductAsync(_primarySpeaker);
        await ProductList.UpdateProductInfoAsync(_primarySpeaker.ProductInfo);

        NavigationService.NavigateToMainTabNoHistory();
    }
}
