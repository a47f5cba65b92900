/*
 * Builds a tappable rounded button from a view model: a 48-unit-high border holding a centred
 * horizontal row of an icon and a text label. The constructor sets the view model as binding
 * context first so later bindings resolve against it. It then builds the visual tree, styles it
 * once from the dark-style flag, and finally binds the icon, the tap command and the accessibility
 * descriptions. Subclasses reach the border through Content and reuse DefaultBackgroundColor.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Factory;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.AppControls;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Views.Media.Buttons
{
    public class MediaActionButton : ContentView
    {
        /// <summary>
        /// Also used as the label's left margin, so the gap between icon and text equals the corner
        /// radius of 8.
        /// </summary>
        private const int CornerRadius = 8;

        private readonly MediaActionButtonViewModel _viewModel;

        private readonly Border _rootView;
        private readonly CustomImage _imageView;
        private readonly B12Label _label;
        private readonly TapGestureRecognizer _tapGestureRecognizer;

        public MediaActionButton(MediaActionButtonViewModel viewModel)
        {
            // Assigned before any SetBinding call so the bindings made in SetupBindings resolve
            // against this view model.
            BindingContext = _viewModel = viewModel;
            AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);

            _rootView = new Border
            {
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 48,
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = CornerRadius,
                },
            };
            Content = _rootView;

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
            };
            _rootView.Content = stackLayout;

            // Starts with a play icon; the ButtonImageType binding set up in SetupBindings
            // supplies the actual image.
            _imageView = new CustomColorImage
            {
                LocalImage = Core.Models.Images.ImageType.Icon_Play_20,
                VerticalOptions = LayoutOptions.Center,
            };
            stackLayout.Children.Add(_imageView);

            _label = new B12Label
            {
                Margin = new Thickness(CornerRadius, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
            };
            _label.AttachViewModel(viewModel.LabelVM);
            stackLayout.Children.Add(_label);

            _tapGestureRecognizer = new TapGestureRecognizer();
            // The recognizer is attached to the whole view rather than the border, so a tap
            // anywhere inside runs the bound command.
            GestureRecognizers.Add(_tapGestureRecognizer);

            // The dark-style flag is read once here and is not bound, so changing it later does
            // not restyle the button.
            StyleButton(viewModel.IsDarkButtonStyle);
            EffectFactory.SetButtonTouchEffect(this);
            SetupBindings();
        }

        /// <summary>
        /// Protected so the toggle subclass can use it as the untoggled colour; dark style gives
        /// black, otherwise grey.
        /// </summary>
        protected Color DefaultBackgroundColor => _viewModel.IsDarkButtonStyle
            ? OneApp.Styles.RalvinexColors.RalvinexBlack
            : OneApp.Styles.RalvinexColors.SelectedGrey;

        private void SetupBindings()
        {
            ControlBaseBinder.SetupControlBaseBindings(this);

            // All binding targets must be Controls (at least bindable objects)
            _imageView.SetBinding(CustomImage.LocalImageProperty, nameof(_viewModel.ButtonImageType));
            _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_viewModel.UserInteractedCommand));

            // Android accessibility binding
            this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(_viewModel.UserInteractedCommand));

            // Buttons automatically get label text from the content, but we need to set it
            // otherwise the image will be described
            this.SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding($"{nameof(_viewModel.LabelVM)}.{nameof(_viewModel.LabelVM.Text)}"));
            // The icon gets its own accessible name by converting the image type to text.
            _imageView.SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding(nameof(_viewModel.ButtonImageType), converter: new SemanticImageTypeToStringConverter()));
        }

        private void StyleButton(bool isDarkButton)
        {
            var textColor = isDarkButton ? OneApp.Styles.RalvinexColors.RalvinexWhite : OneApp.Styles.RalvinexColors.RalvinexBlack;

            // Content is the border, the same element whose background the toggle subclass
            // rebinds.
            Content.BackgroundColor = DefaultBackgroundColor;
            _imageView.TintColor = textColor;
            _label.TextColor = textColor;
        }
    }
}
