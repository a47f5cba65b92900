/*
 * Lets a track's metadata remove itself from the selected product's play queue or start its own
 * playback, using manager services resolved once in the static constructor. Removal prefers the
 * playback node and falls back to the queue item id.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Extensions.Music;

/// <summary>
/// Extension methods for the <see cref="PlayerTrackMetadata"/> class.
/// </summary>
public static class PlayerTrackMetadataExtensions
{
    /// <summary>
    /// The Lazy wrappers hold the managers, which are created only when Value is first read.
    /// </summary>
    private static readonly Lazy<IProductManager> _productManager;
    private static readonly Lazy<IPlayerManager> _playerManager;

    static PlayerTrackMetadataExtensions()
    {
        _productManager = ServiceHelper.GetService<Lazy<IProductManager>>();
        _playerManager = ServiceHelper.GetService<Lazy<IPlayerManager>>();
    }

    /// <summary>
    /// Removes the playback node asynchronously.
    /// </summary>
    /// <param name="metadata">The metadata.</param>
    public static async Task RemoveFromQueueAsync(this PlayerTrackMetadata metadata)
    {
        if (metadata.CurrentPlaybackNode != null)
        {
            // A missing selected product or play queue gives a completed task, so the await
            // finishes without doing anything.
            await (_productManager.Value.SelectedProduct?.PlayQueue?.RemoveTrackAsync(metadata.CurrentPlaybackNode) ?? Task.CompletedTask);
        }
        else if (metadata.PlayQueueItemId != null)
        {
            await (_productManager.Value.SelectedProduct?.PlayQueue?.RemoveTrackAsync(metadata.PlayQueueItemId) ?? Task.CompletedTask);
        }
    }

    /// <summary>
    /// Starts playing the track.
    /// </summary>
    /// <param name="metadata">The metadata.</param>
    public static void StartPlaying(this PlayerTrackMetadata metadata)
    {
        if (metadata.PlayQueueItemId is not null)
        {
            // When the queue item id is null, no play call is made.
            _playerManager.Value?.Play(metadata.PlayQueueItemId);
        }
    }
}
