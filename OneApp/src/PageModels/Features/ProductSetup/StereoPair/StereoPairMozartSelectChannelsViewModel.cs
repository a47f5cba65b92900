/*
 * Drives the stereo-pair setup step where the user picks a second speaker and decides which
 * speaker plays left and which plays right. On load it reads the current product and candidate
 * peers from SetupConductor.Parameters. It then sorts the candidates into PotentialSecondaryState
 * values, re-checks software-version mismatches by protocol version, and picks a default partner.
 * Both speakers' fade-in settings are saved before fade-in is switched off for the test sounds,
 * and they are restored either on unload or when Next is pressed. Next turns the left/right choice
 * into primary and secondary roles and advances the setup flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.Core.Models.Product.Wifi;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.PageModels.Features.Products.StereoPairMozart.PotentialSecondaries;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public class StereoPairMozartSelectChannelsViewModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StereoPairMozartSelectChannelsViewModel));

    /// <summary>
    /// Classified candidates after the protocol re-check; more than one entry enables the chooser
    /// button and sheet.
    /// </summary>
    private readonly List<PotentialSecondaryItemViewModel> _items = [];
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<ISheetManager> _sheetManager;

    private IProduct _mainSpeaker;
    private IProduct _otherSpeaker;
    private List<SpeakerLinkPeer> _potentialSecondaries = [];
    /// <summary>
    /// Drives the Next button's CanExecute, which passes only while the state is Matches.
    /// </summary>
    private PotentialSecondaryState _potentialSecondaryState;

    private bool _hasSmallImage;
    private bool _isPairing;
    /// <summary>
    /// Read only by GetSpeakerLinkProduct and the test-sound commands, so swapping never touches
    /// the speakers themselves.
    /// </summary>
    private bool _isMainSpeakerOnLeft = true;
    /// <summary>
    /// Defaults of true are kept if a speaker is absent and are overwritten by
    /// ReadFadeInValueAsync, which supplies the values SetFadeInToInitialState writes back.
    /// </summary>
    private bool _mainFadeIn = true;
    private bool _otherFadeIn = true;

    public StereoPairMozartSelectChannelsViewModel(Lazy<IProductList> productList, Lazy<ISheetManager> sheetManager)
    {
        PageTitle = FeatureResources.StereoPairingTitle;

        _productList = productList;
        _sheetManager = sheetManager;

        PlaySoundOnLeftSpeakerCommand = new RelayCommand(PlaySoundOnLeftSpeaker);
        PlaySoundOnRightSpeakerCommand = new RelayCommand(PlaySoundOnRightSpeaker);
        SwapSpeakerPositionsCommand = new RelayCommand(SwapSpeakerPositions);

        FooterViewModel.UsePrimaryButton(
            FeatureResources.GeneralNext,
            new RelayCommand(NavigateToStereoPairNaming, () => PotentialSecondaryState == PotentialSecondaryState.Matches)
        );
    }

    public RelayCommand PlaySoundOnLeftSpeakerCommand { get; }

    public RelayCommand PlaySoundOnRightSpeakerCommand { get; }

    public RelayCommand SwapSpeakerPositionsCommand { get; }

    public string TopDescriptionText => FeatureResources.StereoPairingDescriptionText;

    public IProduct OtherSpeaker
    {
        get => _otherSpeaker;
        set => Set(ref _otherSpeaker, value);
    }

    public PotentialSecondaryState PotentialSecondaryState
    {
        get => _potentialSecondaryState;
        set => Set(ref _potentialSecondaryState, value);
    }

    public IProduct MainSpeaker
    {
        get => _mainSpeaker;
        set => Set(ref _mainSpeaker, value);
    }

    public bool HasSmallImage
    {
        get => _hasSmallImage;
        set => Set(ref _hasSmallImage, value);
    }

    private IProductList ProductList => _productList.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Throws if the setup flow did not supply a product, so MainSpeaker is non-null from here
        // on.
        var currentProduct = SetupConductor.Parameters.Product ?? throw new ArgumentNullException("SetupConductor.Parameters.Product");
        var mainSpeaker = MainSpeaker = currentProduct;
        _potentialSecondaries = SetupConductor.Parameters.PotentialPeers;

        _logger.Info($"Current speaker is: {mainSpeaker.FriendlyName}");

        var secondaryProduct = SetupConductor.Parameters.SecondProduct;
        // already have a product for the secondary
        if (secondaryProduct != null)
        {
            PotentialSecondaryState = PotentialSecondaryState.Matches;
            OtherSpeaker = secondaryProduct;
        }
        else
        {
            // CreatePotentialSecondaryItem returns null for unresolved or unsupported peers, and
            // OfType drops those nulls.
            var secondaryItems = _potentialSecondaries
                    .Select(CreatePotentialSecondaryItem)
                    .OfType<PotentialSecondaryItemViewModel>()
                    .ToList();

            // The main speaker's protocol version is fetched once and only if some candidate
            // differs in software version; an Error result leaves those candidates in the
            // mismatched state.
            if (secondaryItems.Any(i => i.PotentialState == PotentialSecondaryState.SupportsDifferentProtocolVersion))
            {
                var mainSpeakerProtocolVersion = await mainSpeaker.SpeakerLink.GetProtocolVersionAsync();
                if (mainSpeakerProtocolVersion != SpeakerLinkProtocolVersion.Error)
                {
                    await Task.WhenAll(
                        secondaryItems
                            .Where(i => i.PotentialState == PotentialSecondaryState.SupportsDifferentProtocolVersion)
                            .Select(i => CheckSpeakerLinkProtocolVersionAsync(mainSpeakerProtocolVersion, i))
                    );
                }
            }

            _items.AddRange(secondaryItems);

            // Prefers the first matching candidate and otherwise shows the first candidate in
            // whatever state it has. An empty list yields Matches with a null OtherSpeaker, and
            // NavigateToStereoPairNaming then does nothing.
            var item = _items.FirstOrDefault(x => x.PotentialState is PotentialSecondaryState.Matches) ?? _items.FirstOrDefault();
            PotentialSecondaryState = item?.PotentialState ?? PotentialSecondaryState.Matches;
            OtherSpeaker = item?.PotentialSecondarySpeaker;
        }

        // Must run before InitializeForSoundsAsync disables fade-in, or the saved values would be
        // false.
        await ReadFadeInValueAsync();

        var useSmallImage = mainSpeaker.ProductType.Capabilities.SetupCapabilities.UseSmallStereoPairImage;
        // A missing partner counts as needing the small image.
        var otherUseSmallImage = OtherSpeaker?.ProductType.Capabilities.SetupCapabilities.UseSmallStereoPairImage ?? true;
        HasSmallImage = useSmallImage || otherUseSmallImage;

        if (_items.Count > 1)
        {
            FooterViewModel.UseSecondaryButton(FeatureResources.ChooseSecondarySpeakerText, new RelayCommand(OpenSecondariesSheet));
        }

        await InitializeForSoundsAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // Leaving without pairing restores fade-in; when pairing, NavigateToStereoPairNaming has
        // already restored it.
        if (!_isPairing)
        {
            SetFadeInToInitialState();
        }

        return base.OnDerivedUnloadAsync();
    }

    private async void NavigateToStereoPairNaming()
    {
        // The loading scope covers building the group and advancing to the next component.
        using (PageLoader.CreateLoadingScope())
        {
            if (MainSpeaker != null && OtherSpeaker != null)
            {
                _isPairing = true;

                SetFadeInToInitialState();

                // The group is built from the current swap state at the moment Next is pressed.
                SetupConductor.Parameters.SpeakerLinkPairGroup = CreateSpeakerLinkPairGroupParameter(GetSpeakerLinkProduct(SpeakerSide.Left),
                    GetSpeakerLinkProduct(SpeakerSide.Right));
                await SetupConductor.NextComponentAsync();
            }
        }
    }

    /// <summary>
    /// The main speaker is always Primary with no primary serial, and the other speaker is
    /// Secondary and carries the main speaker's serial. Stereo is assigned to whichever speaker is
    /// on the left and RightRear to the one on the right. For example, after one swap the left
    /// speaker is OtherSpeaker as Secondary/Stereo, and the right speaker is MainSpeaker as
    /// Primary/RightRear.
    /// </summary>
    private SpeakerLinkProduct GetSpeakerLinkProduct(SpeakerSide side) =>
        side switch
        {
            SpeakerSide.Left when _isMainSpeakerOnLeft => new SpeakerLinkProduct(MainSpeaker,
                new SpeakerLinkPairRole(SpeakerLinkRole.Primary, SpeakerLinkChannel.Stereo, null)),
            SpeakerSide.Left => new SpeakerLinkProduct(OtherSpeaker,
                new SpeakerLinkPairRole(SpeakerLinkRole.Secondary, SpeakerLinkChannel.Stereo, MainSpeaker?.ProductInfo.Serial)),
            SpeakerSide.Right when _isMainSpeakerOnLeft => new SpeakerLinkProduct(OtherSpeaker,
                new SpeakerLinkPairRole(SpeakerLinkRole.Secondary, SpeakerLinkChannel.RightRear, MainSpeaker?.ProductInfo.Serial)),
            _ => new SpeakerLinkProduct(MainSpeaker, new SpeakerLinkPairRole(SpeakerLinkRole.Primary, SpeakerLinkChannel.RightRear, null))
        };

    /// <summary>
    /// Each present speaker is handled in turn, main first: it is activated, uri repeat is toggled
    /// off, on and off again so that it ends off, and fade-in is disabled. This runs again after
    /// every partner change.
    /// </summary>
    private async Task InitializeForSoundsAsync()
    {
        var mainSpeaker = MainSpeaker;
        if (mainSpeaker != null)
        {
            await mainSpeaker.Power.ActivateSpeakerAsync();
            await mainSpeaker.AmbientMusic.ToggleUriRepeatAsync(false);
            await mainSpeaker.AmbientMusic.ToggleUriRepeatAsync(true);
            await mainSpeaker.AmbientMusic.ToggleUriRepeatAsync(false);
            await mainSpeaker.Sound.SetFadeInAsync(false);
        }

        var otherSpeaker = OtherSpeaker;
        if (otherSpeaker != null)
        {
            await otherSpeaker.Power.ActivateSpeakerAsync();
            await otherSpeaker.AmbientMusic.ToggleUriRepeatAsync(false);
            await otherSpeaker.AmbientMusic.ToggleUriRepeatAsync(true);
            await otherSpeaker.AmbientMusic.ToggleUriRepeatAsync(false);
            await otherSpeaker.Sound.SetFadeInAsync(false);
        }
    }

    private async void OpenSecondariesSheet()
    {
        // Each row is a radio option whose checked state comes from comparing friendly names with
        // the current partner, and the item itself is attached as the row's identification object.
        var items = _items
                .Select(x => new CommandActionCellViewModel(
                        x.PotentialSecondarySpeaker.FriendlyName,
                        null,
                        OtherSpeaker?.FriendlyName == x.PotentialSecondarySpeaker.FriendlyName ? ImageType.RadioboxChecked : ImageType.RadioboxUnchecked,
                        null,
                        null,
                        null,
                        false,
                        null,
                        null,
                        x,
                        true
                    )
                )
                .ToList();

        // A null result or a cast failure leaves the current partner unchanged.
        var viewModel = (await _sheetManager.Value.DisplaySelectListAsync(FeatureResources.GeneralAvailableSpeakers, items))?.IdentificationObject as
            PotentialSecondaryItemViewModel;
        if (viewModel != null)
        {
            OtherSpeaker = viewModel?.PotentialSecondarySpeaker;
            PotentialSecondaryState = viewModel?.PotentialState ?? PotentialSecondaryState.Matches;
        }

        // Runs whether or not a new partner was picked.
        await InitializeForSoundsAsync();
    }

    private void SwapSpeakerPositions()
    {
        // Only the flag changes; roles and channels are computed later in GetSpeakerLinkProduct.
        _isMainSpeakerOnLeft = !_isMainSpeakerOnLeft;
    }

    private void PlaySoundOnLeftSpeaker()
    {
        // Only a MozartProduct can play the left test tone, and other product types are silently
        // ignored. The tone task runs without being awaited.
        if ((_isMainSpeakerOnLeft ? MainSpeaker as MozartProduct : OtherSpeaker as MozartProduct) is { } mozartProduct)
        {
            BackgroundTask.RunNonBlocking(mozartProduct.AmbientMusic.StartLeftTestAsync());
        }
    }

    private void PlaySoundOnRightSpeaker()
    {
        // Mirrors the left-side logic with the opposite speaker selection.
        if ((_isMainSpeakerOnLeft ? OtherSpeaker as MozartProduct : MainSpeaker as MozartProduct) is { } mozartProduct)
        {
            BackgroundTask.RunNonBlocking(mozartProduct.AmbientMusic.StartRightTestAsync());
        }
    }

    private async Task ReadFadeInValueAsync()
    {
        if (MainSpeaker != null)
        {
            // A null adjustments result falls back to fade-in on.
            _mainFadeIn = (await MainSpeaker.Sound.GetSoundAdjustmentsAsync())?.FadeIn ?? true;
        }

        if (OtherSpeaker != null)
        {
            _otherFadeIn = (await OtherSpeaker.Sound.GetSoundAdjustmentsAsync())?.FadeIn ?? true;
        }
    }

    private void SetFadeInToInitialState()
    {
        // The restore calls are started without being awaited, so unload and navigation do not
        // wait for them.
        MainSpeaker?.Sound.SetFadeInAsync(_mainFadeIn);
        OtherSpeaker?.Sound.SetFadeInAsync(_otherFadeIn);
    }

    /// <summary>
    /// Checks run in a fixed order and the first hit wins: unresolved or unsupported peers give
    /// null, then GroupedAlready, NotConnected, SupportsDifferentProtocolVersion and NotAvailable,
    /// and otherwise Matches. For example, a disconnected peer with a different software version is
    /// reported as NotConnected.
    /// </summary>
    private PotentialSecondaryItemViewModel CreatePotentialSecondaryItem(SpeakerLinkPeer potsec)
    {
        var resolvedProduct = ProductList.ResolveBySerialNumber(potsec.SerialNumber);
        if (resolvedProduct?.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair != true)
        {
            return null;
        }

        _logger.Info($"{resolvedProduct.FriendlyName} is a potential secondary before filtering");

        var configuration = resolvedProduct.ProductInfo.DeviceCloudConfiguration;
        // Any configured secondaries mean the peer already leads a group.
        if (configuration?.Secondaries?.Any() == true)
        {
            _logger.Info($"{resolvedProduct.FriendlyName} has secondaries and is therefore primary in a group");
            return new PotentialSecondaryItemViewModel(resolvedProduct, PotentialSecondaryState.GroupedAlready);
        }

        if (!resolvedProduct.IsConnected)
        {
            _logger.Info($"{resolvedProduct.FriendlyName} is detected as not connected");
            return new PotentialSecondaryItemViewModel(resolvedProduct, PotentialSecondaryState.NotConnected);
        }

        // `is false` skips this check when MainSpeaker is null, because the comparison then yields
        // null rather than false.
        if (MainSpeaker?.ProductInfo.SoftwareVersion.Equals(resolvedProduct.ProductInfo.SoftwareVersion) is false)
        {
            _logger.Info($"Current speaker version is: {MainSpeaker?.ProductInfo.SoftwareVersion} - Potential speaker version is: {resolvedProduct.ProductInfo.SoftwareVersion}");
            return new PotentialSecondaryItemViewModel(resolvedProduct, PotentialSecondaryState.SupportsDifferentProtocolVersion);
        }

        if (potsec.NotAvailable)
        {
            _logger.Info($"{resolvedProduct.FriendlyName} is not a peer - will be displayed as unavailable");
            return new PotentialSecondaryItemViewModel(resolvedProduct, PotentialSecondaryState.NotAvailable);
        }

        _logger.Info($"{resolvedProduct.FriendlyName} is a potential secondary after filtering");

        return new PotentialSecondaryItemViewModel(resolvedProduct, PotentialSecondaryState.Matches);
    }

    /// <summary>
    /// Only ever promotes an item to Matches; an Error or an incompatible version leaves it as
    /// SupportsDifferentProtocolVersion. Items are checked concurrently, and each call writes only
    /// its own item.
    /// </summary>
    private async Task CheckSpeakerLinkProtocolVersionAsync(SpeakerLinkProtocolVersion mainSpeakerLinkProtocolVersion, PotentialSecondaryItemViewModel secondaryItem)
    {
        var secondarySpeaker = secondaryItem.PotentialSecondarySpeaker;
        if (secondarySpeaker == null)
        {
            return;
        }

        var secondarySpeakerProtocolVersion = await secondarySpeaker.SpeakerLink.GetProtocolVersionAsync();
        if (secondarySpeakerProtocolVersion == SpeakerLinkProtocolVersion.Error)
        {
            return;
        }

        if (mainSpeakerLinkProtocolVersion.IsCompatible(secondarySpeakerProtocolVersion))
        {
            secondaryItem.PotentialState = PotentialSecondaryState.Matches;
        }
    }
}
