/*
 * Builds a square, plus-shaped remote pad on a 3x3 grid. Four arrow buttons and a central select
 * button each forward to a command on the view model. The pad's side is a fraction of the main
 * display's shorter edge. It is sized once on construction and again on every display-info change.
 * OnUnload must be called to detach that handler, since the static DeviceDisplay event otherwise
 * keeps a reference to this view.
 */
namespace OneApp.Views.ProductControl.Remote
{
    using System;
    using CommunityToolkit.Mvvm.Input;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Devices;
    using Microsoft.Maui.Graphics;
    using OneApp.Controls.Styles;
    using OneApp.Controls.Views.Buttons.Specific;
    using OneApp.Controls.Views.Custom;
    using OneApp.Core.Models.Images;
    using OneApp.Styles;
    using OneApp.ViewModels.ProductControl.Remote;

    public class RemoteArrowControlView : Grid
    {
        private readonly RemoteArrowNavigationViewModel _viewModel;

        private ArrowButtonControl _arrowButtonUp;
        private ArrowButtonControl _arrowButtonDown;
        private ArrowButtonControl _arrowButtonLeft;
        private ArrowButtonControl _arrowButtonRight;
        private Button _buttonSelect;

        public RemoteArrowControlView(RemoteArrowNavigationViewModel viewModel)
        {
            // The view model is the binding context before any child is built, so the children
            // created below inherit it.
            BindingContext = _viewModel = viewModel;

            // Rows and columns must exist before the Add calls below place children into them.
            SetupSelf();

            _arrowButtonUp = new ArrowButtonControl(ImageType.ArrowUpButton, _viewModel.UpCommand);
            _arrowButtonDown = new ArrowButtonControl(ImageType.ArrowDownButton, _viewModel.DownCommand);
            _arrowButtonLeft = new ArrowButtonControl(ImageType.ArrowLeftButton, _viewModel.LeftCommand);
            _arrowButtonRight = new ArrowButtonControl(ImageType.ArrowRightButton, _viewModel.RightCommand);
            _buttonSelect = CreateSelectButton(_viewModel.SelectCommand);
            // Only the middle cell of each edge row and column holds a button, so the four grid
            // corners stay empty.
            this.Add(_arrowButtonUp, column: 1, row: 0);
            this.Add(_arrowButtonLeft, column: 0, row: 1);
            this.Add(_buttonSelect, column: 1, row: 1);
            this.Add(_arrowButtonRight, column: 2, row: 1);
            this.Add(_arrowButtonDown, column: 1, row: 2);
            // This subscription is paired with the unsubscribe in OnUnload.
            DeviceDisplay.MainDisplayInfoChanged += OnOrientationChanged;
        }

        public void OnUnload()
        {
            DeviceDisplay.MainDisplayInfoChanged -= OnOrientationChanged;
        }

        private void SetupSelf()
        {
            UpdateSize();
            // The 1:2:1 star weights give the middle row half the height. For example, a 300-unit
            // square splits into rows of 75, 150 and 75.
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(2, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
            };

            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
            };

            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.Center;
        }

        private void UpdateSize()
        {
            // Dividing the pixel size by density gives device-independent units. For example, 1170
            // px at density 3 is 390.
            var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            var height = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
            var minSize = Math.Min(width, height);
            var defaultPercentage = 0.9;
            // Portrait gives 0.6 and any other orientation 0.55.
            var ipadPercentage = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait
                ? 0.6
                : 0.55;

            // Used when device is tablet
            var isIpadDevice = DeviceInfo.Platform.Equals(DevicePlatform.iOS) && DeviceInfo.Idiom.Equals(DeviceIdiom.Tablet);

            // A phone that is 390 by 844 units gives 390 × 0.9 = 351. An iOS tablet in portrait
            // whose shorter edge is 810 gives 810 × 0.6 = 486.
            var squareSize = minSize * (isIpadDevice ? ipadPercentage : defaultPercentage);
            // Equal height and width keep the grid square, so the 1:2:1 rows and columns match.
            HeightRequest = squareSize;
            WidthRequest = squareSize;
        }

        private void OnOrientationChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            UpdateSize();
        }

        /// <summary>
        /// Wraps the view model command in a MAUI Command so every tap first triggers a haptic
        /// click and then runs the command with a null parameter.
        /// </summary>
        private Button CreateSelectButton(RelayCommand command)
        {
            // The CustomImage is never added to the layout. It is built only so its resolved
            // Source can become the button's image.
            var customImage = new CustomImage
            {
                LocalImage = ImageType.OK,
                Aspect = Aspect.AspectFit,
            };

            return new Button
            {
                Margin = new Thickness(SharedDimens.Spacing4),
                BackgroundColor = RalvinexColors.ActionGrey,
                BorderColor = Colors.Transparent,
                CornerRadius = 15,
                Padding = 0d,
                ImageSource = customImage.Source,
                Command = new Command(() =>
                {
                    HapticFeedback.Perform(HapticFeedbackType.Click);
                    command.Execute(null);
                }),
            };
        }
    }
}
