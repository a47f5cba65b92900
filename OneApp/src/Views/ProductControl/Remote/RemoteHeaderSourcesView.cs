/*
 * Stacks two rounded, tappable tiles labelled TV and music. Each tap gives a haptic click and then
 * opens the matching source list through the view model. Tile padding comes from GetPadding, which
 * depends on whether an iOS tablet is in portrait. That padding is applied when the tiles are
 * built and again on each display-info change. OnUnload detaches that static event handler.
 */
namespace OneApp.Views.ProductControl.Remote
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using CommunityToolkit.Mvvm.Input;
    using Microsoft.Maui.Controls.Shapes;
    using OneApp.Controls.Styles;
    using OneApp.Controls.Views.Labels;
    using OneApp.Styles;
    using OneApp.Utilities.Extensions;
    using static OneApp.Strings.FeatureResources;
    using OneApp.ViewModels.ProductControl.Remote;
    using Microsoft.Maui.Devices;

    public class RemoteHeaderSourcesView : StackLayout
    {
        private readonly RemoteSourcesControlViewModel _remoteSourcesControlViewModel;

        private Border _tvSourcesPancake;
        private Border _musicSourcesPancake;

        public RemoteHeaderSourcesView(RemoteSourcesControlViewModel remoteSourcesControlViewModel)
        {
            BindingContext = _remoteSourcesControlViewModel = remoteSourcesControlViewModel;
            SetupSelf();

            // Subscribing only after SetupSelf means the handler never runs before both tile
            // fields are set.
            DeviceDisplay.MainDisplayInfoChanged += OnOrientationChanged;
        }

        public void OnUnload()
        {
            DeviceDisplay.MainDisplayInfoChanged -= OnOrientationChanged;
        }

        private void SetupSelf()
        {
            Spacing = SharedDimens.Spacing8;
            Margin = new Thickness(SharedDimens.Spacing4, 0);

            AddTVSourcesView();
            AddMusicSourcesView();
        }

        private void AddTVSourcesView()
        {
            var tvLabel = new H3Label
            {
                Text = GeneralTV,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            // This padding reflects the orientation at build time. OnOrientationChanged replaces
            // it later.
            var (paddingHorizontal, paddingVertical) = GetPadding();

            // A zero-thickness rounded stroke gives a filled grey tile with 10-unit corners and no
            // outline. FillAndExpand lets both tiles share the stack's space.
            _tvSourcesPancake = new Border
            {
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = 10,
                    StrokeThickness = 0,
                },
                Padding = new Thickness(paddingHorizontal, paddingVertical),
                BackgroundColor = RalvinexColors.ActionGrey,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = tvLabel,
            };

            // A Border has no Command of its own, so the tap is wired through a gesture
            // recognizer. The recognizer runs the haptic click and then hands off to the view
            // model's OpenTVSources through TryExecute.
            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new RelayCommand(() =>
                {
                    HapticFeedback.Perform(HapticFeedbackType.Click);
                    _remoteSourcesControlViewModel.OpenTVSources.TryExecute();
                }),
            };

            _tvSourcesPancake.GestureRecognizers.Add(tapGestureRecognizer);
            Children.Add(_tvSourcesPancake);
        }

        /// <summary>
        /// Builds the music tile exactly like the TV tile; only the label text and the invoked
        /// OpenMusicSources command differ.
        /// </summary>
        private void AddMusicSourcesView()
        {
            var musicLabel = new H3Label
            {
                Text = HomeTabMusic,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            var (paddingHorizontal, paddingVertical) = GetPadding();

            _musicSourcesPancake = new Border
            {
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = 10,
                    StrokeThickness = 0,
                },
                Padding = new Thickness(paddingHorizontal, paddingVertical),
                BackgroundColor = RalvinexColors.ActionGrey,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = musicLabel,
            };

            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new RelayCommand(() =>
                {
                    HapticFeedback.Perform(HapticFeedbackType.Click);
                    _remoteSourcesControlViewModel.OpenMusicSources.TryExecute();
                }),
            };

            _musicSourcesPancake.GestureRecognizers.Add(tapGestureRecognizer);
            Children.Add(_musicSourcesPancake);
        }

        /// <summary>
        /// The orientation is read at call time, so the result follows the display's current
        /// orientation.
        /// </summary>
        private (int, int) GetPadding()
        {
            // Used when device is tablet
            var isIpadDevice = DeviceInfo.Platform.Equals(DevicePlatform.iOS) && DeviceInfo.Idiom.Equals(DeviceIdiom.Tablet);

            // An iOS tablet in portrait gets the larger 64 by 36 padding, everything else 40 by
            // 16.
            var isIpadInPortrait = isIpadDevice && DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait;

            // Thickness(horizontal, vertical) applies the first value to the left and right and
            // the second to the top and bottom.
            var paddingHorizontal = isIpadInPortrait ? SharedDimens.Spacing64 : SharedDimens.Spacing40;
            var paddingVertical = isIpadInPortrait ? SharedDimens.Spacing36 : SharedDimens.Spacing16;

            return (paddingHorizontal, paddingVertical);
        }

        /// <summary>
        /// Re-applies padding to both tiles so they follow the new orientation without being
        /// rebuilt.
        /// </summary>
        private void OnOrientationChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            var (paddingHorizontal, paddingVertical) = GetPadding();
            _tvSourcesPancake.Padding = new Thickness(paddingHorizontal, paddingVertical);
            _musicSourcesPancake.Padding = new Thickness(paddingHorizontal, paddingVertical);
        }
    }
}
