/*
 * A full-screen phone player view that builds one grid from a view model: source bar, cover art,
 * track text, progress, transport buttons, and volume and multiroom controls, with queue and
 * multiroom panels laid over every row. The constructor's setup steps each bind one child and
 * place it at a fixed row index, so the row order in SetupContainer and the indices used in later
 * steps must stay in step. Row heights live in fields that size presets change after the grid
 * exists. A pan gesture drags the view down and, on release, asks the shared overlay to close or
 * reopen the player. OnViewLoading and OnViewUnloading form a pair, guarded by an open flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using OneApp.Controls.Features.Player.CustomSkia;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Platforms.Android;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.PageModels.Player;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Views.Player;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Pages.Player
{
    internal class PlayerView : ContentView, IPlayerView
    {
        /// <summary>
        /// Last width that triggered a layout pass; it starts at 0, so the first positive width
        /// always applies layout.
        /// </summary>
        private double _width;
        
        /// <summary>
        /// Root grid; every child is addressed by row and column index into the rows defined in
        /// SetupContainer.
        /// </summary>
        private Grid _container = new();

        /// <summary>
        /// Nullable bindable property fed from the view model; the change handler ignores null, so
        /// the volume controls and multiroom button stay transparent until a real bool arrives.
        /// </summary>
        public static readonly BindableProperty HasMoreProductsOnAccountProperty = BindableProperty.Create(
            nameof(HasMoreProductsOnAccount), typeof(bool?), typeof(PlayerView), null, BindingMode.OneWay,
            propertyChanged: OnHasMoreProductsOnAccountChanged);

        private PlayerSourceView _sourceBar = new();
        private PlayerArtCoverView _artCover = new();
        private PlayerMetaTextView _metaTextBar = new();
        private PlayerActionView _actionView = new();
        private PlayerProgressView _progressBar;
        private PlayerMultiroomButton _multiroomButton = new();
        private PlayerVolumeSlider _volumeSlider;
        private PlayerLegacyVolumeView _legacyVolumeView = new();
        private ContentView _playerVolumeSliderContainer = new();
        private PanGestureRecognizer _panGestureRecognizer = new();
        private PlayerPhoneQueueView _queueView = new();
        private PlayerPhoneMultiroomView _multiroomView;

        /// <summary>
        /// Last four TotalY values of the current pan, newest at index 0; replaced with zeros at
        /// each pan start.
        /// </summary>
        private double[] _panHistory = new double[4];
        private bool _isSwipeEnabled = true;
        private PlayerViewModel _viewModel;

        /// <summary>
        /// Rows kept as fields because the same instances sit in the grid's RowDefinitions, so the
        /// size presets can change heights after the grid is built.
        /// </summary>
        private RowDefinition _coverArtRow = new();
        private RowDefinition _bottomRow = new();
        private RowDefinition _metatextRow = new();
        private RowDefinition _progressBarRow = new();
        private RowDefinition _actionRow = new();
        private RowDefinition _volumeRow = new();
        private RowDefinition _sourceArtCoverSpacing = new();
        private RowDefinition _artCoverMetadataSpacing = new();

        /// <summary>
        /// Makes load and unload idempotent, so repeated calls neither double-subscribe nor rerun
        /// model work.
        /// </summary>
        private bool _playerIsOpen;

        /// <summary>
        /// Order matters: the three children built from sub view models must exist before their
        /// setup steps add them, SetupContainer must run before the others, and
        /// OnAdjustSafeLayoutIfNeeded runs last so its bottom-row height replaces the zero set in
        /// SetupContainer.
        /// </summary>
        public PlayerView(PlayerViewModel model)
        {
            BindingContext = model;

            _viewModel = model;

            Background = RalvinexColors.RalvinexBlack;

            _multiroomView = new PlayerPhoneMultiroomView(model.MultiroomViewModel);
            _volumeSlider = new PlayerVolumeSlider(model.VolumeViewModel);
            _progressBar = new PlayerProgressView(model.ProgressViewModel);
            
            this.SetBinding(HasMoreProductsOnAccountProperty, nameof(PlayerViewModel.HasMoreProductsOnAccount));

            SetupContainer();
            SetupSourceBarLayout();
            SetupCoverArt();
            SetupMetaTextLayout();
            SetupProgressBar();
            SetupActionView();
            SetupMultiroomIcon();
            SetupVolumeBar();
            SetupQueueView();
            SetupMultiroomView();
            OnAdjustSafeLayoutIfNeeded();

            // The same handler serves the view's recognizer and every pan recognizer already on
            // the art cover, so a drag that starts on the cover also moves the player.
            _panGestureRecognizer.PanUpdated += OnPlayerPanned;
            GestureRecognizers.Add(_panGestureRecognizer);

            _artCover.GestureRecognizers.OfType<PanGestureRecognizer>()
                .ForEach(gr => { gr.PanUpdated += OnPlayerPanned; });
        }

        public bool IsSwipeEnabled
        {
            get => _isSwipeEnabled;
            // Disabling removes only the view's own recognizer; the art cover's recognizers stay
            // attached, and OnPlayerPanned returns early instead. Enabling re-adds it only when it
            // is absent, so events are never handled twice.
            set
            {
                if (value)
                {
                    _isSwipeEnabled = true;
                    if (!GestureRecognizers.Contains(_panGestureRecognizer))
                    {
                        GestureRecognizers.Add(_panGestureRecognizer);
                    }
                }
                else
                {
                    _isSwipeEnabled = false;
                    GestureRecognizers.Remove(_panGestureRecognizer);
                }
            }
        }

        public bool? HasMoreProductsOnAccount
        {
            get => (bool?)GetValue(HasMoreProductsOnAccountProperty);
            set => SetValue(HasMoreProductsOnAccountProperty, value);
        }

        /// <summary>
        /// Reacts only to a new positive width; a change in height alone does not rerun the
        /// presets.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // When the width changes, set correct layout based on screen size.
            if (width != _width && width > 0)
            {
                _width = width;

                // Setting the cover row to the full width makes the art area square.
                _coverArtRow.Height = _width;

                // Example: iOS at height 780, or any platform below 600, gets the small preset;
                // Android at 700 gets the medium one; Android at 750 or iOS at 850 keeps the big
                // preset applied by SetupContainer. Nothing here reapplies the big preset.
                if ((height < 800 && DeviceInfo.Platform == DevicePlatform.iOS) || height < 600)
                {
                    SetSmallSize();
                }
                else if (DeviceInfo.Platform == DevicePlatform.Android && height > 599 && height < 740)
                {
                    SetMediumSize();
                }
            }
        }

        /// <summary>
        /// Applies the toolbar height as top padding and the bottom bar height as the last row,
        /// using the Android window values on every platform.
        /// </summary>
        public void OnAdjustSafeLayoutIfNeeded()
        {
            _container.Padding = new Thickness(0, AndroidWindowProperties.ToolbarHeight, 0, 0);
            _bottomRow.Height = AndroidWindowProperties.BottomBarHeightDP;
        }

        /// <summary>
        /// Subscribes to slider changes, starts the model's load work without awaiting it, and
        /// marks the player as open.
        /// </summary>
        public void OnViewLoading()
        {
            if (_playerIsOpen)
            {
                return;
            }
            
            if (_volumeSlider != null)
            {
                _volumeSlider.OnValueChanged += OnVolumeChanged;
            }

            BackgroundTask.RunNonBlocking(_viewModel.OnLoadAsync(), true);
            
            _playerIsOpen = true;
        }

        /// <summary>
        /// Undoes OnViewLoading in mirror order, but only when the player is marked open.
        /// </summary>
        public void OnViewUnloading()
        {
            if (!_playerIsOpen)
            {
                return;
            }
            
            if (_volumeSlider != null)
            {
                _volumeSlider.OnValueChanged -= OnVolumeChanged;
            }

            BackgroundTask.RunNonBlocking(_viewModel.OnUnloadAsync(), true);
            
            _playerIsOpen = false;
        }

        /// <summary>
        /// Layout and fades run on the main thread. A true value puts both volume controls in
        /// column 1 with span 2 - 1 = 1, leaving the 100-wide column 0 to the multiroom button;
        /// false gives column 0 with span 2, the full row.
        /// </summary>
        private static void OnHasMoreProductsOnAccountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PlayerView playerView && newValue is bool hasMoreProducts)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    Grid.SetColumn(playerView._playerVolumeSliderContainer, hasMoreProducts ? 1 : 0);
                    Grid.SetColumnSpan(playerView._playerVolumeSliderContainer, 2 - (hasMoreProducts ? 1 : 0));
                    Grid.SetColumn(playerView._legacyVolumeView, hasMoreProducts ? 1 : 0);
                    Grid.SetColumnSpan(playerView._legacyVolumeView, 2 - (hasMoreProducts ? 1 : 0));

                    if (hasMoreProducts)
                    {
                        // Right padding only, because the left edge now sits beside the multiroom
                        // button.
                        playerView._playerVolumeSliderContainer.Padding = new Thickness(0, 4, 16, 4);

                        var tasks = new List<Task>();

                        // Only the control that matches the volume mode is faded in; the other
                        // is made opaque at once and stays hidden through its IsVisible binding.
                        if (!playerView._viewModel.IsLegacyVolume)
                        {
                            tasks.Add(playerView._playerVolumeSliderContainer.FadeTo(1));
                            playerView._legacyVolumeView.Opacity = 1;
                        }
                        else
                        {
                            tasks.Add(playerView._legacyVolumeView.FadeTo(1));
                            playerView._playerVolumeSliderContainer.Opacity = 1;
                        }

                        // The multiroom button fades in together with the volume control; its
                        // visibility is bound to the same model flag.
                        tasks.Add(playerView._multiroomButton.FadeTo(1));

                        // Awaiting all the tasks at once runs the fades side by side instead of
                        // one after another.
                        await Task.WhenAll(tasks);
                    }
                    else
                    {
                        // With no multiroom button, the slider spans the full width, so it gets
                        // equal side padding.
                        playerView._playerVolumeSliderContainer.Padding = new Thickness(16, 4);

                        if (!playerView._viewModel.IsLegacyVolume)
                        {
                            playerView._legacyVolumeView.Opacity = 1;
                            await playerView._playerVolumeSliderContainer.FadeTo(1);
                        }
                        else
                        {
                            playerView._playerVolumeSliderContainer.Opacity = 1;
                            await playerView._legacyVolumeView.FadeTo(1);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Moves the view down with the finger only while the recent samples show a steady
        /// direction, and decides on release whether to close.
        /// </summary>
        private void OnPlayerPanned(object sender, PanUpdatedEventArgs e)
        {
            // Downward offset, in layout units, beyond which a release closes the player.
            const int testYOffset = 100;
            if (!IsSwipeEnabled)
            {
                return;
            }
            
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Fresh zeros keep a new gesture from being compared with samples from the
                    // last one.
                    _panHistory = new double[4];
                    break;
                case GestureStatus.Running:
                    // Shifts the history one slot toward the end, dropping the oldest value, so
                    // index 0 can take the newest TotalY.
                    Array.ConstrainedCopy(_panHistory, 0, _panHistory, 1, _panHistory.Length - 1);
                    _panHistory[0] = e.TotalY;
                    // Each direction compares samples two apart. Trace: the first Running sample
                    // gives [5,0,0,0], where 5>0 differs from 0>0, so it is skipped; the next
                    // gives [10,5,0,0], where both are true, so it can proceed.
                    bool previousHasNegativeDirection = _panHistory[0] > _panHistory[2];
                    bool currentHasNegativeDirection = _panHistory[1] > _panHistory[3];

                    // A disagreement means the direction just flipped, so the jittery sample is
                    // ignored.
                    if (previousHasNegativeDirection != currentHasNegativeDirection)
                    {
                        break;
                    }
                    
                    // The newest step must continue the trend: with [10,5,0,0] and a rising
                    // TotalY, 10<=5 is false, so the update goes ahead; a newest value of 4 would
                    // stop it.
                    if (previousHasNegativeDirection ? _panHistory[0] <= _panHistory[1] : _panHistory[0] >= _panHistory[1])
                    {
                        break;
                    }

                    // Movement starts only on a mainly downward drag, or goes on once already
                    // moved; clamping to 0 keeps the view from rising above its resting place.
                    if (TranslationY > 0 || e.TotalY > Math.Abs(e.TotalX))
                    {
                        TranslationY = Math.Max(e.TotalY, 0);
                    }

                    break;
                // Any release at or under the threshold, including one with no movement, calls
                // OpenPlayer.
                case GestureStatus.Completed or GestureStatus.Canceled:
                    if (TranslationY > testYOffset)
                    {
                        OverlayView.Instance.ClosePlayer();
                    }
                    else
                    {
                        OverlayView.Instance.OpenPlayer();
                    }

                    break;
            }
        }

        /// <summary>
        /// Slider changes reach the model only while the player is open, because the handler is
        /// attached in OnViewLoading.
        /// </summary>
        private void OnVolumeChanged(object sender, EventArg<int> e)
        {
            _viewModel.OnVolumeThrottler(e.Data);
        }

        private void OnClose()
        {
            OverlayView.Instance.ClosePlayer();
        }

        /// <summary>
        /// Passes the current height to the multiroom view before running the command. The products
        /// are set 300 ms later, or 800 ms later when the model reports fewer than one follower at
        /// the first check.
        /// </summary>
        private async void OnMultiroomIconClicked()
        {
            _multiroomView.SetItemsHeight(this.Height);
            if (_viewModel.MultiRoomCommand.CanExecute(null))
            {
                _viewModel.MultiRoomCommand.Execute(null);
            }

            await Task.Delay(300);
            if (_viewModel.MultiroomViewModel.FollowerCount < 1)
            {
                await Task.Delay(500);
            }

            _multiroomView.SetMultiroomProducts();
        }

        /// <summary>
        /// Default preset, applied once from SetupContainer before the grid rows are assigned.
        /// </summary>
        private void SetBigSize()
        {
            _metatextRow.Height = 56;

            _actionRow.Height = 97;
            _actionView.Margin = new Thickness(0, 8, 0, 24);

            _volumeRow.Height = 78;
            _progressBarRow.Height = 48;

            _sourceArtCoverSpacing.Height = 22;
            _artCoverMetadataSpacing.Height = 11;
        }

        /// <summary>
        /// Shrinks the fixed rows and removes both spacing rows, so the star rows take the space
        /// that is left.
        /// </summary>
        private void SetSmallSize()
        {
            _metatextRow.Height = 32;

            _actionRow.Height = 32;
            _actionView.Margin = new Thickness(0, 0, 0, 0);

            _volumeRow.Height = 56;
            _progressBarRow.Height = 40;

            _sourceArtCoverSpacing.Height = 0;
            _artCoverMetadataSpacing.Height = 0;
        }

        /// <summary>
        /// Removes only the spacing rows and leaves the other heights from the big preset.
        /// </summary>
        private void SetMediumSize()
        {
            _sourceArtCoverSpacing.Height = 0;
            _artCoverMetadataSpacing.Height = 0;
        }

        /// <summary>
        /// Rows by index: 0 top space, 1 spacing, 2 cover, 3 spacing, 4 text, 6 progress, 8
        /// actions, 10 volume, 12 bottom, with star rows at 5, 7, 9 and 11 sharing the leftover
        /// height equally; 13 rows in all, which matches the overlay spans.
        /// </summary>
        private void SetupContainer()
        {
            _container.RowSpacing = 0;

            SetBigSize();

            // Zero only for now; OnAdjustSafeLayoutIfNeeded sets the real height at the end of the
            // constructor.
            _bottomRow.Height = 0;

            // Column 0 is a fixed 100 for the multiroom button; column 1 takes the rest.
            _container.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition() { Width = 100 },
                new ColumnDefinition() { Width = GridLength.Star },
            };
            _container.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition() { Height = 40 }, // Top space
                _sourceArtCoverSpacing,
                _coverArtRow,
                _artCoverMetadataSpacing,
                _metatextRow,
                new RowDefinition() { Height = GridLength.Star },
                _progressBarRow,
                new RowDefinition() { Height = GridLength.Star },
                _actionRow,
                new RowDefinition() { Height = GridLength.Star },
                _volumeRow,
                new RowDefinition() { Height = GridLength.Star },
                _bottomRow,
            };

            Content = _container;
        }

        private void SetupSourceBarLayout()
        {
            _sourceBar.OpenSourceSelectCommand = _viewModel.OpenSourceCommand;
            _sourceBar.StandbyCommand = _viewModel.StandbyCommand;

            _sourceBar.Margin = new Thickness(0, 12, 0, 0);
            _sourceBar.SetBinding(PlayerSourceView.SourceTypeProperty, nameof(_viewModel.SourceType));
            _sourceBar.SetBinding(PlayerSourceView.SourceNameProperty, nameof(_viewModel.SourceName));
            _sourceBar.SetBinding(PlayerSourceView.HasMoreSourcesProperty, nameof(_viewModel.HasMoreSources));
            _sourceBar.SetBinding(PlayerSourceView.SupportsStandbyProperty, nameof(_viewModel.SupportsStandby));
            // The close button takes the same overlay close path as a long downward swipe.
            _sourceBar.OnCloseCommand = new RelayCommand(OnClose);

            // Row 0, spanning both columns, inside the fixed 40-high top row.
            _container.AddWithSpan(_sourceBar, 0, 0, 1, 2);
        }

        private void SetupCoverArt()
        {
            _artCover.Margin = new Thickness(16);
            _artCover.SetBinding(PlayerArtCoverView.TrackViewModelProperty, nameof(_viewModel.TrackMetadata));
            _artCover.SetBinding(PlayerArtCoverView.SupportsQueueProperty, nameof(_viewModel.SupportsQueue));
            _artCover.SetBinding(PlayerArtCoverView.QueueListProperty, nameof(_viewModel.TrackQueue));
            _artCover.SetBinding(PlayerArtCoverView.VolumeViewModelProperty, nameof(_viewModel.VolumeViewModel));
            _artCover.SetBinding(PlayerArtCoverView.ProgressViewModelProperty, nameof(_viewModel.ProgressViewModel));
            _artCover.SetBinding(PlayerArtCoverView.NextEnabledProperty, nameof(_viewModel.EnableNextCommand));
            _artCover.SetBinding(PlayerArtCoverView.PrevEnabledProperty, nameof(_viewModel.EnablePrevCommand));
            _artCover.SetBinding(PlayerArtCoverView.IsPlayingProperty, nameof(_viewModel.Playing));
            _artCover.NextCommand = _viewModel.NextCommand;
            _artCover.PrevCommand = _viewModel.PrevCommand;

            _container.AddWithSpan(_artCover, 2, 0, 1, 2);
        }

        private void SetupMetaTextLayout()
        {
            _metaTextBar.SetBinding(PlayerMetaTextView.TrackViewModelProperty, nameof(_viewModel.TrackMetadata));
            // Two-way, so a queue toggle in the text bar reaches the model, and through the queue
            // view's own two-way binding it shows or hides the queue panel.
            _metaTextBar.SetBinding(PlayerMetaTextView.QueueVisibleProperty, nameof(_viewModel.QueueVisible), BindingMode.TwoWay);
            _metaTextBar.SetBinding(PlayerMetaTextView.SourceHaveFavouriteProperty, nameof(_viewModel.SupportsFavourite));
            _metaTextBar.SetBinding(PlayerMetaTextView.SourceHaveQueueProperty, nameof(_viewModel.SupportsQueue));
            _metaTextBar.SetBinding(PlayerMetaTextView.IsFavouriteProperty, nameof(_viewModel.IsFavourite), BindingMode.TwoWay);
            _metaTextBar.SetBinding(PlayerMetaTextView.ProductHasCDChangerProperty, nameof(_viewModel.HasCDChanger));
            _metaTextBar.CDChangerCommand = _viewModel.CDChangerSheetCommand;
            
            _container.AddWithSpan(_metaTextBar, 4, 0, 1, 2);
        }

        private void SetupProgressBar()
        {
            _container.AddWithSpan(_progressBar, 6, 0, 1, 2);
        }

        private void SetupActionView()
        {
            _actionView.PlayPauseCommand = _viewModel.PlayPauseStopCommand;
            _actionView.NextCommand = _viewModel.NextCommand;
            _actionView.PrevCommand = _viewModel.PrevOrReplayCommand;
            _actionView.SetBinding(PlayerActionView.IsPlayingProperty, nameof(_viewModel.Playing));

            _container.AddWithSpan(_actionView, 8, 0, 1, 2);
        }

        private void SetupVolumeBar()
        {
            // Starts transparent so the HasMoreProductsOnAccount handler can fade it in; the
            // inverted binding means exactly one of the two volume controls is visible for a given
            // IsLegacyVolume.
            _playerVolumeSliderContainer.Opacity = 0;
            _playerVolumeSliderContainer.SetBinding(IsVisibleProperty,
                new Binding(nameof(_viewModel.IsLegacyVolume), BindingMode.Default,
                    new InvertedBoolConverter()));
            _playerVolumeSliderContainer.Content = _volumeSlider;
            
            _legacyVolumeView.Opacity = 0;
            _legacyVolumeView.SetBinding(IsVisibleProperty, nameof(_viewModel.IsLegacyVolume));
            _legacyVolumeView.VolumeDownCommand = _viewModel.LegacyVolumeDown;
            _legacyVolumeView.VolumeUpCommand = _viewModel.LegacyVolumeUp;

            // Grid.Add takes the column before the row, so both controls share column 1 of row 10
            // until the handler moves them.
            _container.Add(_playerVolumeSliderContainer, 1, 10);
            _container.Add(_legacyVolumeView, 1, 10);
        }

        private void SetupMultiroomIcon()
        {
            _multiroomButton.SetBinding(PlayerMultiroomButton.CanMultiroomProperty, nameof(_viewModel.CanMultiroom));
            // Visibility follows the same model flag that drives the volume layout handler.
            _multiroomButton.SetBinding(IsVisibleProperty, nameof(_viewModel.HasMoreProductsOnAccount));
            _multiroomButton.SetBinding(PlayerMultiroomButton.ProductInfoProperty, nameof(_viewModel.ProductInfo));
            _multiroomButton.SetBinding(PlayerMultiroomButton.IsMultiroomProperty, nameof(_viewModel.IsMultiroom));
            _multiroomButton.SetDescription("Dranolor Multiroom");
            _multiroomButton.SetAccessibilityRole(AccessibilityViewType.Button);
            _multiroomButton.ClickCommand = new RelayCommand(OnMultiroomIconClicked);
            // Transparent until the handler fades it in along with the volume control.
            _multiroomButton.Opacity = 0;

            // left side
            _container.Add(_multiroomButton, 0, 10);
        }

        private void SetupQueueView()
        {
            _queueView.SetBinding(PlayerPhoneQueueView.VisibleProperty, nameof(_viewModel.QueueVisible), BindingMode.TwoWay);
            _queueView.SetBinding(PlayerPhoneQueueView.QueueListProperty, nameof(_viewModel.TrackQueue));
            _queueView.SetBinding(PlayerPhoneQueueView.IsShuffleProperty, nameof(_viewModel.Shuffle), BindingMode.TwoWay);
            _queueView.SetBinding(PlayerPhoneQueueView.IsRepeatProperty, nameof(_viewModel.Repeat), BindingMode.TwoWay);
            _queueView.SetBinding(PlayerPhoneQueueView.CurrentIndexProperty, nameof(_viewModel.CurrentTrackIndex));
            _queueView.SetBinding(PlayerPhoneQueueView.IsFavouriteProperty, nameof(_viewModel.IsFavourite), BindingMode.TwoWay);
            _queueView.SetBinding(PlayerPhoneQueueView.TrackViewModelProperty, nameof(_viewModel.TrackMetadata));
            _queueView.SetBinding(PlayerPhoneQueueView.SettingsButtonViewModelProperty, nameof(_viewModel.SettingsIconButtonViewModel));
            _queueView.RepeatCommand = _viewModel.RepeatCommand;
            _queueView.ShuffleCommand = _viewModel.ShuffleCommand;
            // Spans all 13 rows and both columns, and is added after the row content so it draws
            // above it.
            _container.AddWithSpan(_queueView, 0, 0, 13, 2);
        }
        
        private void SetupMultiroomView()
        {
            // Added last, so it draws above the queue panel as well as the row content.
            _container.AddWithSpan(_multiroomView, 0, 0, 13, 2);
        }
    }
}
