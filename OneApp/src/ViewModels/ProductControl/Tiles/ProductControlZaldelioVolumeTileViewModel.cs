/*
 * Drives a volume tile with a slider for the product's player volume. The slider sends values
 * through a throttling executor, which calls SetPlayerVolume. Volume changes from the product are
 * observed on the main context and update the slider. For products that support BNR, the active
 * and secondary sources are also observed, and the tile is disabled while a PowerLink source
 * plays. Subscriptions made in OnLoad are kept in a list and disposed in OnUnload.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.ViewModels.Player;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlZaldelioVolumeTileViewModel : ProductControlTileBaseViewModel
{
    /// <summary>
    /// Filled by OnLoad and emptied by OnUnload; every entry is disposed there.
    /// </summary>
    private readonly List<IDisposable> _subscriptions = new();
    /// <summary>
    /// The last known active source type; SecondarySourceChanged reads it to decide whether a
    /// secondary source change may affect IsEnabled.
    /// </summary>
    private SourceType? _activeSourceType = null;

    #region Constructor
    public ProductControlZaldelioVolumeTileViewModel(IProduct product, int columns = 4) : base(product, columns)
    {
        // Starts from the product's current min, max and current volume; later values arrive
        // through HandleVolumeChanged.
        _volumeViewModel = new(this.Product.Volume.CurrentMinVolume, this.Product.Volume.CurrentMaxVolume, this.Product.Volume.CurrentVolume)
        {
            UpdateOnSlide = true,
            IsMultiroom = false
        };

        // Slider values passed to OnVolumeThrottler are sent to the device by
        // OnVolumeSliderChanged through this executor, created with 250 and two false flags.
        _volumeThrottler = new ThrottlingExecutor<int>(OnVolumeSliderChanged, 250, false, false);
    }
    #endregion

    #region Properties
    /// <summary>
    /// The player volume slider view model.
    /// </summary>
    private PlayerVolumeSliderViewModel _volumeViewModel;
    /// <summary>
    /// The player volume slider view model.
    /// </summary>
    public PlayerVolumeSliderViewModel VolumeViewModel
    {
        get { return _volumeViewModel; }
        set { Set(ref _volumeViewModel, value); }
    }

    /// <summary>
    /// The volume throttler. Used to se the player volume.
    /// </summary>
    private ThrottlingExecutor<int> _volumeThrottler;
    #endregion

    #region Public methods
    /// <summary>
    /// This is async void: subscriptions for sources are added only after the source sync awaits
    /// finish, and base.OnLoad runs after them.
    /// </summary>
    public override async void OnLoad()
    {
        var p = Product;

        //Get the player volume from the product and update.
        var volume = p.Volume;
        var volumeObs = volume.VolumeObservable;
        if (volumeObs != null)
        {
            // Observed on the main context because the handler writes a bound slider value.
            _subscriptions.Add(volumeObs.ObserveOn(UiContext.MainContext).GuardedSubscribe(HandleVolumeChanged));
        }

        if (this.Product.ProductType.Capabilities.BnrCapabilities.SupportsBnr == true)
        {
            var sources = Product.Sources;
            // Sources are synchronized and the active source read before subscribing, so the
            // observables hold current data.
            await sources.SynchronizeSourcesFromProductAsync();
            await sources.GetActiveSourceAsync();
            if (sources is { ActiveSourceObservable: not null })
            {
                _subscriptions.Add(sources.ActiveSourceObservable.ObserveOn(UiContext.MainContext).GuardedSubscribe(ActiveSourceChanged));
            }

            if (sources is { SecondarySourceObservable: not null })
            {
                _subscriptions.Add(sources.SecondarySourceObservable.ObserveOn(UiContext.MainContext).GuardedSubscribe(SecondarySourceChanged));
            }
        }

        // The volume read is not awaited; its result is expected to arrive through the volume
        // observable subscribed above.
        BackgroundTask.RunNonBlocking(volume.GetPlayerVolumeAsync(), true);

        base.OnLoad();
    }

    public override void OnUnload()
    {
        // Entries are disposed and the list is cleared, so a later OnLoad starts with an empty
        // list.
        foreach (var subscription in _subscriptions)
        {
            subscription?.Dispose();
        }
        _subscriptions.Clear();

        base.OnUnload();
    }

    /// <summary>
    /// Called for slider movement; the device is updated through the throttler instead of on every
    /// value.
    /// </summary>
    public void OnVolumeThrottler(int volume)
    {
        _volumeThrottler.ChangeValue(volume);
    }
    #endregion

    #region Private methods
    private void HandleVolumeChanged(VolumeData eArgs)
    {
        VolumeViewModel.Value = eArgs.Volume.Current;
    }
    private void OnVolumeSliderChanged(int volume)
    {
        Product.Volume.SetPlayerVolume(volume, VolumeAdjustmentOrigin.TileSlider);
    }

    /// <summary>
    /// Active source changed.
    /// </summary>
    /// <param name="playbackObservation">The playback observation.</param>
    private void ActiveSourceChanged(Observation<Source> playbackObservation)
    {
        // Failed or null observations are ignored, so IsEnabled keeps its last value.
        if (playbackObservation?.IsSuccessful != true)
        {
            return;
        }

        _activeSourceType = playbackObservation.Result?.SourceType;
        // A null result or source type makes the comparison false, so the tile is disabled; for
        // example, a successful observation with no result sets IsEnabled to false.
        IsEnabled = playbackObservation?.Result?.SourceType.IsPowerLink() == false;
    }

    /// <summary>
    /// Secondary source changed.
    /// </summary>
    /// <param name="obj">The obj.</param>
    private void SecondarySourceChanged(Observation<Source> obj)
    {
        if (obj?.IsSuccessful != true)
        {
            return;
        }

        // Ignored only when the active type is known and not music; a null active type gives null
        // == false, which is false, so the update continues.
        if (_activeSourceType?.IsMusic() == false)
        {
            return;
        }

        // As with the active source, a PowerLink secondary source or a missing result disables the
        // tile.
        IsEnabled = obj?.Result?.SourceType.IsPowerLink() == false;
    }
    #endregion
}
