/*
 * Builds a scrolling page layout in which a top content area sits behind a transparent scroll view
 * whose content starts below it, with an optional sticky footer and a full-screen overlay.
 * Construction only wires the footer from the page model. The rest of the visual tree is built
 * once, on the first OnAdjustSafeLayoutIfNeeded call, because its sizes depend on the safe-area
 * insets and navigation bar height that call supplies. OnSizeAllocated then sizes the top area
 * from the page width or height, and scroll events drive the two shadow fades and the page model's
 * BigTitleVisible flag.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.AppControls;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Custom;
using OneApp.Styles;
using OneApp.Views.Custom;
using ButtonContainerViewModel = OneApp.Controls.ViewModels.Buttons.Containers.FooterButtonContainerViewModel;

namespace OneApp.Layouts.Archetypes.Base
{

	public class ContentArchetypeBase : ArchetypeBase
	{
		private const int MinimumMarginToEnsureAllTextIsVisible = 10;
		private const int ShadowHeight = 10;

		/// <summary>
		/// Instance bindable properties that default to a new empty ContentView; OnPropertyChanged
		/// copies changes into the internal holder views.
		/// </summary>
		public readonly BindableProperty ContainerProperty = BindableProperty.Create(nameof(Container), typeof(View),
			typeof(ContentArchetypeBase), new ContentView());
		
		public readonly BindableProperty TopContainerProperty = BindableProperty.Create(nameof(TopContainer), typeof(View),
			typeof(ContentArchetypeBase), new ContentView());
		
		private readonly ContentArchetypeBaseModel _pageModel;
		private readonly Grid _pageContainer = new Grid();
		private readonly Grid _baseContentContainer = new Grid();
		/// <summary>
		/// Height of the first row of _baseContentContainer, set in OnSizeAllocated to top padding
		/// plus navigation bar height plus the top safe inset.
		/// </summary>
		private readonly RowDefinition _topContentRow = new RowDefinition();
		private readonly Border _topContent = new Border();
		private readonly GestureAwareScrollView _scrollView = new GestureAwareScrollView();
		private readonly ContentView _stickyContent = new ContentView();
		private readonly ContentView _container = new ContentView();
		private readonly ContentView _topShadowView = new ContentView();
		private readonly VerticalStackLayout _scrollContainer = new VerticalStackLayout();
		private readonly HeadlineView _headlineView = new HeadlineView();
		/// <summary>
		/// When false, the scroll handlers do nothing and the sticky shadow stays hidden.
		/// </summary>
		private bool _isScrollable = true;
		private ContentView _stickyShadowView;
		private View _fullScreenView;
		private double _topPadding;
		private double _navigationBarHeight;
		/// <summary>
		/// Guards the one-time build of the visual tree in OnAdjustSafeLayoutIfNeeded.
		/// </summary>
		private bool _isInited = false;
		private Thickness _safeArea = new Thickness(0);
		/// <summary>
		/// First page row, sized to the top safe inset plus navigation bar height plus a platform
		/// gap of 8 on iOS and 16 elsewhere.
		/// </summary>
		private RowDefinition _topBlurRow = new RowDefinition();
		/// <summary>
		/// Last width that led to a recalculation in OnSizeAllocated; it starts at 0, so the first
		/// positive width always counts.
		/// </summary>
		private double _oldWidth;

		public ContentArchetypeBase(ContentArchetypeBaseModel pageModel, bool isScrollable = true) : base(pageModel)
		{
			_pageModel = pageModel;
			_isScrollable = isScrollable;
			// Runs before the layout is built and places the footer in page rows 2 and 3, which
			// SetupDesign defines later.
			SetButtonFooterFromViewModel();
			this.On<iOS>().SetLargeTitleDisplay(LargeTitleDisplayMode.Never);
		}

		public Border TopContent => _topContent;
		public HeadlineView HeadlineView => _headlineView;

		public View TopContainer
		{
			get => (View) GetValue(TopContainerProperty);
			set => SetValue(TopContainerProperty, value);
		}

		public View Container
		{
			get => (View) GetValue(ContainerProperty);
			set => SetValue(ContainerProperty, value);
		}

		public View BottomContainer
		{
			set => SetBottomContent(value);
		}

		public View FullScreenView
		{
			get => _fullScreenView;
			set
			{
				RemoveFullScreenView();
				_fullScreenView = value;
				// Before the layout is built the view is only stored, and SetupDesign adds it
				// then. It spans all four page rows and is added last, so it covers the page.
				if (value != null && _isInited)
				{
					_pageContainer.AddWithSpan(value, 0, 0, 4);
				}
			}
		}

		public void SetBottomContent(View content)
		{
			// Each call builds a new shadow view and places the shadow in row 2 and the sticky
			// content in row 3, with 16 units of top padding.
			SetupStickyContent();
			_stickyContent.Content = content;
		}
		
		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width,height);
			// Only a new positive width triggers a recalculation, so a change in height alone
			// keeps the old values. The stored inset and bar height are read as they stand at that
			// moment.
			if (width > 0 && Math.Abs(_oldWidth - width) > 0)
			{
				_oldWidth = width;
				if (DeviceInfo.Idiom == DeviceIdiom.Phone)
				{
					// Phone example: a width of 390 gives a top padding of 380, so the top area is
					// about as tall as the screen is wide. On other idioms a height of 1000 gives
					// 400.
					_topPadding = width - ShadowHeight;
				}
				else
				{
					_topPadding = height * 0.4;
				}

				const int nextNavigationTopHeight = 60;
				// Extra offset that starts the scroll content below the top area: a fixed 60 on
				// iOS, otherwise bar height plus top inset. Android example with width 400, bar 56
				// and inset 24: the padding top is 390 + 80 = 470, and the top row is also 470.
				double topPaddingExtraFix = DeviceInfo.Platform == DevicePlatform.iOS ? nextNavigationTopHeight : _navigationBarHeight + (_safeArea.Top);
				_scrollContainer.Padding = new Thickness(0, _topPadding+topPaddingExtraFix, 0, 0);
				_topContentRow.Height = _topPadding + _navigationBarHeight + _safeArea.Top;
			}
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			if (propertyName == nameof(Container))
			{
				_container.Content = Container;
			}
			else if (propertyName == nameof(TopContainer))
			{
				_topContent.Content = TopContainer;
			}
		}

		protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
		{
			_topBlurRow.Height = safeAreaInsets.Top + navigationBarHeight + (DeviceInfo.Platform == DevicePlatform.iOS ? 8 : 16);
			_safeArea = safeAreaInsets;
			_navigationBarHeight = navigationBarHeight;
			// Only the first call builds the tree and bindings; later calls just update the stored
			// values and the blur row. SetupDesign reads _safeArea and _navigationBarHeight, so
			// these are stored first.
			if (!_isInited)
			{
				_isInited = true;
				SetupDesign();
				SetupBindings();
			}
		}

		protected override void OnViewLoading()
		{
			// Subscribed here and removed in OnViewUnloading, so loading the view again does not
			// add the handlers twice.
			_scrollView.Scrolled += OnScrolled;
			_scrollView.SizeChanged += OnScrollViewContentSizeChanged;
			base.OnViewLoading();
		}

		protected override void OnViewUnloading()
		{
			_scrollView.Scrolled -= OnScrolled;
			_scrollView.SizeChanged -= OnScrollViewContentSizeChanged;
			base.OnViewUnloading();
		}

		protected void SetUseTempMarginFix()
		{
			_headlineView.SetUseTempMarginFix();
		}
		
		private void OnScrollViewContentSizeChanged(object sender, EventArgs e)
		{
			if (_isScrollable && _stickyShadowView != null)
			{
				// Example: content 900 tall in an 800-high scroll view leaves 100, so the shadow
				// shows. Content that fits leaves it hidden.
				var differenceBetweenScrollContentHeightAndScrollViewHeight = _scrollView.ContentSize.Height - _scrollView.Height;
				_stickyShadowView.IsVisible = differenceBetweenScrollContentHeightAndScrollViewHeight >= 1;
			}
		}
		
		private void RemoveFullScreenView()
		{
			var fullScreenView = _fullScreenView;
			if (fullScreenView != null)
			{
				_pageContainer.Remove(fullScreenView);
				_fullScreenView = null;
			}
		}

		private void SetButtonFooterFromViewModel()
		{
			ButtonContainerViewModel container = _pageModel.FooterViewModel;
			if (container.UseContainer)
			{
				SetupStickyContent(false);
				StickyButtonContainer buttonContainer = new StickyButtonContainer();
				buttonContainer.SetBindingsForContainer(container);
				_stickyContent.Content = buttonContainer;
			}
		}

		private void SetupStickyContent(bool withPadding = true)
		{
			_stickyContent.VerticalOptions = LayoutOptions.End;
			// No top padding when the footer comes from the page model's button container.
			_stickyContent.Padding = new Thickness(0, withPadding ? 16 : 0, 0, 0);
			_stickyContent.Margin = new Thickness(0);
			_stickyContent.Background = Colors.White;

			_stickyShadowView = new ContentView
			{
				HeightRequest = ShadowHeight,
				Background = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(Colors.Transparent, 0.0f),
					new GradientStop(Colors.Black.MultiplyAlpha(0.05f), 1.0f)
				}, new Point(0, 0), new Point(0, 1))
			};

			// Pages that don't scroll never show the sticky shadow.
			if (_stickyShadowView != null && !_isScrollable)
			{
				_stickyShadowView.IsVisible = false;
			}

			_pageContainer.AddWithSpan(_stickyShadowView, 2, 0);
			_pageContainer.AddWithSpan(_stickyContent, 3, 0);
		}

		private void SetupDesign()
		{
			_topContent.StrokeThickness = 0;
			_topContent.StrokeShape = new RoundRectangle() { CornerRadius = 4, StrokeThickness = 0 };
			// The top margin clears the safe area and navigation bar plus 16. The bottom margin is
			// 6.
			_topContent.Margin = new Thickness(_pageModel.TopContentHasSideMargins ? 16 : 0, 16 + _safeArea.Top + _navigationBarHeight,
				_pageModel.TopContentHasSideMargins ? 16 : 0, MinimumMarginToEnsureAllTextIsVisible - 4);
			_topContent.Stroke = RalvinexColors.Transparent;
			_topContent.BackgroundColor = RalvinexColors.Transparent;

			_scrollView.IsScrollEnabled = true;
			_scrollView.BackgroundColor = RalvinexColors.Transparent;
			_scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

			_headlineView.LowSpacing = true;
			_headlineView.BackgroundColor = RalvinexColors.White;
			_container.BackgroundColor = RalvinexColors.White;
			_container.Margin = new Thickness(0, 0, 0, ShadowHeight);
			_container.Content = Container;

            _topShadowView.Opacity = 0;
			_topShadowView.HeightRequest =  ShadowHeight;
			_topShadowView.Background = new LinearGradientBrush(new GradientStopCollection
			{
                new GradientStop(RalvinexColors.Transparent, 0.0f),
                new GradientStop(RalvinexColors.Black.MultiplyAlpha(0.05f), 1.0f)
            }, new Point(0, 0), new Point(0, 1));
            // Added first, so the fading shadow sits at the top of the scroll content, just above
            // the headline.
            _scrollContainer.Children.Add(_topShadowView);

			_baseContentContainer.RowDefinitions = new RowDefinitionCollection { _topContentRow, new RowDefinition(GridLength.Star) };

			_pageContainer.RowSpacing = 0;
			_pageContainer.Padding = new Thickness(0,0,0,0);
			_pageContainer.Padding = new Thickness(0, 0, 0, _safeArea.Bottom);

			// Rows: blur header, main content, sticky shadow, and a sticky footer sized to its
			// content.
			_pageContainer.RowDefinitions = new RowDefinitionCollection
				{ _topBlurRow, new RowDefinition(GridLength.Star), new RowDefinition(ShadowHeight), new RowDefinition(GridLength.Auto) };

			// Spans the first three rows, so the content runs under the header and shadow rows.
			_pageContainer.AddWithSpan(_baseContentContainer, 0, 0, 3);

			_baseContentContainer.AddWithSpan(_topContent, 0, 0, 1);
			// The scroll view spans both rows and is added after the top content, so it lies over
			// it. Its top padding keeps the top content visible behind the transparent scroll
			// area.
			_baseContentContainer.AddWithSpan(_scrollView, 0, 0, 2);

			_scrollView.Content = _scrollContainer;
			_scrollContainer.Children.Add(_headlineView);
			_scrollContainer.Children.Add(_container);
			_scrollContainer.Spacing = 0;

			// With no row set it sits in the first row, layered above the content added before it.
			_pageContainer.Children.Add(new BlurryBackgroundView(false, false));
			
			Content = _pageContainer;

			if (_fullScreenView != null)
			{
				_pageContainer.AddWithSpan(_fullScreenView, 0, 0, 4);
			}
		}

		private void SetupBindings()
		{
			_headlineView.SetBinding(Label.TextProperty, new Binding(nameof(_pageModel.OriginalTitle), mode: BindingMode.OneWay));
		}

		private void OnScrolled(object sender, ScrolledEventArgs e)
		{
			if(_isScrollable)
			{
				SetTopShadowOpacity(e.ScrollY);
				SetStickyOpacity(e.ScrollY);
				CheckShowTitle(e.ScrollY);
			}
		}

		/// <summary>
		/// Fades in over the first 50 units of scroll: 0 up to 3, then scrolledY/50 (25 gives 0.5),
		/// then 1.
		/// </summary>
		private void SetTopShadowOpacity(double scrolledY)
		{
			if(scrolledY <= 3)
			{
				_topShadowView.Opacity = 0;
				return;
			}

			if(scrolledY < 50)
			{
				_topShadowView.Opacity = scrolledY / 50;
				return;
			}

			_topShadowView.Opacity = 1;
		}

		private void SetStickyOpacity(double scrolledY)
		{
			if(_isScrollable && _stickyShadowView != null)
			{
				// Scroll distance still left, less the top padding. Example: content 2000, view
				// 800, top padding 380 and scroll 1560 give 2000 - (1560 + 420) = 20, which gives
				// an opacity of 0.4.
				var heightSinceTopShadow = _scrollView.ContentSize.Height - (scrolledY + (_scrollView.Height - _topPadding));
				if(heightSinceTopShadow <= 3)
				{
					_stickyShadowView.Opacity = 0;
					return;
				}

				if(heightSinceTopShadow < 50)
				{
					_stickyShadowView.Opacity = heightSinceTopShadow / 50;
					return;
				}

				_stickyShadowView.Opacity = 1;
			}
		}

		private void CheckShowTitle(double scrolled)
		{
			// The big title stays visible until the scroll passes the top area by 50. With a top
			// padding of 380 it hides past 430.
			_pageModel.BigTitleVisible = (scrolled <= _topPadding + 50);
		}
	}
}
