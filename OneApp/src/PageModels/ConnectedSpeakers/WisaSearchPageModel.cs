/*
 * Runs the Wisa search step of setup: it lists discoverable speakers as checkboxes and moves on
 * once some are chosen. On load it records the product's connected speakers in the conductor
 * parameters, subscribes to discovery state changes and fills the list from the search controller.
 * The Search button shows the loading overlay and starts discovery together with a 60-second
 * timeout. Either an Unreachable state or the timeout clears the overlay, but only the Unreachable
 * state refreshes the list. Confirm is enabled only while a speaker is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;
using Microsoft.Maui.Controls;
using OneApp.Controllers.ConnectedSpeakers;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Output;
using OneApp.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;
using OneApp.Strings.Constants;
using OneApp.ViewModels.ConnectedSpeakers;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.ConnectedSpeakers;

internal class WisaSearchPageModel : ListArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WisaSearchPageModel));

    private readonly IProduct _product;
    private readonly ConnectedSpeakersWisaSearchController _searchController;
    private readonly GroupedActionCellsViewModel _externalSpeakersGroup;
    private readonly IAppLoader _appLoader;

    /// <summary>
    /// 60000 ms caps how long the overlay stays up after Search when no Unreachable state arrives.
    /// </summary>
    private readonly Timer _timeoutTimer = new Timer(60000);

    public WisaSearchPageModel(IAppLoader appLoader, ISheetManager sheetManager, IAppManagers appManagers)
    {
        ListArchetypeType = ListArchetypeTypesEnum.Checkbox;

        _externalSpeakersGroup = new GroupedActionCellsViewModel(FeatureResources.WirelessPowerLinkSectionHeader, Enumerable.Empty<ActionCellBaseViewModel>());
        GroupedList.Add(_externalSpeakersGroup);

        // The product must already be in the conductor parameters when the page is constructed;
        // the null-forgiving operator assumes it is.
        _product = SetupConductor.Parameters.Product!;
        _searchController = new(SetupConductor, _product, appManagers, sheetManager);

        FooterViewModel.IsStatic = true;

        // Confirm starts disabled; OnSelectedChanged enables it once any listed speaker is
        // checked.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralConfirm, new Command(Confirm), isEnabled: false);
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSearch, new Command(Search));

        PageTitle = "Wireless Power Link";

        _appLoader = appLoader;
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Chevron;

    public string SubHeader1 => FeatureResources.WirelessPowerLinkEmptyWireless;

    public string SubHeader2 => FeatureResources.WirelessPowerLinkEmptyWireless2;

    private bool IsAnySelected => _externalSpeakersGroup.Any(x => x is ConnectedSpeakerViewModel model && model.Value);

    protected override async Task OnDerivedLoadAsync()
    {
        List<OutputSpeaker>? connectedSpeakers = await _product.Output.GetConnectedSpeakersAsync(false);

        _product.Output.OnWisaDiscoveryStateChanged += OnWisaDiscoveryStateChanged;

        _timeoutTimer.Elapsed += OnTimeoutElapsed;

        await Task.Delay(1200);

        // The connected speakers fetched above are wrapped and stored in the conductor parameters
        // before the controller builds the initial list.
        SetupConductor.Parameters.ConnectedSpeakersParameters.AddListOfProducts(connectedSpeakers.Select(x => new ConnectedSpeaker(x)).ToList());

        DispatchedObservableCollection<ConnectedSpeakerViewModel>? speakers = _searchController.GetInitialWisaList(false, false, false);

        InsertIfNotThere(speakers);

        _logger.Info($"Showing this list on enter: {string.Join(", ", speakers?.Select(s => s.Product?.ProductInfo?.FriendlyName).ToList()!)}");
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _product.Output.OnWisaDiscoveryStateChanged -= OnWisaDiscoveryStateChanged;

        _timeoutTimer.Elapsed -= OnTimeoutElapsed;

        return base.OnDerivedUnloadAsync();
    }

    private async void OnWisaDiscoveryStateChanged(object? sender, NotificationEventArgs<WisaOutState> state)
    {
        _logger.Info($"Received notification for MozartWisaOutState. State is: {state.Notification}");

        // Only the Unreachable state ends the wait here; every other state returns without
        // touching the overlay or the timer.
        if (state.Notification != WisaOutState.Unreachable)
        {
            return;
        }

        _logger.Info("Removing loading overlay");

        OverlayView.Instance.OverlayViewModel.IsLoading = false;

        // Stopping the timer keeps OnTimeoutElapsed from later reporting a timeout for a search
        // that already finished.
        _timeoutTimer.Stop();

        var speakers = await _searchController.GetUpdatedWisaListAsync();

        _logger.Info($"List of speakers found {string.Join(", ", speakers?.Select(s => s.Product?.ProductInfo?.FriendlyName).ToList()!)}");

        InsertIfNotThere(speakers);
    }

    private async void Confirm()
    {
        // Unsubscribing first keeps a late discovery result from rewriting the list while the next
        // step loads.
        _product.Output.OnWisaDiscoveryStateChanged -= OnWisaDiscoveryStateChanged;

        _appLoader.SetLoadingState(PageLoadingState.Load(), PageNames.MozartScanning);

        _searchController.PrepareWisaSpeakers();

        await SetupConductor.NextComponentAsync();
    }

    private void Search()
    {
        _logger.Info("Starting Wisa search");

        OverlayView.Instance.OverlayViewModel.IsLoading = true;

        _timeoutTimer.Start();

        // Discovery is started without awaiting; its end is observed through
        // OnWisaDiscoveryStateChanged or the timeout.
        _ = _product.Output.StartWisaDiscoveryAsync();
    }

    private void OnTimeoutElapsed(object? sender, ElapsedEventArgs e)
    {
        // System.Timers.Timer raises Elapsed on a thread-pool thread and repeats by default, so
        // the timer is stopped here to make it fire once per search.
        OverlayView.Instance.OverlayViewModel.IsLoading = false;

        _timeoutTimer.Stop();

        _logger.Warn("WisaSearchViewModel wisa search timeout");
    }

    /// <summary>
    /// Rebuilds the group from scratch by removing every existing cell first, so the duplicate
    /// check below only compares against speakers already added from this same list. A null list
    /// leaves the group empty.
    /// </summary>
    private void InsertIfNotThere(IEnumerable<ConnectedSpeakerViewModel>? list)
    {
        while (_externalSpeakersGroup.Any())
        {
            ActionCellBaseViewModel? viewModel = _externalSpeakersGroup.FirstOrDefault();

            _externalSpeakersGroup.RemoveOnUI(viewModel!);
        }

        if (list is null)
        {
            return;
        }

        foreach (var speaker in list)
        {
            // Receiver product types are always shown, under a fixed title and with no subtitle,
            // and they skip the reachability, Id and duplicate checks.
            if (MozartConstants.ZaldelioReceiverProductTypeIds.Contains(speaker.ConnectedSpeaker?.ProductTypeId))
            {
                speaker.Title = "Zaldelio R1";
                speaker.ExternalSpeakerAsString = "Zaldelio R1";
                speaker.SubTitle = null;
                _externalSpeakersGroup.AddOnUI(speaker);
                speaker.ValueChanged += OnSelectedChanged;
            }
            else if (speaker.Product?.IsReachable == false)
            {
                // Speakers whose product reports unreachable are skipped; a null product or null
                // reachability does not count as unreachable.
                continue;
            }
            else if (!string.IsNullOrEmpty(speaker.ConnectedSpeaker?.Id))
            {
                // Speakers that already carry a connected-speaker Id are skipped, so this branch
                // only lists speakers with no Id.
                continue;
            }
            else
            {
                IEnumerable<ConnectedSpeakerViewModel> externalSpeakers = _externalSpeakersGroup.OfType<ConnectedSpeakerViewModel>();

                // Duplicates are matched by serial number, and a speaker with no ProductInfo is
                // never treated as a duplicate.
                if (speaker.ProductInfo is not null && externalSpeakers.Any(x => x.ProductInfo?.Serial == speaker.ProductInfo.Serial))
                {
                    continue;
                }

                _externalSpeakersGroup.AddOnUI(speaker);

                speaker.ValueChanged += OnSelectedChanged;
            }
        }
    }

    private void OnSelectedChanged(object? sender, bool newValue)
    {
        // Recomputed over the whole group on every toggle, so unchecking the last selected speaker
        // disables Confirm again.
        FooterViewModel.Primary!.IsEnabled = IsAnySelected;
    }
}
