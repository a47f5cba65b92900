/*
 * Lays a shared overlay view over the Android activity and sizes the coordinator layout holding
 * the page so it ends above the overlay's bottom bars and the system navigation bar. OnCreated
 * finds the activity, its window and root view, adds the overlay, moves the toolbar out of its app
 * bar layout and turns on edge-to-edge drawing. From then on, ApplyContentHeight recomputes the
 * height whenever window insets arrive or the overlay's tab bar or mini player visibility changes.
 * It does nothing until insets have arrived at least once.
 */
using Android.Animation;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.View;

using global::Android.Content;

using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

using OneApp.Controls.Platforms.Android;
using OneApp.Pages;
using OneApp.ViewModels.MasterPageComponents;

using Application = Android.App.Application;
using Page = Microsoft.Maui.Controls.Page;
using View = Android.Views.View;

namespace OneApp.Platforms.Android;

public class AndroidWindow : Microsoft.Maui.Controls.Window {

  #region fields

  /// <summary>
  /// Singleton overlay, the same instance AppLoader drives, so loading and bar visibility are
  /// shared app-wide.
  /// </summary>
  OverlayView overlayPage = OverlayView.Instance;

  private global::Android.Views.View _overlayView;

  private AndroidX.CoordinatorLayout.Widget.CoordinatorLayout _coordinatorView;

  // Contains the material bottombar
  private Google.Android.Material.AppBar.AppBarLayout _navigationBar;

  // Contains the activity/window inset information about bars & hight
  private MauiAppCompatActivity _platformWindow;

  private global::Android.Views.Window _window;

  /// <summary>
  /// Only compared with null: it stays null until the first insets callback, which keeps
  /// ApplyContentHeight idle until then.
  /// </summary>
  private WindowInsetsCompat _lastInsets;

  #endregion

  #region methods

  /// <summary>
  /// Each guard below returns early, before any field is set or the overlay is added.
  /// </summary>
  protected override void OnCreated() {
    if (this.Handler is not WindowHandler windowHandler) {
      return;
    }

    if (windowHandler.MauiContext is not MauiContext mauiContext) {
      return;
    }

    if (windowHandler.PlatformView is not MauiAppCompatActivity mauiAppCompatActivity) {
      return;
    }

    var mauiWindow = mauiAppCompatActivity.Window;
    if (mauiWindow == null) {
      return;
    }

    View view = mauiWindow.DecorView;
    if (view == null) {
      return;
    }

    View root = view.RootView;
    if (root == null) {
      return;
    }

    _window = mauiWindow;
    _platformWindow = mauiAppCompatActivity;

    // Subscribed before the overlay is shown so later tab bar or mini player toggles resize the
    // content.
    this.overlayPage.OverlayViewModel.PropertyChanged += OnOverlayPropertiesChanged;
    _overlayView = (global::Android.Views.View)this.overlayPage.ToPlatform(mauiContext);

    this.overlayPage.SetTopSpacing(AndroidWindowProperties.StatusBarHeightDP);
    this.overlayPage.SetButtomSpacingHeight(AndroidWindowProperties.BottomBarHeightDP);

    var overlayParams = new FrameLayout.LayoutParams(
      ViewGroup.LayoutParams.MatchParent,
      ViewGroup.LayoutParams.MatchParent
    );
    // Added on top of the existing content, filling the whole window in both directions.
    mauiAppCompatActivity.AddContentView(_overlayView, overlayParams);

    _coordinatorView = this.FindView<AndroidX.CoordinatorLayout.Widget.CoordinatorLayout>(root);
    _navigationBar = this.FindView<Google.Android.Material.AppBar.AppBarLayout>(root);
    var toolbar = this.FindView<Google.Android.Material.AppBar.MaterialToolbar>(root);
    // Moves the toolbar straight into the coordinator and drops the app bar layout from it.
    if (toolbar != null && _navigationBar != null) {
      _navigationBar.RemoveView(toolbar);
      _coordinatorView.RemoveView(_navigationBar);
      _coordinatorView.AddView(toolbar);
    }

    // remove the background on the toolbar to avoid overlapping the with custom view
    if (toolbar != null) {
      toolbar.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
    }

    // add status bar spacing to the navigationbar
    if (toolbar?.LayoutParameters is AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.LayoutParams toolbarParams) {
      // Set in pixels because, once the decor no longer fits system windows, the toolbar would
      // otherwise sit under the status bar.
      toolbarParams.TopMargin = AndroidWindowProperties.StatusBarHeightPixels;
    }

    SetupAnimation(_coordinatorView);
    SetupInsetsListener(root);

    _window.AddFlags(WindowManagerFlags.LayoutInScreen);

    // We use WindowCompat to fit the screen inkluding NavBar and StatusBar
    WindowCompat.SetDecorFitsSystemWindows(_window, false);

    base.OnCreated();
  }

  /// <summary>
  /// Returns dp: zero in gesture mode, for unknown modes, or if the resource lookup throws;
  /// otherwise the fixed button bar height.
  /// </summary>
  private int GetSystemNavigationbarHeight() {
    try {
      var resources = _platformWindow?.Resources;
      if (resources == null) {
        return 0;
      }

      int resourceId = resources.GetIdentifier("config_navBarInteractionMode", "integer", "android");
      var navigationBarMode = (NavigationBarInteractionMode)resources.GetInteger(resourceId);

      return navigationBarMode switch {
        NavigationBarInteractionMode.Gesture => 0,
        NavigationBarInteractionMode.TwoButton => AndroidWindowProperties.SystemNavigationbarHeightDP,
        NavigationBarInteractionMode.ThreeButton => AndroidWindowProperties.SystemNavigationbarHeightDP,
        _ => 0
      };
    } catch (Exception) {
      return 0;
    }
  }

