/*
 * Builds a vertical up/down control: a long-press increase button, a centre icon, then a
 * long-press reduce button. Pressing and releasing each button runs the view model's start and
 * stop commands. The icon can have two overlaid states whose visibility mirrors the view model's
 * IconState. A tap toggles between them, but only when a second image type is configured. Button
 * padding and stack spacing depend on iOS tablet portrait and are refreshed on display change.
 * OnUnload is virtual so subclasses can add cleanup; they should call the base.
 */
namespace OneApp.Views.ProductControl.Remote
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using CommunityToolkit.Mvvm.Input;
    using OneApp.Controls.Helpers;
    using OneApp.Controls.Views.Custom;
    using OneApp.ViewModels.ProductControl.Remote;
    using OneApp.Controls.Styles;
    using Microsoft.Maui.Devices;
    using OneApp.Helpers.Commands;

    public class RemoteUpDownControl : StackLayout
    {
        private readonly RemoteUpDownControlViewModel _viewModel;
        private LongPressControl _upPressControl;
        private LongPressControl _downPressControl;

        /// <summary>
        /// Both images are protected so a subclass can switch their visibility from other signals.
        /// </summary>
        protected CustomImage? ImageStateOne { get; }

        protected CustomImage? ImageStateTwo { get; }

        /// <summary>
        /// Both images go into the same single-cell grid and overlap, so visibility decides which
        /// one shows.
        /// </summary>
        private readonly Grid _imageContainer = new Grid();

        public RemoteUpDownControl(RemoteUpDownControlViewModel viewModel)
        {
            _viewModel = viewModel;

            // State one is visible when IconState is true, and state two only when it is false.
            ImageStateOne = new CustomImage
            {
                FontImage = viewModel.ImageTypeFirstState,
                Aspect = Aspect.AspectFit,
                IsVisible = _viewModel.IconState,
            };

            _imageContainer.Children.Add(ImageStateOne);

            // With a None second type there is no second image, so ImageStateTwo stays null and
            // the icon is not tappable.
            if (viewModel.ImageTypeSecondState != Core.Models.FontImage.FontImageEnum.None)
            {
                ImageStateTwo = new CustomImage
                {
                    FontImage = viewModel.ImageTypeSecondState,
                    Aspect = Aspect.AspectFit,
                    IsVisible = !_viewModel.IconState,
                };

                _imageContainer.Children.Add(ImageStateTwo);
            }

            // The call order sets the vertical order: increase on top, the icon in the middle,
            // reduce at the bottom.
            BuildControl();

            DeviceDisplay.MainDisplayInfoChanged += OnOrientationChanged;
        }

        public virtual void OnUnload()
        {
            _upPressControl?.OnUnload();
            _downPressControl?.OnUnload();
            DeviceDisplay.MainDisplayInfoChanged -= OnOrientationChanged;
        }

        private void BuildControl()
        {
            AddUpButton();
            AddImage();
            AddDownButton();
        }

        private void AddDownButton()
        {
            _downPressControl = new LongPressControl(Core.Models.Images.ImageType.Reduce);
            // Press start runs DownCommand and release runs StopDownCommand, both with a null
            // parameter.
            _downPressControl.StartLongPressCommand = new RelayCommand(() => _viewModel.DownCommand.Execute(null));
            _downPressControl.StopLongPressCommand = new RelayCommand(() => _viewModel.StopDownCommand.Execute(null));

            // The press control is loaded here; OnUnload later calls the matching OnUnload.
            _downPressControl?.OnLoad();
            UpdateBorderPadding(_downPressControl);
            Children.Add(_downPressControl);
        }

        private void AddImage()
        {
            if (ImageStateTwo != null)
            {
                var tapImageContainer = new TapGestureRecognizer()
                {
                    Command = new HapticFeedbackRelayCommand(ImageTapped),
                };
                _imageContainer.GestureRecognizers.Add(tapImageContainer);
            }

            Children.Add(_imageContainer);
        }

        /// <summary>
        /// The toggle flips the view model state, mirrors it onto both images and passes the new
        /// value to GeneralCommand. For example, a state of true becomes false, shows image two and
        /// executes with false.
        /// </summary>
        private void ImageTapped()
        {
            // ImageTapped will only be called if ImageStateTwo is set,
            // but still check for null for the compiler to be happy
            if (ImageStateTwo != null)
            {
                _viewModel.IconState = !_viewModel.IconState;
                ImageStateOne.IsVisible = _viewModel.IconState;
                ImageStateTwo.IsVisible = !_viewModel.IconState;

                _viewModel?.GeneralCommand?.Execute(_viewModel.IconState);
            }
        }

        private void AddUpButton()
        {
            _upPressControl = new LongPressControl(Core.Models.Images.ImageType.Increase);
            _upPressControl.StartLongPressCommand = new RelayCommand(() => _viewModel.UpCommand.Execute(null));
            _upPressControl.StopLongPressCommand = new RelayCommand(() => _viewModel.StopUpCommand.Execute(null));

            _upPressControl?.OnLoad();
            UpdateBorderPadding(_upPressControl);
            Children.Add(_upPressControl);
        }

        /// <summary>
        /// This also sets the whole stack's Spacing, so each call overwrites it. Both buttons
        /// compute the same value, so the result does not depend on call order.
        /// </summary>
        private void UpdateBorderPadding(Microsoft.Maui.Controls.Border border)
        {
            if (border == null)
            {
                return;
            }

            // Used when device is tablet
            var isIpadDevice = DeviceInfo.Platform.Equals(DevicePlatform.iOS) && DeviceInfo.Idiom.Equals(DeviceIdiom.Tablet);

            var isIpadInPortrait = isIpadDevice && DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait;

            // An iOS tablet in portrait gets 48 by 36 padding and 32 spacing. Any other device or
            // orientation gets 32 by 20 padding and 16 spacing.
            var paddingHorizontal = isIpadInPortrait ? SharedDimens.Spacing48 : SharedDimens.Spacing32;
            var paddingVertical = isIpadInPortrait ? SharedDimens.Spacing36 : SharedDimens.Spacing20;
            Spacing = isIpadInPortrait ? SharedDimens.Spacing32 : SharedDimens.Spacing16;
            border.Padding = new Thickness(paddingHorizontal, paddingVertical);
        }

        private void OnOrientationChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            UpdateBorderPadding(_upPressControl);
            UpdateBorderPadding(_downPressControl);
        }
    }
}
