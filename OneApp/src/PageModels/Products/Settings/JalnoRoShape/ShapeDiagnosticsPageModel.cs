/*
 * Runs speaker diagnostics for a shape configuration. The configuration comes from the setup
 * parameters, or else from the repository by product. Loudspeaker tiles, sorted by friendly name,
 * are placed in a linked list, and ActiveTile points at the next one to sound. Each primary press
 * plays a tone on that tile after a timer, silences the previous tile and advances ActiveTile; a
 * No answer records the tile just heard as failed. Once ActiveTile becomes null, the next press
 * either offers restart or skip when failures exist, or silences every tile and marks the run
 * complete. The press after that moves the conductor on.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Dratedex.Interfaces;
using OneApp.Cloud;
using OneApp.Core.Enums.JalnoRoShape;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.ProductSetup;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.Products.Settings.JalnoRoShape;

public class ShapeDiagnosticsPageModel : FixedArchetypeModel
{
    #region Members

    private readonly IJalnoRoShapeManager? _shapeManager;
    private readonly IRepository _repository;
    private readonly INotificationManager _notificationManager;
    private IProduct? _selectedProduct;
    private ShapeConfiguration? _loadedConfiguration;
    /// <summary>
    /// A non-null value means a timer was started and its PlayToneAsync has not finished yet.
    /// PlayToneOnCurrentSpeaker reads it to pick the delay, and PlayToneAsync clears it.
    /// </summary>
    private OneShotTimer? _playToneTimer;
    private byte[] _configurationImageBytes = new byte[0];
    private string _bodyText = FeatureResources.ShapeDiagnosticsIntroduction;
    private LinkedList<ShapeTile> _pages = new();
    /// <summary>
    /// Because PlayToneAsync advances this node right after sounding a tile, the tile the user just
    /// heard is its Previous, or the last page once it becomes null.
    /// </summary>
    private LinkedListNode<ShapeTile>? _activeTile;
    private List<HighlightedTile> _highlightedTiles = new List<HighlightedTile>();
    /// <summary>
    /// Together with _allTilesCompleted this selects Next's stage: neither set plays a tone, only
    /// _allTilesCompleted set shows the summary, and both set leave the page.
    /// </summary>
    private bool _diagnosticsComplete;
    private bool _allTilesCompleted;
    #endregion

    #region Events

    /// <summary>
    /// Raised with a null sender and null args whenever the prompt or the active tile changes, so
    /// listeners can redraw the tiles.
    /// </summary>
    public event EventHandler? ActiveTileChanged;

    #endregion

    #region Constructor

    public ShapeDiagnosticsPageModel(IJalnoRoShapeManager? shapeManager, IRepository repository, INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.PageTitleShapeDiagnostics;
        _shapeManager = shapeManager;
        _repository = repository;
        _notificationManager = notificationManager;

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralStart, new RelayCommand(Next));
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSkip, new RelayCommand(Skip));
    }

    #endregion

    #region Properties

    /// <inheritdoc/>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;

    public byte[] ShapeConfigurationImageBytes
    {
        get => _configurationImageBytes;
        set => Set(ref _configurationImageBytes, value);
    }

    /// <summary>
    /// The tile extent after shifting by MinTiles, so the smallest coordinate maps to zero on both
    /// axes.
    /// </summary>
    public Helpers.JalnoRoShapeMath.Coordinate MaxTiles { get; private set; }

    /// <summary>The smallest tile coordinates; the page shifts every tile by them onto the canvas.</summary>
    public Helpers.JalnoRoShapeMath.Coordinate MinTiles { get; private set; }

    public LinkedListNode<ShapeTile>? ActiveTile
    {
        get => _activeTile;
        set
        {
            /// If we are setting to null it means we have reached the end of the pages.
            if (value is null)
            {
                _allTilesCompleted = true;
            }

            Set(ref _activeTile, value);
        }
    }

    public List<HighlightedTile> HighlightedTiles
    {
        get => _highlightedTiles;
        private set => Set(ref _highlightedTiles, value);
    }

    public string BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }
    #endregion

    #region Life cycle

    protected override async Task OnViewInitializedAsync(IDictionary<string, string?>? parameters)
    {
        _selectedProduct = SetupConductor.Parameters.Product;

        /// We do not need to load the interface for PowerLink products.
        if (_selectedProduct?.ProductType.ProductSoftware != ProductSoftware.PowerLink)
        {
            // The returned task is not awaited, so loading continues while the interface is
            // fetched.
            _shapeManager?.GetSoundwallInterfaceAsync(_selectedProduct);
        }
        // A configuration passed in by an earlier step wins. Only without one is the repository
        // asked, using the selected product.
        _loadedConfiguration = SetupConductor.Parameters.JalnoRoShapeInfo.ShapeConfiguration;
        if (_loadedConfiguration is null)
        {
            var shapeConfigurationMultiple = await _repository.GetShapeConfigurationFromProductAsync(_selectedProduct);
            _loadedConfiguration = shapeConfigurationMultiple is null ? null : new ShapeConfiguration(shapeConfigurationMultiple);
        }
        if (_loadedConfiguration is null)
        {
            _notificationManager?.ShowNotification(new NotificationMessage(FeatureResources.ShapeConfigurationNotFound, Core.Models.Messaging.NotificationType.Error));
            // Returning here leaves bounds, image and the tile list unset.
            return;
        }

        /// Some configurations might have tiles that have a negative x or y coordinate,
        /// which means that we need to shift all tiles in order to fit them on the canvas.
        var minCoordinate = new Helpers.JalnoRoShapeMath.Coordinate(_loadedConfiguration.Tiles.Min(t => t.CoordinateX), _loadedConfiguration.Tiles.Min(t => t.CoordinateY));
        MinTiles = minCoordinate;
        // Maximum minus the minimum offset. For example, X values from -2 to 3 give 3 - (-2) = 5.
        // Min and Max throw if the configuration has no tiles.
        MaxTiles = new Helpers.JalnoRoShapeMath.Coordinate(_loadedConfiguration.Tiles.Max(t => t.CoordinateX) - minCoordinate.X, _loadedConfiguration.Tiles.Max(t => t.CoordinateY) - minCoordinate.Y);
        // LoadImage is async void, so the tile list below is built while the image is still
        // loading.
        LoadImage();

        // Only loudspeaker tiles are tested, in friendly-name order; for example, names B, A, C
        // are played as A, B, C.
        var loudSpeakerTiles = _loadedConfiguration.Tiles.Where(t => t.Type == ShapeTileType.Loudspeaker).OrderBy(t => t.FriendlyName).ToList();
        _pages = new LinkedList<ShapeTile>(loudSpeakerTiles);
        // Assigning through the property means an empty list sets _allTilesCompleted at once,
        // because First is null.
        ActiveTile = _pages.First;
    }

    protected override async Task OnPageFinalizedAsync()
    {
        // Drops the image bytes when the page is finalized.
        ShapeConfigurationImageBytes = new byte[0];
        await base.OnPageFinalizedAsync();
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        // Stops the tone on the tile that is current when the page unloads, or on the last tile
        // once every tile has been played, so a speaker is not left sounding.
        await SetToneOnTileAsync(_activeTile?.Value ?? _pages.Last?.Value, false);
        await base.OnDerivedUnloadAsync();
    }

    private void PlayToneOnCurrentSpeaker()
    {
        // The first tone starts at once. A press that arrives while an earlier timer is still
        // pending replaces that timer and waits MinimumLoadingDurationInMs instead.
        var delay = _playToneTimer is null ? 0 : MinimumLoadingDurationInMs;
        _playToneTimer?.Dispose();
        // The callback runs PlayToneAsync in the background, and failures are only logged as
        // warnings.
        _playToneTimer = new OneShotTimer(_ => BackgroundTask.RunNonBlocking(PlayToneAsync(),
                                                                             ex => _logger.Warn(ex,
                                                                                                "Failed playing tone"))
                                         , null, delay);
    }

    private async Task PlayToneAsync()
    {
        //Deactivate the tone on the previous speaker in the diagnose since we are moving on
        if (_activeTile?.Previous?.Value != null)
        {
            await SetToneOnTileAsync(_activeTile.Previous.Value, false);
            await Task.Delay(200); // Add a small delay to ensure BLE changes is handled
        }
        await SetToneOnTileAsync(_activeTile?.Value, true);
        // On the last tile Next is null, and the ActiveTile setter then marks all tiles completed.
        ActiveTile = _activeTile?.Next;
        _playToneTimer = null;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Leaves diagnostics without checking any more tiles and lets the conductor pick the next
    /// component.
    /// </summary>
    private void Skip() => _ = BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync(),
                                                             exc => _logger.Error(exc, "Failed while determining how to navigate"));

    private async void Next()
    {
        //We are enabling tone to show the user the right speaker for the first time.
        if (!_allTilesCompleted)
        {
            // Yes keeps Next as the primary command, so confirming simply plays the following
            // tile. No now records a failure through IncorrectActiveTile.
            FooterViewModel.Primary.Text = FeatureResources.GeneralYes;
            FooterViewModel.Secondary.Text = FeatureResources.GeneralNo;
            FooterViewModel.Secondary.Command = new RelayCommand(IncorrectActiveTile);
            BodyText = FeatureResources.ShapeConfigurationDiagnosticsDidYouHearSound.SafeFormat(_activeTile!.Value.FriendlyName);
            ActiveTileChanged?.Invoke(null, null);
            PlayToneOnCurrentSpeaker();
        }
        else if (!_diagnosticsComplete)
        {
            // Failed tiles lead to a question instead of completion: Yes skips onward, No restarts
            // the whole run.
            if (_highlightedTiles.Any())
            {
                _highlightedTiles.ForEach(async x => await SetToneOnTileAsync(x.Tile, false));
                await SetToneOnTileAsync(_pages.Last?.Value, false);
                BodyText = FeatureResources.ShapeConfigurationDiagnosticsNotAllSpeakersConfirmed;
                FooterViewModel.Primary.Text = FeatureResources.GeneralYes;
                FooterViewModel.Primary.Command = new RelayCommand(Skip);
                FooterViewModel.Secondary.Text = FeatureResources.GeneralNo;
                FooterViewModel.Secondary.Command = new RelayCommand(Restart);
                ActiveTileChanged?.Invoke(null, null);
                return;
            }

            // With no failures every tile is silenced before the run is reported complete.
            foreach (var page in _pages)
            {
                await SetToneOnTileAsync(page, false);
            }
            BodyText = FeatureResources.ShapeDiagnosticsComplete;
            FooterViewModel.Primary.Text = FeatureResources.GeneralContinue;
            FooterViewModel.Secondary.Text = string.Empty;
            _diagnosticsComplete = true;
            ActiveTileChanged?.Invoke(null, null);
        }
        else
        {
            // Third stage: the run is complete, so the conductor moves on.
            _ = BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync(),
                                          exc => _logger.Error(exc, "Failed while determining how to navigate"));
        }
    }

    /// <summary>
    /// Restores the commands, clears failures, rewinds to the first tile and calls Next, which
    /// plays the first tone immediately.
    /// </summary>
    private void Restart()
    {
        FooterViewModel.Primary.Command = new RelayCommand(Next);
        FooterViewModel.Secondary.Command = new RelayCommand(IncorrectActiveTile);
        HighlightedTiles?.Clear();
        ActiveTile = _pages.First;
        // This must follow the ActiveTile assignment, because the setter sets the flag to true
        // when the list is empty.
        _allTilesCompleted = false;
        Next();
    }

    /// <summary>
    /// Marks the tile the user just heard as failed, then goes on to the next tile through Next.
    /// </summary>
    private void IncorrectActiveTile()
    {
        var previousTile = _activeTile?.Previous?.Value ?? _pages?.Last?.Value;//if the diagnostics has been restarted and fails again we set the _pages.last to the tile not able to show the visual mark.
        var highlightedTile = new HighlightedTile(previousTile, TestConfirmationState.Failed);
        HighlightedTiles?.Add(highlightedTile);
        Next();
    }

    /// <summary>
    /// Any exception is caught and logged, and a null image keeps the bytes already shown.
    /// </summary>
    private async void LoadImage()
    {
        if (_loadedConfiguration != null)
        {
            try
            {
                var image = await _repository.GetShapeConfigurationImageAsync(_loadedConfiguration.Id, _loadedConfiguration.ReadOnlyToken);
                if (image is not null)
                {
                    ShapeConfigurationImageBytes = image;
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Failed to load image bytes for configuration, ex: " + e.Message);
            }
        }
    }
    /// <summary>
    /// For PowerLink products that have an output, the tone goes through speaker identification on
    /// that output, with both tile indices defaulting to 1 when sound settings are missing. All
    /// other cases go through the shape manager.
    /// </summary>
    private async Task SetToneOnTileAsync(ShapeTile? tile, bool activate)
    {
        if (_selectedProduct?.ProductType.ProductSoftware == ProductSoftware.PowerLink)
        {
            var output = _selectedProduct?.Output;
            if (output is not null)
            {
                await output.StartSpeakerIdentificationSoundAsync(tile?.SoundSettings?.AmplifierTileIndex ?? 1, tile?.SoundSettings?.SpeakerTileIndex ?? 1, activate);
                return;
            }
        }
        await _shapeManager.SetToneOnTileAsync(_selectedProduct, tile, activate);
    }
    #endregion
}
