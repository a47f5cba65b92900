/*
 * Lays out an in-app remote as a three-row grid, with header controls on top, arrow controls in
 * the middle and navigation controls at the bottom. The navigation view is created once in the
 * constructor. The header and arrow views are rebuilt from sub-view-models of the same page model
 * each time the page becomes loaded and visible. Unloading passes OnUnload to whichever of the
 * three views exist, and the grid's margin follows the safe area and the navigation bar height.
 */
using Microsoft.Extensions.Logging;
using OneApp.Controls.Styles;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.ViewModels.ProductControl.Remote;
using OneApp.Views.ProductControl.Remote;

namespace OneApp.Pages.Products.Features;

public class InAppRemotePage : BasePage
{
    private readonly RemoteNavigationControlsView _navigation;
    private readonly InAppRemotePageModel _viewModel;
    private readonly Grid _grid;

    private RemoteHeaderControlsView _remoteHeaderControl;
    private RemoteArrowControlView _remoteArrowControlView;

    public InAppRemotePage(InAppRemotePageModel model) : base(model)
    {
        _viewModel = model;
        _navigation = new RemoteNavigationControlsView(_viewModel);
        _grid = new Grid
        {
            Margin = new Thickness(0, SharedDimens.Spacing20, 0, 0),
            RowSpacing = SharedDimens.Spacing36,
            RowDefinitions = {
                new RowDefinition { Height = GridLength.Auto }, 
                new RowDefinition { Height = GridLength.Auto }, 
                new RowDefinition { Height = GridLength.Auto },
            }, //1 row for header, 1 row for arrows, 1 row for navigation.
        };

        // Only row 2 is filled here, and rows 0 and 1 stay empty until OnViewLoadedAndVisible adds
        // the header and arrow views.
        _grid.Add(_navigation, 0, 2);

        Content = _grid;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        // This replaces the constructor's top margin of SharedDimens.Spacing20 and adds the bar
        // height at both ends: a top inset of 47 with a 44 bar gives a top margin of 91.
        Content.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, safeAreaInsets.Bottom + navigationBarHeight);
    }

    protected override void OnViewUnloading()
    {
        // The null-conditional calls cover an unload before the first OnViewLoadedAndVisible, when
        // the header and arrow views do not exist yet.
        _remoteHeaderControl?.OnUnload();
        _remoteArrowControlView?.OnUnload();
        _navigation?.OnUnload();
    }

    protected override void OnViewLoadedAndVisible()
    {
        // Each load removes earlier header and arrow views, then creates new ones and adds them to
        // the same cells.
        if (_remoteHeaderControl != null) _grid.Remove(_remoteHeaderControl);
        if (_remoteArrowControlView != null) _grid.Remove(_remoteArrowControlView);
        _remoteHeaderControl = new RemoteHeaderControlsView(_viewModel.RemoteHeaderControlViewModel);
        _remoteArrowControlView = new RemoteArrowControlView(_viewModel.RemoteArrowNavigationViewModel);

        _grid.Add(_remoteHeaderControl, 0, 0);
        _grid.Add(_remoteArrowControlView, 0, 1);

        // The base call runs last, after the new views are already in the grid.
        base.OnViewLoadedAndVisible();
    }
}
