/*
 * Remote control commands for the selected product. Volume up and down run as continuous
 * operations, started and stopped through the continuous command manager, while mute and playback
 * commands go straight to the product. The product is read from the product manager at each use,
 * and every product call is null-conditional, so commands do nothing when no product, volume or
 * playback is present. While loaded, the view model follows the product's volume stream on the UI
 * context to keep the muted flag in step.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Sound;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Remote
{
    public class RemotePlayControlsViewModel : RemoteBaseViewModel
    {
        private const string JabberIdKey = "JabberIdKey";
        /// <summary>
        /// Holds the subscriptions made in OnLoadAsync; OnUnloadAsync disposes and empties the list
        /// so each load starts with none.
        /// </summary>
        private readonly IList<IDisposable> _subscriptionDisposables = new List<IDisposable>();
        private readonly IContinuousCommandManager _continuousCommandManager;
        private bool _speakerVolumeMuted;

        private IProductManager _productManager;

        public RemotePlayControlsViewModel(IProductManager productManager, IContinuousCommandManager continuousCommandManager)
            : base()
        {
            _productManager = productManager.ThrowIfParameterIsNull(nameof(productManager));
            _continuousCommandManager = continuousCommandManager.ThrowIfParameterIsNull(nameof(continuousCommandManager));

            // Volume
            StartVolumeUpCommand = new RelayCommand(StartVolumeUp);
            // Both stop commands call the same method, so releasing either button stops whichever
            // continuous operation the manager is running.
            StopVolumeUpCommand = new RelayCommand(StopCurrentOperation);
            StartVolumeDownCommand = new RelayCommand(StartVolumeDown);
            StopVolumeDownCommand = new RelayCommand(StopCurrentOperation);
            ToggleMuteCommand = new RelayCommand<bool>(SendMuteVolume);

            // Player commands
            ChannelUpCommand = new RelayCommand(ChannelUp);
            ChannelDownCommand = new RelayCommand(ChannelDown);
            WindCommand = new RelayCommand(Wind);
            RewindCommand = new RelayCommand(Rewind);
            PlayCommand = new RelayCommand(Play);
            PauseCommand = new RelayCommand(Pause);
        }

        public RelayCommand StartVolumeUpCommand { get; }
        public RelayCommand StopVolumeUpCommand { get; }
        public RelayCommand StartVolumeDownCommand { get; }
        public RelayCommand StopVolumeDownCommand { get; }
        public RelayCommand<bool> ToggleMuteCommand { get; }
        public RelayCommand ChannelUpCommand { get; }
        public RelayCommand ChannelDownCommand { get; }
        public RelayCommand WindCommand { get; }
        public RelayCommand RewindCommand { get; }
        public RelayCommand PlayCommand { get; }
        public RelayCommand PauseCommand { get; }

        /// <summary>
        /// Not cached: each command and the load step see whichever product is selected at that
        /// moment.
        /// </summary>
        public IProduct SelectedProduct => _productManager?.SelectedProduct;

        public bool SpeakerVolumeMuted
        {
            get => _speakerVolumeMuted;
            set => Set(ref _speakerVolumeMuted, value);
        }

        protected override Task OnLoadAsync()
        {
            // Subscribes only if the stream exists at load time; a product selected later is not
            // followed until the next load.
            if (SelectedProduct?.Volume?.VolumeObservable != null)
            {
                _subscriptionDisposables.Add(SelectedProduct.Volume.VolumeObservable
                    .ObserveOn(UiContext.MainContext)
                    .GuardedSubscribe(HandleVolumeChanged));
            }

            return base.OnLoadAsync();
        }

        protected override Task OnUnloadAsync()
        {
            foreach (IDisposable subscriptionDisposable in _subscriptionDisposables)
            {
                subscriptionDisposable?.Dispose();
            }
            // Clearing after disposing keeps a later unload from disposing the same subscriptions
            // twice.
            _subscriptionDisposables.Clear();

            return base.OnUnloadAsync();
        }

        private async void StartVolumeUp()
        {
            await _continuousCommandManager.StartVolumeUpAsync();
        }

        private async void StartVolumeDown()
        {
            await _continuousCommandManager.StartVolumeDownAsync();
        }

        private void StopCurrentOperation()
        {
            _continuousCommandManager.StopCurrentOperation();
        }

        private void SendMuteVolume(bool mute)
        {
            SpeakerVolumeMuted = mute;

            SelectedProduct?.Volume?.SetPlayerVolumeMuted(!SpeakerVolumeMuted, VolumeAdjustmentOrigin.Remote);
        }

        private void ChannelUp()
        {
            SelectedProduct?.Playback?.ChangeChannelUp();
        }

        private void ChannelDown()
        {
            SelectedProduct?.Playback?.ChangeChannelDown();
        }

        private void Wind()
        {
            SelectedProduct?.Playback?.Wind();
        }

        private void Rewind()
        {
            SelectedProduct?.Playback?.Rewind();
        }

        private void Play()
        {
            SelectedProduct?.Playback?.Play();
        }

        private void Pause()
        {
            SelectedProduct?.Playback?.Pause();
        }

        private void HandleVolumeChanged(VolumeData eArgs)
        {
            // Ignores events with no data and events from the Touch or LeverPlusMinus origins; any
            // other origin, such as Remote, copies VolumeMuted. Example: Origin Touch with
            // VolumeMuted true leaves the flag as it was.
            if (eArgs is null or { Origin: VolumeAdjustmentOrigin.Touch or VolumeAdjustmentOrigin.LeverPlusMinus })
            {
                return;
            }

            SpeakerVolumeMuted = eArgs.VolumeMuted;
        }
    }
}