  /// <summary>
  /// Reuses any existing transition and enables Changing so height changes of the coordinator
  /// animate over 100 ms.
  /// </summary>
  private void SetupAnimation(AndroidX.CoordinatorLayout.Widget.CoordinatorLayout view) {
    var animation = view.LayoutTransition ?? new LayoutTransition();
    animation.SetDuration(100);
    animation.EnableTransitionType(LayoutTransitionType.Changing);

    if (_coordinatorView != null) {
      _coordinatorView.LayoutTransition = animation;
    }
  }

  /// <summary>
  /// Example: Height 800, a tab bar of 60, no mini player, density 3, BottomBarHeightPixels 90 and
  /// a 48 dp button bar give (800 − 60) × 3 − 90 − 144 = 1986 px.
  /// </summary>
  private void ApplyContentHeight() {
    // Needs last known insets because RequestLayout triggers OnApplyWindowInsets listener again - API BUG
    if (_lastInsets != null && _coordinatorView != null) {
      var overlayViewModel = this.overlayPage.OverlayViewModel;
      // Bar heights share the unit of this.Height and are subtracted before the density
      // conversion.
      int tabBarHeight = overlayViewModel.IsTabbarVisible ? OverlayView.TabbarHeight : 0;
      int miniPlayerHeight = overlayViewModel.IsMiniPlayerVisible ? OverlayView.MiniplayerHeight : 0;

      // 1. Get the full height in KeDP
      double assignedHeight = this.Height - tabBarHeight - miniPlayerHeight;
      // 2. Convert to pixels aka px
      double density = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
      // 4. Check if mini player is shown
      // 5. If mini player is hidden bottom padding is use else mini player height + bottom padding is used
      // 3. If tabbar is shown - subtract its height if shown
      bool isBottomBarsVisible = overlayViewModel.IsTabbarVisible || overlayViewModel.IsMiniPlayerVisible;
      // Converted to pixels and truncated, to match the pixel layout height.
      int systemNavigationbarHeight = (int)(GetSystemNavigationbarHeight() * density);

      // Set the content area height to be treated as accepted safe area for Maui content inset not including code behind insets
      if (_coordinatorView.LayoutParameters != null) {
        // The bottom spacing in pixels is only subtracted when at least one bottom bar is showing.
        _coordinatorView.LayoutParameters.Height = (int)((assignedHeight) * density) -
                                                (isBottomBarsVisible ? AndroidWindowProperties.BottomBarHeightPixels : 0) -
                                                systemNavigationbarHeight;
      }

      _coordinatorView.RequestLayout();
    }
  }

  /// <summary>
  /// Integers compared against config_navBarInteractionMode after the cast in
  /// GetSystemNavigationbarHeight.
  /// </summary>
  private enum NavigationBarInteractionMode {

    #region properties

    ThreeButton = 0,

    TwoButton = 1,

    Gesture = 2

    #endregion

  }

  /// <summary>
  /// Will be triggered on every relayout.
  /// Needed to capture the bottom insets/navigation bar height changes to adjust bottom spacing
  /// </summary>
  private void SetupInsetsListener(View root) {
    ViewCompat.SetOnApplyWindowInsetsListener(
        root,
        new InsetsListener((_, insets) => {
          // Stored first, since ApplyContentHeight does nothing while it is null.
          _lastInsets = insets;
          ApplyContentHeight();
        })
    );
  }

  /// <summary>
  /// Other view model properties don't change the content height and are ignored.
  /// </summary>
  private void OnOverlayPropertiesChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) {
    switch (e.PropertyName) {
      case nameof(OverlayViewModel.IsTabbarVisible):
      case nameof(OverlayViewModel.IsMiniPlayerVisible):
        ApplyContentHeight();
        break;
    }
  }

  /// <summary>
  /// Depth-first pre-order search that returns the first view of type T, the start view included,
  /// or null; deep only feeds the log line.
  /// </summary>
  private T FindView<T>(global::Android.Views.View view, int deep = 0) where T : View {
    Console.WriteLine($"ANDROIDVIEW {deep} {view.GetType()}");
    if (view is T foundView) {
      return foundView;
    }

    if (!(view is ViewGroup group)) {
      return null;
    }

    for (int i = 0; i < group.ChildCount; i++) {
      var child = group.GetChildAt(i);
      var childView = (global::Android.Views.View)this.FindView<T>(child, deep + 1);
      if (childView != null) {
        return (T)childView;
      }
    }

    return null;
  }

  /// <summary>
  /// Derives from Java.Lang.Object so Android can call it as a Java listener.
  /// </summary>
  class InsetsListener : Java.Lang.Object, IOnApplyWindowInsetsListener {

    #region fields

    Action<global::Android.Views.View, WindowInsetsCompat> onApplyAction;

    #endregion

    #region constructors

    public InsetsListener(Action<global::Android.Views.View, WindowInsetsCompat> onApply) {
      this.onApplyAction = onApply;
    }

    #endregion

    #region methods

    /// <summary>
    /// Returns the insets unchanged so they are not consumed.
    /// </summary>
    public WindowInsetsCompat OnApplyWindowInsets(global::Android.Views.View v, WindowInsetsCompat insets) {
      this.onApplyAction.Invoke(v, insets);
      return insets;
    }

    #endregion

  }

  #endregion

}
