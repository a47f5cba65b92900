/*
 * Builds a scrolling page layout from a view model: an optional big title, a caller-supplied
 * content view, and a footer. The footer either scrolls with the content or sticks to the bottom
 * of the screen with a shadow above it. The constructor builds the view tree in GenerateDesign and
 * then adds the footer, so the footer code can place views into rows that the tree already
 * defines. While the page is loaded, scroll events switch the view model's BigTitleVisible flag,
 * and size changes stretch the scroll content so a scrolling footer sits at the bottom. Safe-area
 * callbacks resize the top bar row and pad the title, the scroll view and the sticky footer.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Controls.AppControls;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Pages;
using OneApp.Styles;
using OneApp.Views.Custom;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// Typed wrapper that hands the model to the untyped base and returns it as TViewModel through
/// ViewModel; the cast in ViewModel holds because the constructor accepts only a TViewModel.
/// </summary>
public class ContentArchetype<TViewModel> : ContentArchetype
    where TViewModel : ContentArchetypeViewModel
{
    private readonly ContentArchetypeViewModel _model;

    public ContentArchetype(TViewModel model)
        : base(model)
    {
        _model = model;
    }

    public TViewModel ViewModel => (TViewModel)_model;
}

public class ContentArchetype : BasePage
{
    /// <summary>
    /// Used as the height of both the shadow grid row and the gradient view placed in it, so the
    /// two stay the same size.
    /// </summary>
    private const int ShadowHeight = 10;
    private ContentArchetypeViewModel _pageModel;

    private H2Label _titleText;
    private ContentView _bottomShadowView;
    private View _bottomContentView;
    private View _fullScreenView;

    /// <summary>
    /// Instance-level bindable property; setting Container raises OnPropertyChanged, which moves
    /// the new view into _content.
    /// </summary>
    public readonly BindableProperty ContainerProperty = BindableProperty.Create(
        propertyName: nameof(Container),
        returnType: typeof(View),
        declaringType: typeof(ContentArchetypeBase),
        defaultValue: new ContentView());

    /// <summary>
    /// Root grid of four rows: top bar, scrolling area, shadow strip and sticky footer; the scroll
    /// view spans the first three.
    /// </summary>
    private readonly Grid _container = new();
    private readonly GestureAwareScrollView _scrollView = new();
    /// <summary>
    /// Content of the scroll view, with rows for the title, the caller's content and a scrolling
    /// footer in row 2.
    /// </summary>
    private readonly Grid _scrollViewContainer = new();
    private readonly ContentView _content = new();
    private readonly ContentView _titleContainer = new();
    private readonly ContentView _bottomContent = new();

    /// <summary>
    /// Kept as a field so OnAdjustSafeLayoutIfNeeded can resize the top bar row after it has been
    /// placed in _container.
    /// </summary>
    private readonly RowDefinition _topBarRowDefinition = new();

    public ContentArchetype(ContentArchetypeViewModel pageModel)
        : base(pageModel)
    {
        _pageModel = pageModel;
        
        // Only a big-title page gets a label; otherwise BigTitleVisible is forced to false, and
        // the scroll handler leaves it alone because it skips a null _titleText.
        if (_pageModel.UseBigTitle)
        {
            _titleText = new H2Label();
        }
        else
        {
            _pageModel.BigTitleVisible = false;    
        }

        // GenerateDesign must run first: it creates the rows of _container and
        // _scrollViewContainer that the footer setup places views into.
        GenerateDesign();
        SetButtonFooterFromViewModel();
        _scrollView.IsScrollEnabled = true;
    }

    public override bool AndroidAdjustResize => true;

    public View BottomContent
    {
        // Write-only: the previous view is replaced rather than read back; see SetBottomContent.
        set => SetBottomContent(value);
    }

    public View Container
    {
        get => (View)GetValue(ContainerProperty);
        set => SetValue(ContainerProperty, value);
    }

    public GestureAwareScrollView ScrollView => _scrollView;

    public View FullScreenView
    {
        get => _fullScreenView;
        set
        {
            RemoveFullScreenView();
            if (value is not null)
            {
                // spans an extra row to cover most of the screen, including the navigation bar
                Grid.SetRowSpan(value, 4);
                // Added last, so with its row span it covers every row of _container and is drawn
                // above the scroll view and the footer.
                _container.Children.Add(value);
                _fullScreenView = value;
            }
        }
    }
    
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == nameof(Container))
        {
            _content.Content = Container;
        }
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        // Adjust self spacing
        _scrollView.Padding = new Thickness(0, 0, 0, safeAreaInsets.Bottom);
        _bottomContent.Margin = new Thickness(0, 0, 0, safeAreaInsets.Bottom);
        _titleContainer.Padding = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
        // The top bar row and the title padding use the same sum, so the title starts just below
        // the bar; for example, a top inset of 47 and a bar of 44 give a 91-unit row and 91 units
        // of padding.
        _topBarRowDefinition.Height = safeAreaInsets.Top + navigationBarHeight;

        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
    }

    protected override void OnViewLoading()
    {
        // Handlers are attached on loading and removed on unloading, so a page that is not on
        // screen does not react to scroll or size changes.
        _scrollView.Scrolled += OnScrollViewScrolled;
        _scrollView.SizeChanged += OnScrollviewSizeChanged;
        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        _scrollView.Scrolled -= OnScrollViewScrolled;
        _scrollView.SizeChanged -= OnScrollviewSizeChanged;
        base.OnViewUnloading();
    }

    private void SetButtonFooterFromViewModel()
    {
        var footerViewModel = _pageModel.FooterViewModel;
        if (footerViewModel.UseContainer)
        {
            // show container

            BaseButtonContainer buttonContainer;
            // A static footer goes into the sticky row of _container, outside the scroll view. A
            // normal footer goes into the star row of the scroll content and is stored in
            // _bottomContentView, so SetBottomContent can swap it out later.
            if (_pageModel.FooterViewModel.IsStatic)
            {
                // show static container

                SetupStickyContent();

                buttonContainer = new StickyButtonContainer();
                _bottomContent.Content = buttonContainer;
            }
            else
            {
                // show normal container

                buttonContainer = new FooterButtonContainer
                {
                    VerticalOptions = LayoutOptions.End
                };

                _scrollViewContainer.AddWithSpan(buttonContainer, row: 2);
                _bottomContentView = buttonContainer;
            }

            // update the container with bindings from view model

            buttonContainer.SetBindingsForContainer(footerViewModel);
        }
    }

    private void RemoveFullScreenView()
    {
        var widget = _fullScreenView;
        if (widget is not null)
        {
            _container.Children.Remove(widget);
            _fullScreenView = null;
        }
    }

    private void OnScrollViewScrolled(object sender, ScrolledEventArgs e)
    {
        if (_titleText != null)
        {
            // The big title counts as visible until the scroll offset passes the title height
            // minus 26; for example, a 90-unit title hides once ScrollY exceeds 64.
            _pageModel.BigTitleVisible = !(e.ScrollY > _titleText.Height - 26);
        }
    }

    private void OnScrollviewSizeChanged(object sender, EventArgs e)
    {
        if (_pageModel.FooterViewModel.IsStatic)
        {
            return;
        }

        // Height is 0 before the first layout, so nothing is set until a real size is known.
        // Subtracting the bottom inset offsets the same inset added as scroll view padding: a
        // height of 800 with a 34 inset gives a minimum of 766, which lets the star row stretch so
        // the footer, aligned to End, reaches the bottom.
        if (_scrollView.Height > 0)
        {
            // Force static button container to be always at the bottom when the content is scrolling
            _scrollViewContainer.MinimumHeightRequest =
                _scrollView.Height - (SafeAreas?.Bottom ?? 0);
        }
    }

    private void SetBottomContent(View content)
    {
        // Sticky content and its shadow view are added to the grid only once.
        if (_pageModel.FooterViewModel.IsStatic)
        {
            // bottom content should replace container

            if (_bottomShadowView is null)
            {
                // The shadow view also marks that sticky setup has already run, since
                // SetButtonFooterFromViewModel may have done it for a static footer container.
                SetupStickyContent();
            }
            _bottomContent.Content = content;
            return;
        }

        // In the scrolling case, the earlier bottom view (the footer container or a previous
        // value) is removed before the new one takes row 2, so views do not stack in that row.
        if (_bottomContentView is not null)
        {
            _scrollViewContainer.Remove(_bottomContentView);
        }

        _scrollViewContainer.AddWithSpan(content, row: 2);
        _bottomContentView = content;
    }

    private void SetupStickyContent()
    {
        _bottomContent.VerticalOptions = LayoutOptions.End;
        _bottomContent.Background = Colors.White;

        // Vertical gradient from transparent at the top to black at 5% opacity at the bottom, so
        // the shadow darkens toward the footer below it.
        _bottomShadowView = new ContentView()
        {
            HeightRequest = ShadowHeight,
            Background = new LinearGradientBrush(
                new GradientStopCollection
                {
                    new GradientStop(Colors.Transparent, 0.0f),
                    new GradientStop(RalvinexColors.RalvinexBlack.MultiplyAlpha(0.05f), 1.0f)
                },
                new Point(0, 0),
                new Point(0, 1))
        };

        // Row 2 is the ShadowHeight strip and row 3 is the Auto row sized by the footer; because
        // the scroll view also spans row 2, the shadow lies over the bottom of the scrolling
        // content.
        Grid.SetRow(_bottomShadowView, 2);
        Grid.SetRow(_bottomContent, 3);

        _container.Children.Add(_bottomShadowView);
        _container.Children.Add(_bottomContent);
    }

    private void GenerateDesign()
    {
        if (this._titleText is not null)
        {
            this._titleText.Padding = new Thickness(16, 0, 16, 16);
            // The text follows OriginalTitle one way, so changes to the label never flow back into
            // the view model.
            this._titleText.SetBinding(Label.TextProperty, new Binding(nameof(ContentArchetypeViewModel.OriginalTitle), BindingMode.OneWay));
            
            this._titleContainer.Content = this._titleText;
        }
        
        this._scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        this._scrollView.Content = this._scrollViewContainer;
        this._scrollView.Orientation = ScrollOrientation.Vertical;

        this._content.VerticalOptions = LayoutOptions.Fill;

        this._scrollViewContainer.RowSpacing = 0;
        // The title and content rows size to their children; the third, star row takes the
        // leftover height and holds the scrolling footer.
        this._scrollViewContainer.AddRowDefinition(new RowDefinition(GridLength.Auto));
        this._scrollViewContainer.AddRowDefinition(new RowDefinition(GridLength.Auto));
        this._scrollViewContainer.AddRowDefinition(new RowDefinition(GridLength.Star));

        this._scrollViewContainer.AddWithSpan(this._titleContainer, row: 0);
        this._scrollViewContainer.AddWithSpan(this._content, row: 1);

        var blurryBackground = new BlurryBackgroundView(false, false);

        this._container.RowSpacing = 0;
        this._container.RowDefinitions = new RowDefinitionCollection
        {
            this._topBarRowDefinition,
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = ShadowHeight },
            new RowDefinition { Height = GridLength.Auto }
        };

        // The scroll view runs under the top bar row and the shadow row; the blurred background,
        // added after it, is drawn above it in row 0.
        this._container.AddWithSpan(this._scrollView, row: 0, column: 0, rowSpan: 3);

        this._container.AddWithSpan(blurryBackground, row: 0, column: 0);

        this.Content = this._container;
    }
}
