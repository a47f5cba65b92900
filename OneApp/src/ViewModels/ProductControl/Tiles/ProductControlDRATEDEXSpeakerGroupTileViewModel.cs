/*
 * Shows the product's active speaker group on a tile and lets the user switch groups from a list
 * sheet. LoadSpeakerGroupsAsync fetches the groups through a lazily resolved sound manager, sets
 * the tile text to the active group's name, and builds the selectable cells once. OnTilePressed
 * shows those cells, and ActivateSpeakerGroupAsync applies the chosen id. Standby gates the tile:
 * leaving standby reloads the groups in the background, entering it disables the tile, and online
 * and offline transitions are ignored while in standby.
 */
using System.Collections.ObjectModel;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlDRATEDEXSpeakerGroupTileViewModel : ProductControlTileViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlDRATEDEXSpeakerGroupTileViewModel));
    private readonly Lazy<ISoundManager> _soundManager;

    private SpeakerGroupList? _speakerGroupInfo;
    private readonly List<SelectableCellViewModel> _speakerGroupList = new List<SelectableCellViewModel>();
    private IDratedexSoundSpeakerGroupManager? _speakerGroupSetup;
    /// <summary>
    /// Starts true, so online and offline transitions are ignored until a standby event reports
    /// that the product is awake.
    /// </summary>
    private bool _isStandby = true;

    public ProductControlDRATEDEXSpeakerGroupTileViewModel(IProduct product, int columns)
        : base(product, columns)
    {
        _soundManager = ServiceHelper.GetService<Lazy<ISoundManager>>();
        Title = FeatureResources.ProductControlRemoteSpeakerGroup;
        ImageTypeIcon = ImageType.SymbolSurroundSoundActivated;
    }

    public override async void OnLoad()
    {
        base.OnLoad();
        Product.Power.OnStandbyChanged += OnStandbyChanged;
        // Loading runs even while _isStandby is still true; the standby handler is attached first,
        // so a later wake-up triggers a reload.
        await LoadSpeakerGroupsAsync();
    }

    public override void OnProductChangedToOffline()
    {
        if (_isStandby)
        {
            return;
        }

        base.OnProductChangedToOffline();
    }

    public override void OnProductChangedToOnline()
    {
        if (_isStandby)
        {
            return;
        }

        base.OnProductChangedToOnline();
    }

    public override void OnUnload()
    {
        base.OnUnload();
        Product.Power.OnStandbyChanged -= OnStandbyChanged;
    }

    public override async void OnTilePressed(Rect? originBounds = null)
    {
        base.OnTilePressed();

        // No sheet is shown when no cells exist, for example after a failed or empty load.
        if (_speakerGroupList.Any())
        {
            var speakerGroupListSheetModel = new HeroListSheetModel(
                FeatureResources.ProductControlRemoteSpeakerGroup,
                null,
                null,
                new List<SelectableCellGroupViewModel> { new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_speakerGroupList)) },
                null);

            // Each cell stores its group id as IdentificationObject, so a dismissed sheet or a
            // non-int object yields null and nothing is activated.
            var speakerGroupId = (await SheetManager.DisplayHeroListSheetAsync(speakerGroupListSheetModel))?.IdentificationObject as int?;
            if (speakerGroupId != null)
            {
                await ActivateSpeakerGroupAsync((int)speakerGroupId);
            }
        }
    }

    private async Task LoadSpeakerGroupsAsync()
    {
        try
        {
            _speakerGroupSetup = _soundManager.Value.GetSoundSpeakerGroupSetup(Product);
            _speakerGroupInfo = await _speakerGroupSetup.GetSpeakerGroupAsync();

            // Covers both a null response and a response with no group collection.
            if (_speakerGroupInfo?.SpeakerGroups == null)
            {
                IsEnabled = false;
                return;
            }

            // Example: groups 1 "Living" and 2 "Kitchen" with Active 2 give Value "Kitchen"; if no
            // group matches the active id, Value becomes GeneralNone.
            Value = _speakerGroupInfo.SpeakerGroups?.FirstOrDefault(x => x.Id == _speakerGroupInfo.Active)?.FriendlyName
                ?? FeatureResources.GeneralNone;

            // Cells are built only on the first load that returns groups; later reloads keep the
            // existing cells and their selection flags and only re-enable the tile.
            if (!_speakerGroupList.Any())
            {
                _speakerGroupList.AddRange(_speakerGroupInfo.SpeakerGroups?.Select(x => new SelectableCellViewModel(x.FriendlyName, null, null, x.Id)
                {
                    IsSelected = x.Id == _speakerGroupInfo.Active,
                })
                !);

                if (!_speakerGroupList.Any())
                {
                    IsEnabled = false;
                    return;
                }

                IsEnabled = true;
            }
            else
            {
                IsEnabled = true;
            }
        }
        catch (Exception e)
        {
            // Any failure, including one from resolving the sound manager, leaves the tile showing
            // GeneralNone and disabled.
            _logger.Warn($"Not able to load speaker group info: {e}");
            Value = FeatureResources.GeneralNone;
            IsEnabled = false;
        }
    }

    private async Task ActivateSpeakerGroupAsync(int id)
    {
        // Without a setup from an earlier load the result is false, so the activation is reported
        // as failed.
        var result = _speakerGroupSetup is not null && await _speakerGroupSetup.SetActiveSpeakerGroupAsync(id);

        if (result)
        {
            Value = _speakerGroupInfo?.SpeakerGroups.FirstOrDefault(x => x.Id == id)?.FriendlyName ?? FeatureResources.GeneralNone;
            // Each cell is selected only if its int id equals the chosen id; all other cells are
            // cleared.
            _speakerGroupList.ForEach(x => { x.IsSelected = x.IdentificationObject is int selectedId && selectedId == id; });
        }
        else
        {
            AppManagers.NotificationManager.ShowNotification(
                new NotificationMessage(FeatureResources.ProductControlRemoteSpeakerGroupFailed, NotificationType.Error));
        }
    }

    private void OnStandbyChanged(object? sender, bool isInStandby)
    {
        if (!isInStandby)
        {
            _isStandby = false;
            BackgroundTask.RunNonBlocking(LoadSpeakerGroupsAsync());
        }
        else
        {
            _isStandby = true;
            // Entering standby only disables the tile; Value and the cells keep their last state.
            IsEnabled = false;
        }
    }
}
