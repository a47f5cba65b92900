using OneApp.Core.Models.Analytics;
using OneApp.Logging;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;

namespace OneApp.Syrotec.Api.Analytics;

/// <summary>
/// Wraps the device's analytics commands; every request goes through the shared control
/// characteristic and is guarded by the base class helpers.
/// </summary>
internal class AnalyticsApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
    : BaldwinApi(tinyMessengerHub, isBleConnectedFunc)
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic = controlCharacteristic;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AnalyticsApi");

    /// <summary>
    /// Fetches the Analytics Data from Baldwin.
    /// </summary>
    /// <returns>The <see cref="Core.Models.Analytics.AnalyticsDataSet"/> holding the received chunks</returns>
    public async Task<AnalyticsDataSet> GetAllAnalyticsDataAsync(CancellationToken token = default)
    {
        var datasetToReturn = new AnalyticsDataSet();

        // Getting Number Of Chunks, so we know how many chunks we need to receive
        var numberOfChunksResponse = await GetAnalyticsDataNumberOfChunksGetAsync(token).ConfigureAwait(false);

        //Once we get a response we can see if the request for number of chunks was successful or not
        var numberOfChunksStatus = numberOfChunksResponse?.Status;
        // A null response also lands here, since its status compares unequal to success, so a
        // missing reply counts as an error.
        if (numberOfChunksStatus != cmdStatust.CmdSuccess)
        {
            _logger.Error($"Status was not success getting number of chunks; status={numberOfChunksResponse?.Status}");
            datasetToReturn.EncounteredAnError = true;
            return datasetToReturn;
        }

        //Get the number of chunks, if we have 1 chunk we only need to send 1 message, if we have 4 chunks we need to send 4 requests for chunks
        uint totalNumberOfChunks = numberOfChunksResponse.GetIbmData.GetNumberOfChunks?.NumberOfChunks ?? 0;

        // A count of zero, or a missing count that fell back to zero, is not an error: the set
        // comes back empty with no error flag.
        if (totalNumberOfChunks <= 0)
        {
            _logger.Info("Total amount of chunks is 0");
            return datasetToReturn;
        }

        //We send a request for each chunk
        for (uint chunkNumber = 0; chunkNumber < totalNumberOfChunks; chunkNumber++)
        {
            // Chunks are requested one at a time in ascending order, starting from zero, so the
            // device never sees two chunk requests at once.
            var dataResponse = await GetAnalyticsDataGetAsync(chunkNumber, token).ConfigureAwait(false);

            //Once we get a successful response, we can parse the chunks and add them into the list. Plus we include an id just in case we need to know the specific order.
            var dataStatus = dataResponse?.Status;
            // A failed status flags the error but keeps the loop going, so later chunks are still
            // collected and the set may have gaps.
            if (dataStatus != cmdStatust.CmdSuccess)
            {
                _logger.Error($"Status was not success getting analytics data; status={dataResponse?.Status}");
                datasetToReturn.EncounteredAnError = true;
            }
            else if (dataResponse.GetIbmData.GetChunk.Chunk is { } chunk)
            {
                // The stored id is one-based, so chunk 0 of 4 is stored as 1 and chunk 3 as 4.
                var analyticsData = new AnalyticsData(chunk, chunkNumber + 1);

                datasetToReturn.DataChunks.Add(analyticsData);
            }
            else
            {
                // A successful reply without a chunk ends the loop, unlike a failed status; chunks
                // already gathered are still returned.
                _logger.Error("Chunk is null");
                datasetToReturn.EncounteredAnError = true;
                break;
            }
        }

        return datasetToReturn;
    }

    /// <summary>
    /// Returns true only on a success status; a null response from the guarded call gives false.
    /// </summary>
    public async Task<bool> DeleteAnalyticsDataSetAsync(CancellationToken token = default)
    {
        analyticsDataSetRspt? response = await PerformGetSafelyAsync(
                _controlCharacteristic
                    .PerformRequestResponseAsync(msg => msg.analyticsDataSetReq = new analyticsDataSetReqt()
                    {
                        SetErase = new analyticsDataEraseSetReqt()
                    }, msg => msg.analyticsDataSetRsp, token: token),
            static data => data, null,
            nameof(DeleteAnalyticsDataSetAsync)).ConfigureAwait(false);

        return response?.Status is cmdStatust.CmdSuccess;
    }

    public Task<uint[]> GetAnalyticsEventsAsync(CancellationToken token = default)
    {
        // Falls back to an empty array when the request fails, so callers cannot tell "no events"
        // from a failed read.
        return PerformGetSafelyAsync(
                _controlCharacteristic
                    .PerformRequestResponseAsync(msg => msg.analyticsEventGetReq = new analyticsEventGetReqt()
                       , msg => msg.analyticsEventGetRsp, token: token),
            static data => data.analyticsEvents, Array.Empty<uint>(), "Get analytics");
    }

    /// <summary>
    /// The clock is set from the given value's fields as they are, with no conversion to local time
    /// or UTC, and sub-second precision is dropped.
    /// </summary>
    public async Task<bool> SetRealTimeClockAsync(DateTime time, CancellationToken token = default)
    {
        var request = new rtcSetReqt()
        {
            Year = (uint)time.Year,
            Month = (uint)time.Month,
            Day = (uint)time.Day,
            Hours = (uint)time.Hour,
            Mins = (uint)time.Minute,
            Secs = (uint)time.Second
        };

        var response = await PerformWriteSafelyAsync(() =>
            _controlCharacteristic.PerformRequestResponseAsync(msg => msg.rtcSetReq = request, msg => msg.rtcSetRsp, token: token)).ConfigureAwait(false);

        return response.Status == SharedPortableAudio.Models.Api.BleApiResponseStatus.Success;
    }

    /// <summary>
    /// Internal method to get an AnalyticsDataGetReq.
    /// The request is for a specific chunk number we need the SDK to receive, and we pass this value in.
    /// </summary>
    private async Task<analyticsDataGetRspt?> GetAnalyticsDataGetAsync(uint requestedChunkNumber, CancellationToken token = default)
    {
        return await PerformGetSafelyAsync(
                _controlCharacteristic
                    .PerformRequestResponseAsync(msg => msg.analyticsDataGetReq = new analyticsDataGetReqt()
                    {
                        GetIbmData = new ibmDataGetReqt
                        {
                            GetChunk = new analyticsDataChunkGetReqt
                            {
                                ChunkNumber = requestedChunkNumber
                            }
                        }
                    }
                       , msg => msg.analyticsDataGetRsp, token: token),
            static data => data, null,
            "GetAnalyticsDataSet");
    }

    /// <summary>
    /// GetAnalyticsDataGetAsync relies on the SDK to know how many chunks there are, which is retrieved from this method.
    /// </summary>
    private async Task<analyticsDataGetRspt?> GetAnalyticsDataNumberOfChunksGetAsync(CancellationToken token = default)
    {
        // Must run before any chunk request, since the chunk loop relies on the count it returns.
        return await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                    msg => msg.analyticsDataGetReq = new analyticsDataGetReqt()
                    {
                        GetIbmData = new ibmDataGetReqt
                        {
                            GetNumberOfChunks = new analyticsDataNumChunksGetReqt()
                        }
                    },
                    msg => msg.analyticsDataGetRsp, token: token),
            static data => data, null,
            "GetAnalyticsDataSetNumberOfChunks");
    }
}
