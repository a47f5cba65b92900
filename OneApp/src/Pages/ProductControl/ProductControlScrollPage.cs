/*
 * Hosts a product header behind a scroll view and snaps the scroll position between two resting
 * points: fully expanded (offset 0) and collapsed (TopSnapScroll). The header height is derived
 * from the page height minus the tile area and an optional card, and a transparent padding view of
 * that height is inserted at the top of the scroll content. Because the scroll view overlays the
 * header, the header shows through that padding. Scroll, touch and battery events are subscribed
 * in OnViewLoading and removed in OnViewUnloading, and each change feeds the scroll offset and
 * progress back into the header.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Core.Managers;
using OneApp.PageModels.ProductControl;
using OneApp.Views.Custom;
using OneApp.Views.ProductControl;

namespace OneApp.Pages.ProductControl;

using Thickness = Microsoft.Maui.Thickness;

public class ProductControlScrollPage : BasePage
{
    private readonly ProductControlPageModel _viewModel;
    /// <summary>
    /// Either 72 or 0, set by SetIsCardShown.
    /// </summary>
    private double _cardHeight;
    private double _lastScrolled;
    private bool _scrolledSinceLastDone;

    private readonly Grid _container = new();

    private readonly GestureAwareScrollView _scrollView = new();

    private readonly RowDefinition _headerRow = new();
    private readonly TouchBOEffect _touchEffect = new();
    private readonly ContentView _paddingView = new();

    /// <summary>
    /// Never below 152; SetTileHeight clamps to this minimum.
    /// </summary>
    private double _tilesWithSpacing = 152;
    private bool _isTouching;
    /// <summary>
    /// Set when a scroll ends beyond the snap point, so a later momentum scroll that drops below it
    /// still gets snapped.
    /// </summary>
    private bool _checkingForGettingInSnapZone;
    private double _height = -1;
    /// <summary>
    /// True while resting at offset 0 (header expanded); it decides which rules ScrollEndedAsync
    /// applies.
    /// </summary>
    private bool _snappedToBottom = true;

    protected ProductControlScrollPage(ProductControlPageModel vm)
        : base(vm)
    {
        _viewModel = vm;
        HeaderView = CreateHeader();
        // The header goes in first so that the scroll view added later in SetupScrollView sits on
        // top of it.
        _container.AddWithSpan(HeaderView, 0, 0);

        SetupContainer();
        SetupScrollView();
        _container.Effects.Add(_touchEffect);

        // On Android the scroll view asks this callback whether a touch lands on interactive
        // header elements, which lets those elements receive it.
        _scrollView.AndroidOnlyDidOtherViewInterceptTouchAsDp = AndroidOnlyIsTouchingInteractiveElements;

        var build = StaticBuildTypeManager.CurrentBuildType;
    }

    /// <summary>
    /// For example, a page height of 800 with 152 of tiles and a visible 72 card gives 576.
    /// </summary>
    private double HeaderHeight => Height - (_tilesWithSpacing + _cardHeight);
    /// <summary>
    /// This is the offset at which the header is collapsed to its snap image plus a margin on each
    /// side.
    /// </summary>
    private double TopSnapScroll => HeaderHeight - RalvinexProductControlHeaderView.SnapImageHeight - (RalvinexProductControlHeaderView.SnapMargin * 2);

    private double MaxScroll => _scrollView.ContentSize.Height - _scrollView.Height;

    /// <summary>
    /// Fraction of the scrollable range travelled; for example, 200 scrolled of a 400 maximum gives
    /// 0.5.
    /// </summary>
    private double ScrollProgress => _lastScrolled / MaxScroll;

    public override bool HasNavigationBar => false;

    protected RalvinexProductControlHeaderView HeaderView { get; }

    public void SetContent(StackLayout view)
    {
        // The padding view reserves the header's height at the top of the content, so items start
        // below the header.
        view.Children.Insert(0, _paddingView);
        _scrollView.Content = view;
    }

    public void SetIsCardShown(bool isShown)
    {
        _cardHeight = isShown ? 72 : 0;
        SetHeaderHeight();
    }

    protected void SetTileHeight(double tileWithSpacingHeight)
    {
        // Values below 152 are raised to 152; for example, 120 becomes 152, and an unchanged
        // result skips the header recalculation.
        double newTileHeight = tileWithSpacingHeight > 152 ? tileWithSpacingHeight : 152;

        if (newTileHeight == _tilesWithSpacing)
        {
            return;
        }

        _tilesWithSpacing = newTileHeight;
        SetHeaderHeight();
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);

        HeaderView.Margin = new Thickness(0, safeAreaInsets.Top, 0, 0);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Non-positive sizes, repeats of the last stored height and a height equal to the main
        // display's reported height are all ignored.
        if (height <= 0 || height == _height || height == Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Height)
        {
            return;
        }

        _height = height;
        SetHeaderHeight();
    }

    protected override void OnViewLoading()
    {
        RefreshImageBasedOnProductType();

        // Each subscription here is paired with a removal in OnViewUnloading, so repeated loads do
        // not stack handlers.
        _scrollView.Scrolled += Scrolled;
        _scrollView.ScrollStarted += ScrollStarted;
        _scrollView.ScrollEnded += ScrollEndedAsync;
        _touchEffect.TouchAction += OnControlTouch;

        var batteryModel = _viewModel.BatteryInfoController;
        batteryModel.ElementsConnectedStateChanged += OnBatteriesConnectionChanged;

        base.OnViewLoading();
    }

    private void RefreshImageBasedOnProductType()
    {
        //use battery state image when left/right battery status is supported
        var product = _viewModel.Product;
        if (product != null)
        {
            var productType = product.ProductType;
            if (productType != null)
            {
                var capabilities = productType.Capabilities;
                if (capabilities != null)
                {
                    var portableCaps = capabilities.PortableAudioCapabilities;
                    if (portableCaps != null && portableCaps.SupportsLeftRightBatteryStatus)
                    {
                        // Products reporting left/right battery status get an image driven by the
                        // current earbud connection state instead of the default one.
                        HeaderView?.UpdateHeaderImageFromBatteryInput(_viewModel.BatteryInfoController.CurrentConnectedStateEnum);
                        return;
                    }
                }
            }
        }

        //fallback to default image
        HeaderView?.RefreshImage();
    }


    protected override void OnViewUnloading()
    {
        _scrollView.Scrolled -= Scrolled;
        _scrollView.ScrollStarted -= ScrollStarted;
        _scrollView.ScrollEnded -= ScrollEndedAsync;
        _touchEffect.TouchAction -= OnControlTouch;

        var batteryModel = _viewModel.BatteryInfoController;
        batteryModel.ElementsConnectedStateChanged -= OnBatteriesConnectionChanged;

        base.OnViewUnloading();
    }

    /// <summary>
    /// Subclasses override this to place the prepared grid inside another layout instead of using
    /// it directly as the page content.
    /// </summary>
    protected virtual void SettingContainer(Grid grid)
    {
        Content = grid;
    }

    protected Task ScrollToTopAsync()
    {
        if (_scrollView.ScrollY == 0)
        {
            return Task.CompletedTask;
        }

        // The header is reset at once to offset 0 and progress 0, before the 250 ms animation
        // finishes.
        HeaderView?.UpdateBasedOnScrollY(0, 0);
        return _scrollView.ScrollVerticalAsync(0, 250, Easing.SinOut);
    }

    private void OnBatteriesConnectionChanged(object sender, Core.Interfaces.ProductControl.Battery.EarbudElementsConnectedStatesEnum e)
    {
        HeaderView?.UpdateHeaderImageFromBatteryInput(e);
    }

    private void SetHeaderHeight()
    {
        if (Height <= 0)
        {
            return;
        }

        // For example, a header of 576 with a top safe area of 44 gives an offset of 374.4 and a
        // centering margin of (576 - 44 - 374.4) * 0.65 = 102.44.
        var maxOffset = HeaderHeight * 0.65;
        var productImageHeight = HeaderHeight;
        var imageVerticalCenteringMargin = (productImageHeight - (SafeAreas?.Top ?? 0) - maxOffset) * 0.65;

        // The margin is forced only while the header last saw scroll offset 0, that is, while it
        // is fully expanded.
        HeaderView?.SetMargin(
            imageVerticalCenteringMargin,
            maxOffset,
            forceSet: HeaderView.LastScrollY == 0);

        // For margins
        _paddingView.BackgroundColor = Colors.Transparent;
        _paddingView.VerticalOptions = LayoutOptions.Start;
        // The padding view and header row both track HeaderHeight, so the content top and the
        // header stay aligned.
        _paddingView.HeightRequest = HeaderHeight;
        _headerRow.Height = HeaderHeight;

        HeaderView?.UpdateBasedOnScrollY(_scrollView.ScrollY, ScrollProgress);
    }

    private void OnControlTouch(object sender, TouchBOEventArgs args)
    {
        HeaderView.OnTouch(args);
    }

    private void Scrolled(object sender, ScrolledEventArgs e)
    {
        _lastScrolled = e.ScrollY;
        _scrolledSinceLastDone = true;

        // Only momentum scrolling (no finger down) that falls below the snap point while checking
        // is armed triggers a snap; the flag is cleared first so that later Scrolled events don't
        // trigger it again.
        if (!_isTouching && e.ScrollY < TopSnapScroll && _checkingForGettingInSnapZone)
        {
            _checkingForGettingInSnapZone = false;
            ScrollEndedAsync(sender, EventArgs.Empty);
        }

        HeaderView?.UpdateBasedOnScrollY(_lastScrolled, ScrollProgress);
    }

    private void ScrollStarted(object sender, EventArgs e)
    {
        _checkingForGettingInSnapZone = false;
        _isTouching = true;
    }

    /// <summary>
    /// Gestures that ended without any scroll movement are ignored. Otherwise, with a snap point of
    /// 400: from the expanded state an end at 10 returns to 0, an end at 150 animates to 400, and
    /// an end at 500 is left to scroll freely.
    /// </summary>
    private async void ScrollEndedAsync(object sender, EventArgs e)
    {
        _isTouching = false;
        if (!_scrolledSinceLastDone)
        {
            return;
        }

        _scrolledSinceLastDone = false;

        if (_snappedToBottom)
        {
            if (_lastScrolled < 20)
            {
                await _scrollView.ScrollVerticalAsync(0, 100, Easing.SinOut);
            }
            else if (_lastScrolled < TopSnapScroll)
            {
                _snappedToBottom = false;
                await _scrollView.ScrollVerticalAsync(TopSnapScroll, 100, Easing.SinOut);
            }
            else
            {
                _checkingForGettingInSnapZone = true;
                _snappedToBottom = false;
            }
        }
        else
        {
            // When collapsed, pulling down more than 20 past the snap point (or past MaxScroll
            // when the content cannot reach it) expands the header; for example, ending at 370
            // with a snap point of 400 goes to 0, while ending at 390 returns to 400.
            if ((MaxScroll >= TopSnapScroll && _lastScrolled < TopSnapScroll - 20) ||
                (MaxScroll < TopSnapScroll && _lastScrolled < MaxScroll - 20))
            {
                _snappedToBottom = true;
                await _scrollView.ScrollVerticalAsync(0, 100, Easing.SinOut);
            }
            else if (_lastScrolled < TopSnapScroll)
            {
                await _scrollView.ScrollVerticalAsync(TopSnapScroll, 100, Easing.SinOut);
            }
            else
            {
                // Beyond the snap point the user scrolls freely; arming the check lets a later
                // fall below the snap point be caught in Scrolled.
                _checkingForGettingInSnapZone = true;
                _snappedToBottom = false;
            }
        }
    }

    private void SetupContainer()
    {
        _container.RowSpacing = 0;

        _container.RowDefinitions = new RowDefinitionCollection
        {
            _headerRow,
            new()
        };

        SettingContainer(_container);
    }

    private void SetupScrollView()
    {
        _scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
        _scrollView.IsScrollEnabled = true;
        // The scroll view spans both rows, covering the header row as well as the content row
        // beneath it.
        _container.AddWithSpan(_scrollView, 0, 0, 2);
    }

    private RalvinexProductControlHeaderView CreateHeader()
    {
        return new RalvinexProductControlHeaderView(_viewModel);
    }

    private bool AndroidOnlyIsTouchingInteractiveElements(TouchBOEventArgs args)
    {
        //returns true if touching ModelPicture or Stars
        return HeaderView.IsTouchingInteractiveHeaderElements(args);
    }
}
