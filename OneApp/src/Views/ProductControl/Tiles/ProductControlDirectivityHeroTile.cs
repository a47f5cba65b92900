/*
 * Builds a directivity tile with two side-by-side direction buttons and an optional round centre
 * button, and keeps their highlight and animation in step with the view model. Taps on any of the
 * three views go through one shared tap recognizer to a handler that tells them apart by sender.
 * Direction taps start an update through the view model, whose callback highlights and animates
 * the chosen button. A flag raised in that callback stops Directivity change notifications from
 * redrawing the buttons until the update task ends. A failure reported through the view model's
 * command restores the value the view model still holds.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ProductControl.Directivity;
using OneApp.Helpers;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace OneApp.Views.ProductControl.Tiles
{
    public class ProductControlDirectivityHeroTile : ProductControlTileBase
    {
        /// <summary>
        /// Diameter of the inner coloured circle of the centre button; half of it (29) is its
        /// corner radius, so the border draws as a circle.
        /// </summary>
        const int SweetSpotButtonContentSize = 58;
        /// <summary>
        /// Diameter of the white outer ring of the centre button, equal to the two 40-wide middle
        /// grid columns it spans in CreateUI; half of it (40) is its corner radius.
        /// </summary>
        const int SweetSpotButtonSize = 80;

        readonly ProductControlDirectivityTileViewModel _viewModel;

        readonly Border _wideButtonView;
        readonly Border _narrowButtonView;
        readonly AbsoluteLayout _sweetSpotButtonView;
        readonly AppAnimationView _wideButtonIcon;
        readonly AppAnimationView _narrowButtonIcon;
        readonly CustomImage _sweetSpotButtonIcon;

        /// <summary>
        /// One recognizer shared by both direction buttons and the centre button, so the tap
        /// handler has to compare the sender with the stored views.
        /// </summary>
        readonly TapGestureRecognizer _tapGestureRecognizer;
        /// <summary>
        /// True from the moment the view model runs the change callback until the change task
        /// completes; while it is set, Directivity notifications do not redraw the buttons.
        /// </summary>
        bool _directivityChangeInProgress = false;

        static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlDirectivityHeroTile));

        public ProductControlDirectivityHeroTile(ProductControlDirectivityTileViewModel viewModel) : base(viewModel)
        {
            //Create base UI

            _viewModel = viewModel;
            // Set before the Create methods run, because their bindings name view model properties
            // by string and resolve against this context.
            BindingContext = viewModel;

            // The view model reports the outcome of a change through this command; only a false
            // result triggers a redraw.
            _viewModel.DirectivityUpdated = new RelayCommand<bool>(DirectivityUpdated);
            _viewModel.PropertyChanged += ViewModelPropertyChanged;

            // Created before the buttons because each Create method adds it to its view's gesture
            // list.
            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += DirectivityTileClickedAsync;

            _wideButtonIcon = CreateAnimationIcon(LottieAnimationTypes.DirectonalityWide);
            _narrowButtonIcon = CreateAnimationIcon(LottieAnimationTypes.DirectonalityNarrow);
            // Assigned to the field before CreateSweetSpotButton runs, because that method binds
            // the field's background directly rather than its parameter.
            _sweetSpotButtonIcon = new()
            {
                LocalImage = ImageType.SweetSpotIcon,
                WidthRequest = 30,
                HeightRequest = 30
            };
            
            _wideButtonView = CreateDirectionButton(true, _wideButtonIcon, nameof(_viewModel.WideButtonLabel));
            _narrowButtonView = CreateDirectionButton(false, _narrowButtonIcon, nameof(_viewModel.NarrowButtonLabel));
            _sweetSpotButtonView = CreateSweetSpotButton(_sweetSpotButtonIcon);
            Content = CreateUI(_wideButtonView, _narrowButtonView, _sweetSpotButtonView);
        }

        public override void OnReachable()
        {
            IsEnabled = true;
            base.OnReachable();
        }

        public override void OnNotReachable()
        {
            IsEnabled = false;
            // Off matches neither direction, so both buttons turn grey and both icons stop; the
            // animation switch is skipped because IsEnabled was just cleared.
            UpdateDirectivityButtons(ProductSoundDirectivityEnum.Off, false);
            base.OnNotReachable();
        }

        void DirectivityUpdated(bool success)
        {
            if (!success)
            {
                // Reverts the highlight to the value the view model still holds, without
                // animation; for example, a Narrow request that fails while Wide is stored leaves
                // Wide highlighted.
                UpdateDirectivityButtons(_viewModel.Directivity, false);
            }
        }

        /// <summary>
        /// Sets the highlight colour of both buttons from directivity, stops both animations, and
        /// replays only the selected one when animate is true and the tile is enabled. Any
        /// exception, including the one thrown for an unknown value, is logged and swallowed here.
        /// </summary>
        void UpdateDirectivityButtons(ProductSoundDirectivityEnum directivity, bool animate)
        {
            try
            {
                _wideButtonView.BackgroundColor = (directivity == ProductSoundDirectivityEnum.Wide) ? RalvinexColors.RalvinexYellow : RalvinexColors.ActionGrey;
                _narrowButtonView.BackgroundColor = (directivity == ProductSoundDirectivityEnum.Narrow) ? RalvinexColors.RalvinexYellow : RalvinexColors.ActionGrey;

                // Stopping both first means a switch from Wide to Narrow never leaves the old icon
                // playing.
                _wideButtonIcon.Stop();
                _narrowButtonIcon.Stop();

                // Colours still update while the tile is disabled, but no animation plays.
                if (!IsEnabled) return;
                switch (directivity)
                {
                    case ProductSoundDirectivityEnum.Wide:
                        if (animate) _wideButtonIcon?.Play();
                        break;
                    case ProductSoundDirectivityEnum.Narrow:
                        if (animate) _narrowButtonIcon?.Play();
                        break;
                    case ProductSoundDirectivityEnum.Off:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(directivity), "Unexpected directivity value");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to update directivity");
            }
        }

        async Task ChangeSoundDirectivityAsync(ProductSoundDirectivityEnum directivity)
        {
            try
            {
                // The callback is the only place the flag is raised. If the view model never runs
                // it, the buttons are not redrawn here, and only the command or a property change
                // updates them.
                await _viewModel.UpdateSoundDirectivityAsync(directivity, () =>
                {
                    _directivityChangeInProgress = true;
                    HapticFeedback.Perform(HapticFeedbackType.LongPress);
                    UpdateDirectivityButtons(directivity, true);
                });
            }
            finally
            {
                // Runs even when the update throws, so a failed change cannot leave Directivity
                // notifications ignored.
                _directivityChangeInProgress = false;
            }
        }

        View CreateUI(View wide, View narrow, View sweetSpot)
        {
            // Two star columns on the outside and two 40-wide columns in the middle. Each
            // direction button takes one outer and one middle column, and the centre button spans
            // both middle columns, overlapping the inner edges of both buttons.
            var container = new Grid()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                IsClippedToBounds = true,
                RowDefinitions = { new RowDefinition { Height = 64 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition(), // Left separator column
                    new ColumnDefinition { Width = 40 }, // Left button area
                    new ColumnDefinition { Width = 40 }, // Right button area
                    new ColumnDefinition() // Right separator column
                }
            };

            // Arguments are row, column, row span and column span: the wide button covers columns
            // 0 and 1, the narrow button columns 2 and 3.
            container.AddWithSpan(wide, 0, 0, 1, 2);
            container.AddWithSpan(narrow, 0, 2, 1, 2);

            // Center & sweetspot with desired gap
            container.AddWithSpan(sweetSpot, 0, 1, 1, 2);

            // Wrap container in a frame
            var containerFrame = new Border
            {
                StrokeShape = new RoundRectangle() { CornerRadius = 12 },
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 64,
                Padding = new Thickness(0),
                Content = container
            };

            // White behind the buttons when the centre button is shown, otherwise the same grey as
            // an unselected button.
            containerFrame.SetBinding(BackgroundColorProperty, nameof(_viewModel.IsSweetSpotSupported), BindingMode.OneWay, new BoolToObjectConverter<Color>
            {
                TrueObject = RalvinexColors.White,
                FalseObject = RalvinexColors.ActionGrey
            });

            return containerFrame;
        }

        Border CreateDirectionButton(bool isLeft, AppAnimationView icon, string bindingName)
        {
            // The icon sits in the fixed 40-wide column and the label in the auto column, with a
            // star column on each side centring the pair.
            var innerContainer = new Grid()
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 40 },
                    new ColumnDefinition{ Width = GridLength.Auto},
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            // When the centre button is shown, 40 units of padding on the side facing it keep the
            // icon and label clear of it, since it covers the inner 40-wide grid column of each
            // button.
            innerContainer.SetBinding(Microsoft.Maui.Controls.Layout.PaddingProperty, nameof(_viewModel.IsSweetSpotSupported), BindingMode.OneWay, new BoolToObjectConverter<Thickness>
            {
                TrueObject = isLeft ? new Thickness(0, 0, 40, 0) : new Thickness(40, 0, 0, 0), // Padding assigned with sweetspot condition
                FalseObject = new Thickness(0, 0, 0, 0) // Default padding
            });

            var buttonFrame = new Border
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                StrokeShape = new RoundRectangle { CornerRadius = 12 },
                Padding = 0,
                BackgroundColor = RalvinexColors.ActionGrey,
                GestureRecognizers = { _tapGestureRecognizer },
                Content = innerContainer
            };

            // Without the centre button each button gets a 6-unit margin on all sides, which
            // separates the two buttons inside the frame; with it they fill their cells.
            buttonFrame.SetBinding(MarginProperty, nameof(_viewModel.IsSweetSpotSupported), BindingMode.OneWay, new BoolToObjectConverter<Thickness>
            {
                TrueObject = new Thickness(0),
                FalseObject = new Thickness(6)
            });

            var label = new B11Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // bindingName is the view model property holding this button's text, so the same name
            // feeds both the visible label and the accessibility description.
            label.SetBinding(Label.TextProperty, bindingName);

            innerContainer.Add(icon, column: 1);
            innerContainer.Add(label, column: 2);


            #region Accessibility

            // Produces a description of the form "<direction text>: <label>, 1 of 2" for the left
            // button and "… 2 of 2" for the right one.
            buttonFrame.SetBinding(AccessibilityBehaviour.DescriptionProperty,
            new Binding(bindingName, stringFormat: FeatureResources.VoiceOverBeamdirection + ": {0}, " + (isLeft ? "1" : "2") + " of 2"));

            AccessibilityHelper.SetAccessibilityRole(buttonFrame, OneApp.Controls.Helpers.Accessibility.AccessibilityViewType.Button);
            // Passes the frame itself as sender so the handler's identity checks select the right
            // direction.
            AccessibilityHelper.SetAndroidAction(buttonFrame, () => { DirectivityTileClickedAsync(buttonFrame, EventArgs.Empty); });

            #endregion
            return buttonFrame;
        }

        AbsoluteLayout CreateSweetSpotButton(View icon)
        {
            var buttonContent = new Border
            {
                HeightRequest = SweetSpotButtonContentSize,
                WidthRequest = SweetSpotButtonContentSize,
                StrokeShape = new RoundRectangle() { CornerRadius = SweetSpotButtonContentSize / 2 },
                Margin = new Thickness(SharedDimens.Spacing10),
                Content = icon
            };

            // The white outer circle is shifted up by Spacing8 relative to its layout position.
            var buttonWrapper = new Border
            {
                HeightRequest = SweetSpotButtonSize,
                WidthRequest = SweetSpotButtonSize,
                StrokeShape = new RoundRectangle() { CornerRadius = SweetSpotButtonSize / 2 },
                BackgroundColor = RalvinexColors.White,
                TranslationY = -SharedDimens.Spacing8,
                Content = buttonContent
            };

            var sweetSpotButtonFrame = new AbsoluteLayout
            {
                GestureRecognizers = { _tapGestureRecognizer },
                HorizontalOptions = LayoutOptions.Center,
                Children = { buttonWrapper }
            };

            // The centre button is always in the layout but is shown only when the view model
            // reports support.
            sweetSpotButtonFrame.SetBinding(IsVisibleProperty, nameof(_viewModel.IsSweetSpotSupported));

            // One converter shared by the icon and its circle, so both show the highlight colour
            // when IsSweetSpotActive is true and grey otherwise.
            var rgb = new BoolToColorConverter(trueColor: RalvinexColors.RalvinexYellow, falseColor: RalvinexColors.ActionGrey);

            _sweetSpotButtonIcon.SetBinding(BackgroundColorProperty, nameof(_viewModel.IsSweetSpotActive), BindingMode.Default, converter: rgb);

            buttonContent.SetBinding(BackgroundColorProperty, nameof(_viewModel.IsSweetSpotActive), BindingMode.Default, converter: rgb);

            #region Accessibility
            AccessibilityHelper.SetDescription(sweetSpotButtonFrame, FeatureResources.VoiceOverSweetSpot);
            // Works like the direction buttons' action: the layout passed as sender is the same
            // object as _sweetSpotButtonView.
            AccessibilityHelper.SetAndroidAction(sweetSpotButtonFrame, () => { DirectivityTileClickedAsync(sweetSpotButtonFrame, EventArgs.Empty); });
            #endregion

            return sweetSpotButtonFrame;
        }

        /// <summary>
        /// Icons start stopped and ignore input, so taps fall through to the button frame, which
        /// holds the recognizer.
        /// </summary>
        AppAnimationView CreateAnimationIcon(LottieAnimationTypes animation)
        {
            return new AppAnimationView()
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                AnimationType = animation,
                AutoPlay = false,
                IsVisible = true,
                InputTransparent = true
            };
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.Directivity))
            {
                // Skipped while a change is running, so the animated highlight set by the change
                // callback is not overwritten by a redraw without animation.
                if (!_directivityChangeInProgress)
                {
                    // The update may have failed due to UWB sheets, so we may be off sync in the UI
                    UpdateDirectivityButtons(_viewModel.Directivity, false);
                }
            }
            else if (e.PropertyName == nameof(_viewModel.IsEnabled))
            {
                // Copies the view model's enabled state onto the tile; unlike OnNotReachable, this
                // does not redraw the buttons.
                IsEnabled = _viewModel.IsEnabled;
            }
        }

        /// <summary>
        /// Ignores taps while disabled. Direction taps start the change as a background task
        /// without awaiting it, and a centre tap awaits one of two sheets depending on
        /// IsSweetSpotReady. A sender that matches none of the three views breaks into an attached
        /// debugger.
        /// </summary>
        async void DirectivityTileClickedAsync(object sender, EventArgs e)
        {
            if (IsEnabled)
            {
                if (sender == _wideButtonView)
                {
                    BackgroundTask.RunNonBlocking(ChangeSoundDirectivityAsync(ProductSoundDirectivityEnum.Wide), true);
                }
                else if (sender == _narrowButtonView)
                {
                    BackgroundTask.RunNonBlocking(ChangeSoundDirectivityAsync(ProductSoundDirectivityEnum.Narrow), true);
                }
                else if (sender == _sweetSpotButtonView)
                {
                    if (_viewModel.IsSweetSpotReady)
                    {
                        await _viewModel.ShowSweetSpotSheetAsync();
                    }
                    else
                    {
                        await _viewModel.ShowUnlockUwbSheetAsync();
                    }
                }
                else System.Diagnostics.Debugger.Break();
            }
        }
    }
}
