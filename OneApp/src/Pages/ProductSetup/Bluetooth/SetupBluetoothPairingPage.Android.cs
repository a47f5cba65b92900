/*
 * Builds the Bluetooth pairing instructions screen as a vertical stack. It holds a body label, a
 * warning with a Bluetooth icon, and a small looping Lottie animation. SetupUI creates the
 * controls and stores the warning and animation views in fields through Apply callbacks.
 * SetupBindings then wires their visibility and text to the view model. The warning appears only
 * while IsEnabled is false, and the animation follows ShowSpinner. When the page returns to the
 * foreground, the event is forwarded to the view model's OnComingFromBackground.
 */
using OneApp.Controls.Common;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Texts;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Bluetooth;
using OneApp.Resources.Languages;
using OneApp.Styles;
using System;
using System.Linq;

namespace OneApp.Pages.ProductSetup.Bluetooth
{
    internal class SetupBluetoothPairingPage : ImageContentArchetype
    {
        private SetupBluetoothPairingViewModel _viewModel;
        private AppAnimationView _animationView;
        private WarningView _warningView;
        public SetupBluetoothPairingPage(SetupBluetoothPairingViewModel viewModel) : base(viewModel, true)
        {
            _viewModel = viewModel;
            SetupUI();
            // Must run after SetupUI, because _warningView and _animationView are only assigned
            // inside the Apply callbacks there; called earlier, they would be null.
            SetupBindings();
        }

        protected override void OnEnteringForeground_iOSOnly()
        {
            base.OnEnteringForeground_iOSOnly();
            // Runs after the base handling, so the view model reacts once the page has finished
            // its own foreground work.
            _viewModel.OnComingFromBackground();
        }

        void SetupUI()
        {
            Container = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Microsoft.Maui.Thickness(SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing16, 0),
                Children = {
                    new B11Label{
                        // StartAndExpand lets the body text take the spare vertical space, pushing
                        // the warning and animation towards the bottom.
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        Margin = new Microsoft.Maui.Thickness(0, 0, 0, SharedDimens.Spacing16),
                    }.Apply(x =>
                    {
                        x.AttachViewModel(_viewModel.SetupBluetoothPairingBody);
                        x.LineBreakMode = Microsoft.Maui.LineBreakMode.WordWrap;
                        x.MaxLines = 0;
                    }),

                    new WarningView{Margin = new Microsoft.Maui.Thickness(0, SharedDimens.Spacing16, 0, 0)}.Apply(x =>
                    {
                        x.Image.LocalImage = ImageType.BluetoothIcon;
                        // The field is captured so SetupBindings can bind the warning's visibility
                        // and its inner Label.
                        _warningView = x;
                    }),
                    
                    new AppAnimationView
                    {
                        AnimationType = Core.Models.Animation.LottieAnimationTypes.TapWifiConnectionOnly,
                        RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse,
                        Speed = 1f,
                        RepeatCount = int.MaxValue,
                        WidthRequest = SharedDimens.Spacing20,
                        HeightRequest = SharedDimens.Spacing20,
                        Margin = new Microsoft.Maui.Thickness(0, SharedDimens.Spacing16, 0, 0),
                    }.Apply(x => _animationView = x)
                }
            };
        }

        void SetupBindings()
        {
            var invertedBoolConverter = new CommunityToolkit.Maui.Converters.InvertedBoolConverter();
            // InvertedBoolConverter shows the warning only when IsEnabled is false, and hides it
            // when true.
            _warningView.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, nameof(SetupBluetoothPairingViewModel.IsEnabled),converter: invertedBoolConverter);
            // nameof(_viewModel.ShowSpinner) yields just "ShowSpinner", so this binds the same way
            // as the type-qualified nameof used on the other lines.
            _animationView.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, nameof(_viewModel.ShowSpinner));
            _warningView.Label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(SetupBluetoothPairingViewModel.WiredWarningText));
        }
    }
}
