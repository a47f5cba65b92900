/*
 * Keeps the IsHighlighted and IsPlaying flags of a list's items in step with the selected
 * product's playback. Load reads the current state once, subscribes to the product's metadata and
 * playback-state streams on the UI context, and attaches to product changes whether or not a
 * product is selected. A product change unloads, reloads and determines the state again. Each
 * update uses one content id: the item with that id is highlighted, and also marked playing when
 * the state is Playing, while every other item has both flags cleared. Missing metadata clears
 * both flags on all items.
 */
using OneApp.Controls.ViewModels.Media;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Factories.Media;

/// <summary>
/// Determines content item state(playing) in the "My Radio" screen container
/// </summary>
public class RadioOverviewContentPlaybackStateDeterminator
{
    private readonly IAppManagers _appManagers;

    /// <summary>
    /// The collection is enumerated afresh on every update, and only MediaListItemCellViewModelBase
    /// items are changed.
    /// </summary>
    private readonly IEnumerable<IMediaDetailsItem> _collectionVM;

    /// <summary>
    /// Holds the two stream subscriptions for the current product. Unload disposes them and empties
    /// the list.
    /// </summary>
    private readonly List<IDisposable> _subscriptionDisposables = new();

    public RadioOverviewContentPlaybackStateDeterminator(IAppManagers appManagers, IEnumerable<IMediaDetailsItem> collectionVM)
    {
        _appManagers = appManagers;
        _collectionVM = collectionVM;
        Load();
    }


    /// <summary>
    /// Subscribes to the playback streams only when a speaker is selected; the product-change
    /// handler is attached either way, so the list follows a later selection.
    /// </summary>
    public void Load()
    {
        var product = _appManagers.ProductManager.SelectedProduct;
        if (product != null)
        {
            DeterminePlayStateForCurrentProduct();
            _subscriptionDisposables.Add(product.NewPlayback.PlaybackMetadataBehavior
                .ObserveOn(UiContext.MainContext)
                .GuardedSubscribe(MetadataChanged));
            _subscriptionDisposables.Add(product.NewPlayback.PlaybackStateBehavior
                .ObserveOn(UiContext.MainContext)
                .GuardedSubscribe(PlaybackStateChanged));
        }

        _appManagers.ProductManager.SelectedProductChanged += ProductManager_SelectedProductChanged;
    }

    /// <summary>
    /// Requests the current playback state for the currently selected product and determines the track or station playing state
    /// </summary>
    public void DeterminePlayStateForCurrentProduct(PlaybackState playbackState = PlaybackState.Playing)
    {
        var product = _appManagers.ProductManager.SelectedProduct;
        if (product != null)
        {
            // Uses the stream's current value. A null behavior or a null value leads to both flags
            // being cleared on every item.
            DetermineContentPlayState(product.NewPlayback.PlaybackMetadataBehavior?.Value, playbackState);
        }
    }

    public void Unload()
    {
        foreach (var subscriptionDisposable in _subscriptionDisposables)
        {
            subscriptionDisposable?.Dispose();
        }

        _subscriptionDisposables.Clear();
        // Detaching here keeps the handler attached only once, since Load always adds it again.
        _appManagers.ProductManager.SelectedProductChanged -= ProductManager_SelectedProductChanged;
    }

    public void OnTrackStateChanged(string contentItemId, bool isPlaying)
    {
        if (!string.IsNullOrEmpty(contentItemId))
        {
            foreach (var item in _collectionVM)
            {
                if (item is MediaListItemCellViewModelBase mediaListItemCellViewModelMediaListItemCellViewModelBase)
                {
                    // Example: for id "b" over items a, b and c with isPlaying false, b is
                    // highlighted but not playing, and a and c have both flags set to false.
                    mediaListItemCellViewModelMediaListItemCellViewModelBase.IsHighlighted =
                        mediaListItemCellViewModelMediaListItemCellViewModelBase.Id == contentItemId;

                    mediaListItemCellViewModelMediaListItemCellViewModelBase.IsPlaying =
                        isPlaying && mediaListItemCellViewModelMediaListItemCellViewModelBase.Id == contentItemId;
                }
            }
        }
        else
        {
            // An empty or null id keeps the current highlight but clears every playing flag.
            ClearItems(false, true);
        }
    }

    private void ProductManager_SelectedProductChanged(object sender, Core.Events.EventArg<IProduct> e)
    {
        Unload();
        Load();
        DeterminePlayStateForCurrentProduct();
    }

    private void DetermineContentPlayState(PlayerTrackMetadata playbackMetadata, PlaybackState playbackState = PlaybackState.Playing)
    {
        if (playbackMetadata != null)
        {
            var isPlaying = playbackState == PlaybackState.Playing;
            var contentItemId = playbackMetadata.Id;
            OnTrackStateChanged(contentItemId, isPlaying);
        }
        else
            ClearItems(true, true);
    }

    private void ClearItems(bool clearHighlighted = true, bool clearPlayState = true)
    {
        // Passing false for both arguments makes this a no-op.
        if (!clearHighlighted && !clearPlayState)
            return;

        foreach (var item in _collectionVM)
        {
            if (item is MediaListItemCellViewModelBase mediaListItemCellViewModelMediaListItemCellViewModelBase)
            {
                if (clearHighlighted)
                {
                    mediaListItemCellViewModelMediaListItemCellViewModelBase.IsHighlighted = false;
                }

                if (clearPlayState)
                {
                    mediaListItemCellViewModelMediaListItemCellViewModelBase.IsPlaying = false;
                }
            }
        }
    }
    private void MetadataChanged(PlayerTrackMetadata playbackMetadata)
    {
        // A metadata change is always treated as Playing. The real state arrives separately
        // through PlaybackStateChanged.
        DetermineContentPlayState(playbackMetadata, PlaybackState.Playing);
    }

    private void PlaybackStateChanged(PlaybackState state)
    {
        // The state event carries no metadata, so the current metadata is read again from the
        // selected product.
        DeterminePlayStateForCurrentProduct(state);
    }

}
