/*
 * Wraps a play queue item as a playback node and, for expandable items, flattens the item's paged
 * sub-item list into SubItems. ExpandAsync fetches the first page, sizes SubItems from its Total,
 * records its StartOffset and stores the page. It then walks forward with ExpandNextAsync and, if
 * that ends normally, backward with ExpandPrevAsync. SavePage places each page's items by offset
 * and makes this node their parent. A page whose StartOffset differs from the first page's means
 * the device queue changed, and the whole expansion starts over.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Extensions;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;

namespace OneApp.Dratedex.Models.Playback;

public class BnrPlaybackNode(PlayQueueItem playQueueItem, BnrPlaybackNode? parentNode = null) : PlaybackNode(playQueueItem.Id, playQueueItem.ToPlaybackNodeType(), playQueueItem.ConstructDisplayName())
{
    private static readonly ILogger _sLogger = LoggerFactory.CreateLogger(nameof(BnrPlaybackNode));
    /// <summary>
    /// StartOffset of the first page fetched; every later page must report the same value or the
    /// expansion is restarted.
    /// </summary>
    private int _originStartOffset;
    /// <summary>
    /// Retry budget for empty mood wheel pages; as a field it is shared by recursive ExpandAsync
    /// calls and never reset, so a node retries at most 30 times.
    /// </summary>
    private int _expandRetriesRemaining = 30;

    public PlayQueueItem PlayQueueItem { get; } = playQueueItem;

    public BnrPlaybackNode[]? SubItems { get; private set; }

    private bool IsExpandable => PlayQueueItem is ExpandablePlayQueueItem;

    private BnrPlaybackNode? ParentNode { get; } = parentNode;

    public override Metadata? BuildMetadata()
    {
        return Helpers.MetadataConverter.From(PlayQueueItem);
    }

    public async Task ExpandAsync()
    {
        if (!IsExpandable)
        {
            // A plain item expands to a one-element list holding itself, so callers can treat
            // every node alike.
            SubItems = [this];
            return;
        }

        BnrRequest<PlayQueue>? request = (PlayQueueItem as ExpandablePlayQueueItem)?.BuildGetSubItemsRequest();
        if (request is null)
        {
            // If the expandable item builds no request, SubItems is left as it was.
            return;
        }

        BnrResponse<PlayQueue> response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _sLogger.Info($"Unable to request subitems for node [{PlayQueueItem?.Id}], Error:{response?.Error.ToLogString()}");
            return;
        }

        PlayQueue originPage = response.Body();
        _sLogger.Debug(() => $"Expanded {originPage?.Count} subitems for page with offset {originPage?.Offset} of node [{PlayQueueItem?.Id}]");

        // Handle MoodWheelItem expansion - Expanding the first expand attempts often starts with 0 subitems
        if (originPage.Count == 0 && PlayQueueItem is PlayQueueMoodWheelItem && _expandRetriesRemaining-- > 0)
        {
            _sLogger?.Info($"MoodWheelItem empty - restarting expand process for node [{PlayQueueItem?.Id}]");
            // Waits 100 ms before asking again; the post-decrement lets values 30 down to 1 pass,
            // so after 30 empty pages the empty page falls through to the normal path.
            await Task.Delay(100);
            await ExpandAsync();

            return;
        }

        // Slots are filled as pages arrive; positions no page covers stay null.
        SubItems = new BnrPlaybackNode[originPage.Total];
        _originStartOffset = originPage.StartOffset;
        SavePage(originPage);

        // Both helpers return true when paging stopped normally (no further request, or a failed
        // request) and false on a StartOffset mismatch, so the backward walk only runs after a
        // clean forward walk.
        bool restarted = await ExpandNextAsync(originPage);
        if (restarted)
        {
            restarted = await ExpandPrevAsync(originPage);
        }

        // Device refreshed, and our expand attempt is referencing an item that no longer
        // exists - Restart expand process
        if (!restarted)
        {
            _sLogger?.Info($"Queue item change detected - restarting expand process for node [{PlayQueueItem?.Id}]");
            await ExpandAsync();
        }
    }

    private async Task<bool> ExpandNextAsync(PlayQueue page)
    {
        BnrRequest<PlayQueue>? request = page?.BuildGetNextBatchRequest();
        if (request is null)
        {
            return true;
        }

        BnrResponse<PlayQueue> response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _sLogger?.Info($"Failed to request for expandNext, stopping ExpandNext recursion. Error: {response?.Error.ToLogString()}");
            return true;
        }

        PlayQueue resultPage = response.Body();
        // A different StartOffset means the pages no longer match the array sized from the first
        // page, so false tells ExpandAsync to start over.
        if (resultPage?.StartOffset != _originStartOffset)
        {
            return false;
        }

        SavePage(resultPage);
        // Recurses page by page until no next request is built, a request fails or the offset
        // check trips.
        return await ExpandNextAsync(resultPage);
    }

    private void SavePage(PlayQueue page)
    {
        // Maps page positions to array indexes relative to the start offset: with StartOffset 10
        // and Offset 30, the first item lands at index 20. Items past the end of SubItems are
        // dropped.
        int indexOffset = page.Offset - page.StartOffset;
        if (page?.PlayQueueItems is null)
        {
            return;
        }

        foreach (PlayQueueItem item in page.PlayQueueItems)
        {
            if (indexOffset < SubItems?.Length)
            {
                SubItems[indexOffset++] = new BnrPlaybackNode(item, this);
            }
        }
    }

    private async Task<bool> ExpandPrevAsync(PlayQueue page)
    {
        BnrRequest<PlayQueue>? request = page?.BuildGetPrevBatchRequest();
        if (request is null)
        {
            return true;
        }

        BnrResponse<PlayQueue> response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _sLogger.Info($"Failed to request for expandPrev, stopping ExpandPrev recursion. Error: {response?.Error.ToLogString()}");
            return true;
        }

        PlayQueue resultPage = response.Body();
        if (resultPage?.StartOffset != _originStartOffset)
        {
            return false;
        }

        SavePage(resultPage);
        // Mirrors the forward walk, following previous-batch requests back from the first page.
        return await ExpandPrevAsync(resultPage);
    }
}
