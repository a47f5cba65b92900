/*
 * Backs the mini player. It shows the selected product's artist, track, cover image and play
 * state, and offers play/pause, next, previous and a multiroom sheet. When the selected product
 * changes, the playback subscriptions of the previous product are disposed. Subscriptions to the
 * new product's metadata and state are then kept in the disposables list, and the current values
 * are applied at once. Multiroom availability comes from the player manager's capabilities,
 * independent of product changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Interfaces;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;
using OneApp.Strings;
using OneApp.Core.Models;

namespace OneApp.ViewModels.MasterPageComponents;

internal class MiniPlayerViewModel : ViewModelBase
{
    private readonly ISheetManager _sheetManager;

    private bool _isPlaying;
    private bool _productSupportsMultiroom;
    private string _coverImageUrl = string.Empty;

    private IProduct _product;
    /// <summary>
    /// Holds only the subscriptions of the current product. It is emptied on every product change.
    /// </summary>
    private List<IDisposable> disposables = new ();

    public MiniPlayerViewModel(IProductManager productManager, IPlayerManager playerManager, ISheetManager sheetManager)
    {
        _sheetManager = sheetManager;
        // With no selected product at construction nothing is applied. The labels and cover keep
        // their defaults until a product is selected.
        if (productManager.SelectedProduct != null)
        {
            OnSelectedProductChanged(this, new EventArg<IProduct>(productManager.SelectedProduct));
        }

        playerManager.CapabilitiesBehavior.Subscribe(OnCapabilitiesChanged);
        productManager.SelectedProductChanged += OnSelectedProductChanged;

        PlayPauseCommand = new Command(OnPlayPause);
        MultiroomCommand = new Command(OnMultiroom);
    }

    public LabelViewModel ArtistLabel { get; } = new LabelViewModel(true);

    public LabelViewModel TrackLabel { get; } = new LabelViewModel(true);

    public string CoverImageUrl
    {
        get => _coverImageUrl;
        set => Set(ref _coverImageUrl, value);
    }

    public bool IsPlaying
    {
        get => _isPlaying;
        set => Set(ref _isPlaying, value);
    }

    public bool ProductSupportsMultiroom
    {
        get => _productSupportsMultiroom;
        set => Set(ref _productSupportsMultiroom, value);
    }

    public ICommand PlayPauseCommand { get; }

    public ICommand MultiroomCommand { get; }

    public void GoBack()
    {
        // Does nothing when there is no product or the product has no NewPlayback.
        _product?.NewPlayback?.PlayPrevious();
    }

    public void GoForward()
    {
        _product?.NewPlayback?.PlayNext();
    }

    private void OnCapabilitiesChanged(SourceCapabilitiesBase capabilities)
    {
        ProductSupportsMultiroom = capabilities.CanMultiroom;
    }

    private void OnSelectedProductChanged(object sender, EventArg<IProduct> e)
    {
        // Old subscriptions are disposed before the new product is stored, so callbacks from a
        // previous product stop updating this view model.
        foreach (var disposable in disposables)
        {
            disposable.Dispose();
        }

        disposables.Clear();

        _product = e.Data;
        // A product without NewPlayback gets no subscriptions but still passes through
        // SetInitialState, which resets the display.
        if (_product?.NewPlayback != null)
        {
            disposables.Add(_product.NewPlayback.PlaybackMetadataBehavior.Subscribe(OnPlaybackMetadata));
            disposables.Add(_product.NewPlayback.PlaybackStateBehavior.Subscribe(OnPlaybackState));
        }

        SetInitialState();
    }

    private void SetInitialState()
    {
        // Without playback the state falls back to Unknown, which makes IsPlaying false. Metadata
        // falls back to an empty PlayerTrackMetadata, which clears the labels.
        var state = _product?.NewPlayback?.PlaybackStateBehavior.Value ?? PlaybackState.Unknown;
        OnPlaybackState(state);

        var metadata = _product?.NewPlayback?.PlaybackMetadataBehavior.Value ?? new PlayerTrackMetadata();
        OnPlaybackMetadata(metadata);
    }

    private void OnPlaybackState(PlaybackState state)
    {
        // Buffering counts as playing, so the button keeps its playing look while audio loads.
        IsPlaying = (state == PlaybackState.Play || state == PlaybackState.Buffering);
    }

    private void OnPlaybackMetadata(PlayerTrackMetadata metadata)
    {
        ArtistLabel.Text = metadata?.ArtistName ?? string.Empty;
        TrackLabel.Text = metadata?.TrackName ?? string.Empty;
        // Unlike the labels, the cover URL gets no empty-string fallback and can become null.
        CoverImageUrl = metadata?.CoverImageUrl;
    }

    /// <summary>
    /// The object parameter matches the Command constructor that passes a command parameter. The
    /// parameter is ignored.
    /// </summary>
    private void OnPlayPause(object obj)
    {
        _product?.NewPlayback?.PlayOrPause();
    }

    private void OnMultiroom()
    {
        _sheetManager.DisplayMultiroomSheet();
    }
}
