/*
 * Base page for image-content screens shown during a software update. It injects a top loading
 * animation and builds a body label plus, in internal or debug builds, a developer info label.
 * While the view is loaded it listens to the view model's updating, show-progress and progress
 * events, and each handler is marshalled onto the main thread. The progress animation view is
 * added to the top grid the first time progress is shown and is then only shown or hidden.
 * Lifecycle transitions are logged at info level.
 */
using CommunityToolkit.Maui.Core.Extensions;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Styles;
using OneApp.Layouts.Archetypes.Helpers;
using OneApp.Utilities.Threading;
using OneApp.Controls.Views.General;
using UiContext = OneApp.Utilities.Threading.UiContext;

namespace OneApp.Layouts.Archetypes.Specifics;

public abstract class UpdatingImageContentArchetypeBase : ImageContentArchetype {
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(UpdatingImageContentArchetypeBase));

    private readonly UpdatingImageContentArchetypeViewModelBase _pageModel;
    private readonly AppAnimationView _loadingAnimationView;
    /// <summary>
    /// Created eagerly but only added to the visual tree by OnShowProgressChanged.
    /// </summary>
    private readonly BackgroundSoftwareUpdateAnimationView _progressAnimationView = new();
    /// <summary>
    /// Ensures the progress view is added to the grid, and the margin, padding and scale changes
    /// are applied, only once.
    /// </summary>
    private bool _progressInitialized;
    
    public UpdatingImageContentArchetypeBase(UpdatingImageContentArchetypeViewModelBase pageModel) : base(pageModel, false) {
        _pageModel = pageModel;
        
        // Injected before any StartInstantLoading call, because those calls need this animation
        // view.
        _loadingAnimationView = CommonArchetypeHelper.InjectLoadingTop(this);
        
        // A page opened mid-update starts loading at construction. OnViewLoading repeats the check
        // because state changes raised while unloaded reach no handler.
        if (pageModel.IsUpdating) {
            CommonArchetypeHelper.StartInstantLoading(this, _loadingAnimationView, ImageView, pageModel.IsUpdating, pageModel.ShowProgress);
        }
        
        SetupContent();
    }

    protected override void OnEnteringForeground_iOSOnly() {
        LogPageLifecyclesDuringUpdate(nameof(OnEnteringForeground_iOSOnly));
        base.OnEnteringForeground_iOSOnly();
    }

    protected override void OnGoingToBackground_iOSOnly() {
        LogPageLifecyclesDuringUpdate(nameof(OnGoingToBackground_iOSOnly));
        base.OnGoingToBackground_iOSOnly();
    }

    protected sealed override void OnViewLoading() {
        LogPageLifecyclesDuringUpdate(nameof(OnViewLoading));
        
        // These subscriptions are paired with the removals in OnViewUnloading.
        _pageModel.IsUpdatingChanged += OnIsUpdatingChanged;
        _pageModel.ShowProgressChanged += OnShowProgressChanged;
        _pageModel.ProgressChanged += OnProgressChanged;

        if (_pageModel.IsUpdating) {
            CommonArchetypeHelper.StartInstantLoading(this, _loadingAnimationView, ImageView, _pageModel.IsUpdating, _pageModel.ShowProgress);
        }
    }

    protected sealed override void OnViewUnloading() {
        LogPageLifecyclesDuringUpdate(nameof(OnViewUnloading));
        
        _pageModel.IsUpdatingChanged -= OnIsUpdatingChanged;
        _pageModel.ShowProgressChanged -= OnShowProgressChanged;
        _pageModel.ProgressChanged -= OnProgressChanged;
        // The animation is discarded, but _progressInitialized stays true, so the progress view
        // remains in the grid for a later load.
        _progressAnimationView.DiscardAnimation();
    }

    private void SetupContent() {
        var container = new VerticalStackLayout {
            VerticalOptions = LayoutOptions.Start
        };
        Container = container;

        var updateLabel = new BodyTextView();
        container.Add(updateLabel);
        updateLabel.SetBinding(BodyTextView.TextProperty, nameof(UpdatingImageContentArchetypeViewModelBase.BodyText));
        updateLabel.SetBinding(BodyTextView.MetaTextProperty, nameof(UpdatingImageContentArchetypeViewModelBase.MetaText));

        // We only want to show this label in internal and debug builds
        if (StaticBuildTypeManager.IsInternalOrDebug) {
            var developerInfoLabel = new B21Label {
                LineBreakMode = LineBreakMode.WordWrap,
                MaxLines = int.MaxValue,
                Margin = new Thickness(16, 0)
            };
            developerInfoLabel.SetBinding(Label.TextProperty, nameof(UpdatingImageContentArchetypeViewModelBase.DeveloperInfoText));

            container.Add(developerInfoLabel);
        }
    }

    /// <summary>
    /// Reads the current IsUpdating and ShowProgress values instead of event data, so the displayed
    /// state matches the view model when the main thread runs.
    /// </summary>
    private void OnIsUpdatingChanged(object? sender, EventArgs e) {
        UiContext.InvokeOnMainThread(() => {
            CommonArchetypeHelper.SetLoadingTopState(this, _loadingAnimationView, ImageView, _pageModel.IsUpdating, _pageModel.ShowProgress);
        });
    }

    private void OnShowProgressChanged(object? sender, EventArgs e) {
        UiContext.InvokeOnMainThread(() => {
            _logger.Debug(() => $"ShowProgressChanged called; {_pageModel.ShowProgress}, init={_progressInitialized}");
            
            // Example: the first time ShowProgress is true, the top grid's margin and padding are
            // zeroed, the progress view is added and the image is scaled to 0.82. Later changes
            // only flip visibility.
            if (_pageModel.ShowProgress && !_progressInitialized) {
                TopContainerGrid.Margin = 0;
                TopContainerGrid.Padding = 0;
                TopContainerGrid.Children.Add(_progressAnimationView);
                ImageView.Scale = 0.82;
                _progressInitialized = true;
            }
            
            _progressAnimationView.IsVisible = _pageModel.ShowProgress;
            // The loading animation shows only while updating without progress. With IsUpdating
            // true and ShowProgress true, only the progress view is visible.
            _loadingAnimationView.IsVisible = !_pageModel.ShowProgress && _pageModel.IsUpdating;
        });
    }
    
    /// <summary>
    /// async void, so an exception rethrown after logging surfaces on the captured context rather
    /// than reaching the event raiser.
    /// </summary>
    private async void OnProgressChanged(object? sender, SoftwareUpdateProgress e) {
        try {
            await UiContext.InvokeOnMainThreadAsync(async () => {
                switch (e.CurrentSoftwareUpdateState) {
                    case CommonSoftwareUpdateStatesEnum.Transferring:
                        // A fractional percentage is truncated toward zero, so 42.9 becomes 42.
                        var progressValue = (int)e.UpdateProgressInPercentage;
                        await _progressAnimationView.AnimateTransferringStateAsync(progressValue);
                        break;
                    case CommonSoftwareUpdateStatesEnum.Downloaded:
                        await _progressAnimationView.AnimateDownloadedStateAsync(false);
                        break;
                    case CommonSoftwareUpdateStatesEnum.Installing:
                        await _progressAnimationView.AnimateInstallationStateAsync();
                        break;
                    case CommonSoftwareUpdateStatesEnum.Completed:
                        _progressAnimationView.AnimateCompletedState();
                        break;
                    // States not listed in this switch leave the animation unchanged.
                    case CommonSoftwareUpdateStatesEnum.CompletedUnconfirmed:
                        _progressAnimationView.DiscardAnimation();
                        break;
                }
            });
        } catch (Exception ex) {
            _logger.Error(ex, $"Exception occured during {nameof(OnProgressChanged)}");
            throw;
        }
    }
    
    private void LogPageLifecyclesDuringUpdate(string callerIdentifier) {
        _logger.Info($"Page lifecycle change happened: {callerIdentifier}");
    }
}
