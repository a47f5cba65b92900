/*
 * Builds a rounded product-control tile from its view model: an icon (font glyph, animation,
 * product or local image, or an empty placeholder) and, when the tile has more than one column, a
 * grid with title and value labels beside the icon. The constructor picks the resting background,
 * gives the view model two commands it calls when active state or animation changes, then binds
 * and builds the view. Reachability drives visibility: the parts start faded and fade to full
 * opacity when reachable, or back to half when not. Taps and long presses go through a press
 * control and reach the view model only when the tile is initialized, reachable and enabled.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product;
using OneApp.Styles;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;
using OneApp.Controls.Extensions;

namespace OneApp.Views.ProductControl.Tiles;

public class ProductControlTile : ProductControlTileBase
{
    /// <summary>
    /// Used both as the border's starting opacity and as the opacity every part fades to when the
    /// tile becomes unreachable.
    /// </summary>
    private const double DefaultOpacity = 0.5;

    private readonly ProductControlTileViewModel _viewModel;
    private readonly Grid _grid = new();
    /// <summary>
    /// Resting background shown while inactive; the constructor always replaces it, choosing yellow
    /// for hero tiles.
    /// </summary>
    private readonly Color _defaultColor = RalvinexColors.ActionGrey;
    private Border _border;
    private View _icon;
    private B22Label _titleLabel;
    private B22Label _valueLabel;
    private PressAndLongPressControl _pressControl;
    /// <summary>
    /// Stays false until OnReachable runs, so presses before then go to the disabled-press path.
    /// </summary>
    private bool _isReachable;

    public ProductControlTile(ProductControlTileViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        _defaultColor = viewModel.IsHeroTile ? RalvinexColors.RalvinexYellow : RalvinexColors.ActionGrey;

        // The view model invokes these commands itself; both handlers hop to the main thread
        // before touching views.
        _viewModel.OnIsActiveChanged = new RelayCommand<bool>(OnIsActiveChanged);
        _viewModel.OnAnimationChanged = new RelayCommand<bool>(OnAnimationChanged);

        // Must run after _defaultColor is set, because PrepareUIElements reads it for the border
        // background.
        AttachViewModel(viewModel);
    }

    protected View Icon
    {
        get => _icon;
        set => _icon = value;
    }

    public void AttachViewModel(ProductControlTileViewModel viewModel)
    {
        // Set before building so the string bindings created in PrepareUIElements resolve against
        // this view model.
        BindingContext = viewModel;

        SetupBindingsAndEvents();
        PrepareUIElements();
    }

    public override void OnLoad()
    {
        // Null-conditional because the press control only exists once PrepareUIElements has run.
        _pressControl?.OnLoad();
        base.OnLoad();
    }

    public override void OnUnload()
    {
        _pressControl?.OnUnload();
        base.OnUnload();
    }

    public override async void OnReachable()
    {
        // Flag is set before the fade starts, so presses are accepted at once rather than after
        // the animation.
        _isReachable = true;

        await SetViewOpacityAsync(1);
    }

    public override async void OnNotReachable()
    {
        _isReachable = false;

        await SetViewOpacityAsync(DefaultOpacity);
    }

    /// <summary>
    /// Checks in a fixed order (font image, then animation, then product or local image), so a view
    /// model with several set gets only the first. Every real icon starts at opacity 0 and only
    /// becomes visible through SetViewOpacityAsync.
    /// </summary>
    protected virtual View GenerateIcon()
    {
        if (_viewModel.FontImage is FontImageEnum)
        {
            _icon = new FontImageView()
            {
                Margin = new Thickness(2, 0, 0, 0),
                FontSize = 32,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Opacity = 0,
                InputTransparent = true,
            };

            _icon.SetBinding(Label.TextColorProperty, "FontImageColor");
            _icon.SetBinding(FontImageView.FontImageProperty, "FontImage");

            return _icon;
        }

        if (_viewModel.Animation != null)
        {
            // Animation is a nullable value here; the null check above makes Value safe.
            var lottieAnimationTypes = _viewModel.Animation.Value;

            _icon = new AppAnimationView
            {
                AnimationType = lottieAnimationTypes,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Opacity = 0,
                WidthRequest = 32,
                HeightRequest = 32,
                InputTransparent = true
            };

            return _icon;
        }

        if (_viewModel.ProductImageType is not null || _viewModel.ImageTypeIcon is not null)
        {
            _icon = new CustomImage()
            {
                Margin = new Thickness(2, 0, 0, 0),
                HeightRequest = 32,
                WidthRequest = 32,
                Opacity = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                InputTransparent = true
            };

            // A product image wins over a local image icon when both are set.
            if (_viewModel.ProductImageType is not null)
            {
                _icon.SetBinding(CustomImage.ProductInfoProperty, nameof(_viewModel.ProductInfo));
                _icon.SetBinding(CustomImage.ProductImageProperty, nameof(_viewModel.ProductImageType));
            }
            else if (_viewModel.ImageTypeIcon is not null)
            {
                _icon.SetBinding(CustomImage.LocalImageProperty, nameof(_viewModel.ImageTypeIcon));
            }

            return _icon;
        }

        // The placeholder is not stored in _icon, so opacity fades and active-state icon swaps
        // skip it.
        return new ContentView { InputTransparent = true };
    }

    private void PrepareUIElements()
    {
        var icon = GenerateIcon();

        // A one-column tile holds only the icon; the label fields stay null, which is why later
        // code null-checks them.
        if (_viewModel.Columns == 1)
        {
            _grid.Children.Add(icon);
        }
        else
        {
            // Rows of 34 and 30 give a 64-unit-high area that matches the 64-wide first column
            // holding the icon.
            _grid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = 34 },
                new RowDefinition { Height = 30 },
            };
            _grid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = 64 },
                new ColumnDefinition { Width = GridLength.Star },
            };

            _grid.RowSpacing = 0;
            _grid.ColumnSpacing = 0;

            _titleLabel = new B22Label
            {
                TextColor = RalvinexColors.MetaGrey,
                Opacity = 0,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            };

            _titleLabel.SetBinding(Label.TextProperty, "Title");

            _valueLabel = new B22Label
            {
                Margin = new Thickness(0, 0, 16, 0),
                TextColor = RalvinexColors.RalvinexBlack,
                Opacity = 0,
                InputTransparent = true
            };

            _valueLabel.SetBinding(Label.TextProperty, "Value");

            _grid.AddWithSpan(icon, 0, 0, 2, 1);
            _grid.AddWithSpan(_titleLabel, 0, 1);
            _grid.AddWithSpan(_valueLabel, 1, 1);

            // One binding on Value drives both the title's row span and its line limit, so the
            // title switches between 2 and 1 for both together.
            var binding = new Binding(nameof(_viewModel.Value), converter: new ObjectToObjectConverter(string.Empty) { TrueObject = 2, FalseObject = 1 });
            _titleLabel.SetBinding(Grid.RowSpanProperty, binding);
            _titleLabel.SetBinding(Label.MaxLinesProperty, binding);

            // Tied to the same Value source, choosing between no top margin and a 14-unit top
            // margin to match the span change.
            var titleLabelMarginConverter = new ObjectToObjectConverter(string.Empty)
            {
                TrueObject = new Thickness(0, 0, 16, 0),
                FalseObject = new Thickness(0, 14, 16, 0),
            };

            var titleLabelMarginBinding = new Binding(nameof(_viewModel.Value), converter: titleLabelMarginConverter);

            _titleLabel.SetBinding(View.MarginProperty, titleLabelMarginBinding);
        }

        // Starts half faded with the resting color; reachability and active state later change its
        // opacity and background.
        _border = new Border
        {
            BackgroundColor = _defaultColor,
            Opacity = DefaultOpacity,
            Padding = new Thickness(0),
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(16)
            },
            Content = _grid,
        };

        Content = _border;

        // The spoken description is recomputed whenever the title, value or enabled state changes.
        var titleSemanticsBinding = new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding(nameof(_viewModel.Title)),
                new Binding(nameof(_viewModel.Value)),
                new Binding(nameof(_viewModel.IsEnabled))
            },
            Converter = new SemanticTitleValueConverter()
        };

        SetBinding(AccessibilityBehaviour.DescriptionProperty, titleSemanticsBinding);

        AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);

        // The Android accessibility action uses the same press path as a tap, so the same checks
        // apply.
        AccessibilityHelper.SetAndroidAction(this, OnPressed);

        // Created last, after Content is in place, and later started or stopped through OnLoad and
        // OnUnload.
        _pressControl = new PressAndLongPressControl(this, new RelayCommand(OnPressed), new RelayCommand(LongPressInitiated));
    }

    private void SetupBindingsAndEvents()
    {
        this.SetupControlBaseBindings();
    }

    /// <summary>
    /// The else branch also runs when the tile is not initialized or not reachable, not only when
    /// it is disabled.
    /// </summary>
    private void OnPressed()
    {
        if (_viewModel.IsInitialized && _isReachable && _viewModel.IsEnabled)
        {
            HapticFeedback.Perform(HapticFeedbackType.Click);

            // The tile's on-screen rectangle is passed along with the press.
            var viewRect = this.GetViewRect();

            _viewModel.OnTilePressed(viewRect);
        }
        else
        {
            _viewModel.OnTilePressedWhenDisabled();
        }
    }

    private void LongPressInitiated()
    {
        // Unlike a tap, a long press that fails any check does nothing at all.
        if (_viewModel.IsInitialized && _isReachable && _viewModel.LongPressEnabled && _viewModel.IsEnabled)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                HapticFeedback.Perform(HapticFeedbackType.LongPress);
                _viewModel.OnTileLongPressed();
            });
        }
    }

    /// <summary>
    /// Fades every part that exists in parallel and completes when all fades finish. The parts sit
    /// inside the border, so opacities multiply: when unreachable, a label at 0.5 inside a border
    /// at 0.5 appears at about 0.25.
    /// </summary>
    private async Task SetViewOpacityAsync(double opacity)
    {
        var tasks = new List<Task>();

        if (_titleLabel is not null)
        {
            tasks.Add(_titleLabel.FadeTo(opacity));
        }

        if (_valueLabel is not null)
        {
            tasks.Add(_valueLabel.FadeTo(opacity));
        }

        if (_icon is not null)
        {
            tasks.Add(_icon.FadeTo(opacity));
        }

        if (_border is not null)
        {
            tasks.Add(_border.FadeTo(opacity));
        }

        await Task.WhenAll(tasks);
    }

    private void OnIsActiveChanged(bool isActive)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            if (isActive)
            {
                if (_border is not null)
                {
                    // The 150 ms color change is awaited, so the icon swap below happens only
                    // after the background has finished changing.
                    await _border.BackgroundColorTo(_viewModel.ActiveColor, length: 150, easing: Easing.SinInOut);
                }

                // An animation icon switches to ActiveAnimation only when one is set; otherwise it
                // keeps its current animation.
                if (_icon is AppAnimationView animIcon && _viewModel.ActiveAnimation is { } activeAnim)
                {
                    animIcon.AnimationType = activeAnim;
                }
                else if (_icon is FontImageView fontIcon && _viewModel.FontImage is { } activeFontImg)
                {
                    fontIcon.FontImage = activeFontImg;
                }
            }
            else
            {
                if (_border is not null)
                {
                    // Returns to the resting color chosen in the constructor, yellow for hero
                    // tiles and grey otherwise.
                    await _border.BackgroundColorTo(_defaultColor, length: 150, easing: Easing.SinInOut);
                }

                if (_icon is AppAnimationView animIcon && _viewModel.Animation is { } anim)
                {
                    animIcon.AnimationType = anim;
                }
                else if (_icon is FontImageView fontIcon && _viewModel.FontImage is { } fontImg)
                {
                    fontIcon.FontImage = fontImg;
                }
            }
        });
    }

    /// <summary>
    /// Swaps only the animation without touching the background, unlike OnIsActiveChanged; other
    /// icon types are left unchanged.
    /// </summary>
    private void OnAnimationChanged(bool isActive)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (isActive)
            {
                if (_icon is AppAnimationView lottieIcon && _viewModel.ActiveAnimation is { } animIcon)
                {
                    lottieIcon.AnimationType = animIcon;
                }
            }
            else
            {
                if (_icon is AppAnimationView lottieIcon && _viewModel.Animation is { } animIcon)
                {
                    lottieIcon.AnimationType = animIcon;
                }
            }
        });
    }
}
