/*
 * Shows a software update page whose top area carries an update animation above body text, release
 * notes and, in internal or debug builds, a developer info label. The constructor builds the
 * animation view and the content once. Loading subscribes to the page model's UpdateStateChanged
 * and IsUpdatingChanged events, and unloading removes both handlers and discards the animation.
 * Each update state event is moved to the main thread, where it runs the matching step on the
 * shared animation view, while IsUpdatingChanged toggles that view's visibility.
 */
using OneApp.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.Utilities.Threading;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class BackgroundSoftwareUpdatePage : ImageContentArchetype
{
    /// <summary>
    /// Created in the constructor before SetupContent and reused by every state handler until
    /// unloading discards its animation.
    /// </summary>
    private readonly BackgroundSoftwareUpdateAnimationView _animationView;
    private readonly BackgroundSoftwareUpdateViewModel _pageModel;
    /// <summary>
    /// Starts false for each page instance, so the delay in OnUpdateStateChanged applies once per
    /// page.
    /// </summary>
    private bool _isInitialized;

    public BackgroundSoftwareUpdatePage(BackgroundSoftwareUpdateViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        _animationView = SetupTopAnimationView();
        SetupContent();
        SetUseTempMarginFix();
        AllowScrollFromTop = true;
    }

    protected override void OnViewLoading()
    {
        _pageModel.UpdateStateChanged += OnUpdateStateChanged;
        _pageModel.IsUpdatingChanged += OnIsUpdatingChanged;
        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        _pageModel.UpdateStateChanged -= OnUpdateStateChanged;
        _pageModel.IsUpdatingChanged -= OnIsUpdatingChanged;
        _animationView.DiscardAnimation();
        base.OnViewUnloading();
    }

    /// <summary>
    /// IsVisible is also bound to ShowProgress in SetupTopAnimationView; this handler writes it
    /// directly from IsUpdating.
    /// </summary>
    private void OnIsUpdatingChanged(object sender, EventArgs e)
    {
        _animationView.IsVisible = _pageModel.IsUpdating;
    }

    private void SetupContent()
    {
        var bodyContainer = new AppStackLayout();
        Container = bodyContainer;

        var bodyText = new BodyTextView();
        bodyContainer.Children.Add(bodyText);

        // Paths are plain property names resolved against the page's binding context.
        bodyText.SetBinding(BodyTextView.TextProperty, $"{nameof(_pageModel.BodyText)}");
        bodyText.SetBinding(BodyTextView.MetaTextProperty, $"{nameof(_pageModel.MetaText)}");

        var releaseNotesView = new SoftwareReleaseNotesView(_pageModel.ReleaseContentViewModel)
        {
            Margin = new Thickness(8, 16, 8, 4)
        };

        bodyContainer.Children.Add(releaseNotesView);
        
        // Release builds stop here, so only internal or debug builds get the developer label.
        if (!StaticBuildTypeManager.IsInternalOrDebug) return;
        
        // Word wrap with no practical line limit lets long developer text show in full.
        var developerInfoLabel = new B21Label()
        {
            LineBreakMode = LineBreakMode.WordWrap,
            MaxLines = int.MaxValue,
            Margin = new Thickness(16, 0)
        };

        developerInfoLabel.SetBinding(Label.TextProperty, 
            $"{nameof(_pageModel.DeveloperInfoText)}");
        
        bodyContainer.Add(developerInfoLabel);
        
    }

    private async void OnUpdateStateChanged(object sender, SoftwareUpdateProgress e)
    {
        // Only the first event after construction waits, and the delay runs before any main-thread
        // work.
        if (!_isInitialized)
        {
            await Task.Delay(1000);
            _isInitialized = true;
        }
        
        try
        {
            // Animation calls touch views, so they run on the main thread; the handler is async
            // void, so the catch below is the only place a failure from them is seen and logged.
            await UiContext.InvokeOnMainThreadAsync(async () =>
            {
                // States not listed here leave the animation unchanged.
                switch (e.CurrentSoftwareUpdateState)
                {
                    case CommonSoftwareUpdateStatesEnum.Transferring:
                        // The percentage is truncated, not rounded: 42.9 becomes 42.
                        var progress = (int)e.UpdateProgressInPercentage;
                        await _animationView.AnimateTransferringStateAsync(progress);
                        break;
                    case CommonSoftwareUpdateStatesEnum.Downloaded:
                        await _animationView.AnimateDownloadedStateAsync(false);
                        break;
                    case CommonSoftwareUpdateStatesEnum.Installing:
                        await _animationView.AnimateInstallationStateAsync();
                        break;
                    case CommonSoftwareUpdateStatesEnum.UpdateCompleted:
                        _animationView.AnimateCompletedState();
                        break;
                    case CommonSoftwareUpdateStatesEnum.UpdateCancelled:
                        _animationView.DiscardAnimation();
                        break;
                }
            });
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failed to update state and run animation");
        }
    }

    private BackgroundSoftwareUpdateAnimationView SetupTopAnimationView()
    {
        var animationView = new BackgroundSoftwareUpdateAnimationView();
        // Margin and padding are cleared so the animation fills the top grid edge to edge.
        TopContainerGrid.Margin = 0;
        TopContainerGrid.Padding = 0;
        TopContainerGrid.Children.Add(animationView);
        ImageView.Scale = 0.82; // ImageView is bigger than animation view.
        ImageView.AnchorX = 0; // By default, the center is (0.5, 0.5) not (0, 0).
        ImageView.AnchorY = 0;
        animationView.SetBinding(IsVisibleProperty, $"{nameof(_pageModel.ShowProgress)}");
        return animationView;
    }
    
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("BackgroundSoftwareUpdatePage");
}
