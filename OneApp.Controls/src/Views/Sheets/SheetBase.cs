/*
 * Base for bottom sheets: the constructor builds a root grid that layers a white strip, a Border
 * with rounded top corners and a content grid. Subclasses fill it through Content, TitleLabel,
 * ActionViews and Title. The content grid has three rows: row 1 holds the title and action icons,
 * and row 2 holds the content view, whose height is Auto until SetContentRowToStar. Subclasses
 * implement Opened and Closed and close themselves with RequestDismissFromSheetAsync, which walks
 * up the parent chain to a SheetOverlay. On an iOS tablet the sheet is centred at a fixed width
 * instead of docked at the bottom.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Logging;
using OneApp.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;

namespace OneApp.Controls.Views.Sheets
{
    public abstract class SheetBase : ContentView
    {
        /// <summary>
        /// Holds subclass content in row 2 of the content grid.
        /// </summary>
        private readonly ContentView _contentView;
        private readonly Grid _roundedBottomCornerBackgroundView;
        private readonly Grid _contentGrid;
        private readonly Grid _rootGrid;
        private readonly AppStackLayout _topIconStack;
        private Border? _roundedCornerBackgroundView;
        private LabelBase? _titleLabel;
        private List<View>? _actionViews;
        /// <summary>
        /// Kept as a field so SetContentRowToStar can change the height of row 2 after
        /// construction.
        /// </summary>
        private RowDefinition _contentRow;
        protected static readonly int _cornerRadius = 16;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SheetBase");

       
        public SheetBase()
        {
            _roundedBottomCornerBackgroundView = new Grid();
            _contentGrid = new Grid();
            _rootGrid = new Grid();
            _topIconStack = new AppStackLayout(StackOrientation.Horizontal);
            _contentRow = new RowDefinition();

            // Set main roundedCornerBackgroundView
            _roundedCornerBackgroundView = new Border()
            {
                BackgroundColor = RalvinexColors.White,
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = new CornerRadius(_cornerRadius, _cornerRadius, 0, 0)
                }
            };

            VerticalOptions = LayoutOptions.End;
            // UseDarkMode is virtual and read here, so an override runs before the derived
            // constructor body and must not depend on fields set there.
            if (UseDarkMode)
            {
                BackgroundColor = RalvinexColors.RalvinexBlack;
                _contentGrid.Background = RalvinexColors.RalvinexBlack;
            }

            // Create root grid and layout
            _rootGrid.RowSpacing = 0;
            // Chained assignment: both this view and the root grid dock to the bottom.
            _rootGrid.VerticalOptions = VerticalOptions = LayoutOptions.End;
            base.Content = _rootGrid;

            // Create roundedCornerBackgroundView
            _roundedBottomCornerBackgroundView.BackgroundColor = RalvinexColors.White;
            _roundedBottomCornerBackgroundView.VerticalOptions = LayoutOptions.End;

            // Add controls to _rootGrid
            _rootGrid.Children.Add(_roundedBottomCornerBackgroundView);
            // Later children draw on top: this Border covers the white strip added first, and the
            // content grid covers both.
            _rootGrid.Children.Add(_roundedCornerBackgroundView);
            _rootGrid.Children.Add(_contentGrid);

            // ContentRow needs to exist as a row defenition for opening to half/full page
            _contentRow.Height = GridLength.Auto;

            _contentGrid.RowSpacing = 0;
            _contentGrid.ColumnSpacing = 0;
            _contentGrid.VerticalOptions = LayoutOptions.Fill;
            _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Auto));
            _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Auto));
            _contentGrid.AddRowDefinition(_contentRow);
            // Column 0 takes the free width for the title, and column 1 sizes to the action icons.
            _contentGrid.AddColumnDefinition(new ColumnDefinition(GridLength.Star));
            _contentGrid.AddColumnDefinition(new ColumnDefinition(GridLength.Auto));
            _contentView = new ContentView();
            // Places the content view in row 2 across both columns.
            _contentGrid.AddWithSpan(_contentView, 2, 0, columnSpan: 2);

            SetRoundedCornerBackgroundViewHeight();
            AdjustForIPadIfNeeded();
        }


        public abstract void Opened();
        public abstract void Closed(bool isCancelled);

        /// <summary>
        /// Hides ContentView.Content: base.Content stays the root grid, and subclass content goes
        /// into _contentView.
        /// </summary>
        public new View? Content { get => _contentView.Content; set => _contentView.Content = value; }
        protected virtual bool UseDarkMode { get => false; }
        public virtual bool AllowFullPage => false;

        protected LabelBase? TitleLabel
        {
            get => _titleLabel;
            set
            {
                _titleLabel = value;

                // The Contains check stops the same label from being added twice when the property
                // is set again.
                if (_titleLabel != null && !_contentGrid.Contains(_titleLabel))
                {
                    _titleLabel.HorizontalOptions = LayoutOptions.Fill;
                    _contentGrid.AddWithSpan(_titleLabel, 1, 0, columnSpan: 1);
                    // The label ends up spanning both columns, so it shares column 1 with the
                    // action icon stack.
                    Grid.SetColumnSpan(_titleLabel, 2);
                }
            }
        }

        protected List<View>? ActionViews
        {
            get => _actionViews;
            set
            {
                _actionViews = value;

                // A non-empty list adds its views to the icon stack and places the stack in row 1,
                // column 1, unless one of those views is already in the stack.
                if (_actionViews != null && _actionViews.Count > 0)
                {
                    // Check if any view in _actionViews is already a child in _topIconStack
                    bool alreadyAdded = false;
                    foreach (var child in _topIconStack.Children)
                    {
                        if (child is View childView && _actionViews.Contains(childView))
                        {
                            alreadyAdded = true;
                            break;
                        }
                    }

                    if (!alreadyAdded)
                    {
                        // Add all action views to the icon stack
                        foreach (var actionView in _actionViews)
                        {
                            _topIconStack.Children.Add(actionView);
                        }

                        _contentGrid.AddWithSpan(_topIconStack, 1, 1, columnSpan: 1);
                    }

                }
                else
                {
                    // Remove all action views from the icon stack
                    foreach (var child in _topIconStack.Children)
                    {
                        if (child is View childView && _actionViews != null && _actionViews.Contains(childView))
                        {
                            _topIconStack.Remove(childView);
                        }
                    }
                        
                    // Reached with a null or empty list; the icon stack is removed from the grid
                    // here.
                    _contentGrid.Remove(_topIconStack);
                }
            }
        }

        protected string Title
        {
            get => _titleLabel?.Text ?? string.Empty;
            set
            {
                // Null or empty values are ignored, so a title cannot be cleared, and nothing
                // happens before TitleLabel is set.
                if (_titleLabel != null && !string.IsNullOrEmpty(value))
                {
                    _titleLabel.Text = value;
                }
            }
        }

        protected Grid RoundedBottomCornerBackgroundView => _roundedBottomCornerBackgroundView;

        protected Border? RoundedCornerBackgroundView
        {
            get => _roundedCornerBackgroundView;
            set => _roundedCornerBackgroundView = value;
        }

        protected Grid ContentGrid => _contentGrid;

        /// <summary>
        /// True only for iOS tablets; other tablets keep the docked layout.
        /// </summary>
        protected bool IsIPad => DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Idiom == DeviceIdiom.Tablet;

        public virtual void ApplySafeAreaInsetsIfAny(Thickness safeAreaInsets)
        {
            // On iPad the sheet is centred, so the bottom inset is not added as padding.
            if (!IsIPad)
            {
                // Make sure bottom padding contains the safeAreaInsets bottom
                _contentView.Padding = new Thickness(0, 0, 0, safeAreaInsets.Bottom);
            }
        }

        public void SetAccessibilityFocus()
        {
            // Focus goes to the first action view; if none is set, this does nothing.
            var firstAccessibilityElement = _actionViews?.FirstOrDefault();
            if (firstAccessibilityElement != null)
            {
                Helpers.Accessibility.AccessibilityHelper.SetAccessibilityFocus(firstAccessibilityElement);
            }
        }

        protected async Task RequestDismissFromSheetAsync()
        {
            var parentSheetOverlay = FindSheetOverlayParent(Parent);

            if (parentSheetOverlay != null)
            {
                // Asks the nearest overlay ancestor to dismiss; without one, the call only logs.
                await parentSheetOverlay.DismissContentAsync(false);
            }
            else
            {
                _logger.Info("No sheetoverlay to dismiss");
            }
        }

        protected ScrollView InjectScrollView()
        {
            var scrollView = new ScrollView();
            // Replaces any current content; callers fill the returned ScrollView.
            Content = scrollView;
            return scrollView;
        } 

        protected void CenterTitle()
        {
            if (_titleLabel != null)
            {
                _titleLabel.HorizontalOptions = LayoutOptions.Center;
                _titleLabel.HorizontalTextAlignment = TextAlignment.Center;
            }
        }

        protected void SetContentRowToStar()
        {
            // Star makes row 2 take all remaining height instead of sizing to its content.
            _contentRow.Height = GridLength.Star;
        }

        protected void SetAlwaysFullHeight()
        {
            // Phones only: tablets keep bottom docking, and iPad keeps its centred layout.
            if (DeviceInfo.Idiom != DeviceIdiom.Tablet)
            {
                VerticalOptions = LayoutOptions.Fill;
                _rootGrid.VerticalOptions = LayoutOptions.Fill;
            }
        }

        /// <summary>
        /// With radius 16 and extension 1 the strip is 17 tall, and the -1 bottom margin pushes it
        /// one unit past the bottom edge.
        /// </summary>
        private void SetRoundedCornerBackgroundViewHeight()
        {
            // Filling device edge to edge
            double roundedCornerBackgroundViewExtension = 1;
            // Add extra because of rounded effect
            _roundedBottomCornerBackgroundView.HeightRequest = _cornerRadius + roundedCornerBackgroundViewExtension;
            // Remove edge gap
            _roundedBottomCornerBackgroundView.Margin = new Thickness(0, 0, 0, -roundedCornerBackgroundViewExtension);
        }

        private void AdjustForIPadIfNeeded()
        {
            if (IsIPad)
            {
                // Centred at 420 wide, with the white bottom strip hidden and an 8 bottom margin
                // on the content.
                VerticalOptions = LayoutOptions.Center;
                HorizontalOptions = LayoutOptions.Center;
                WidthRequest = 420;
                _roundedBottomCornerBackgroundView.IsVisible = false;
                _contentView.Margin = new Thickness(0, 0, 0, 8);
                return;
            }
        }

        private SheetOverlay? FindSheetOverlayParent(Element parent)
        {
            // The recursion ends with null at the top of the tree or at the first SheetOverlay
            // ancestor.
            if (parent is null)
            {
                return null;
            }

            if (parent is SheetOverlay overlay)
            {
                return overlay;
            }

            return FindSheetOverlayParent(parent.Parent);
        }

    }
}
