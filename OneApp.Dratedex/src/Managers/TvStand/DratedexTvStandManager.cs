/*
 * Maps a zone's stand resource onto the product TV-stand interface. Only two members talk to the
 * device through ZoneApi.StandResource. GetStandSetupAsync reads the list of stands and the active
 * id and converts each entry into the core StandItem model. SetSelectedStandAsync activates one
 * stand by id. Each failure is logged and turned into an empty or false result rather than thrown.
 * Every other interface member delegates to DebugTask.ShouldNotBeCalledAsync, usually passing a
 * fallback value such as false. Callers can therefore use only the stand list and activation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Types;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Stand;
using OneApp.Core.Exceptions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Shared;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using StandItem = OneApp.Core.Models.Product.TVStand.StandItem;
using StandType = OneApp.Core.Models.Product.TVStand.StandType;

namespace OneApp.Dratedex.Managers.TvStand
{
    public class DratedexTvStandManager : IProductTvStandManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexTvStandManager");

        private ZoneApi _zoneApi;

        private IStorageService _storageService;

        public DratedexTvStandManager(ZoneApi zoneApi, IStorageService storageService)
        {
            _zoneApi = zoneApi.ThrowIfParameterIsNull(nameof(zoneApi));
            _storageService = storageService;
        }

        /// <summary>
        /// Returns the mapped stands together with the active stand id. On any failure the result
        /// is an empty list with a null id, so callers never receive a null list.
        /// </summary>
        public async Task<(List<StandItem>, int?)> GetStandSetupAsync()
        {
            try
            {
                var requestStand = _zoneApi?.StandResource.BuildGetRequest();
                // A null _zoneApi makes the request null and gives the empty result without a
                // network call.
                if (requestStand is null) return (new List<StandItem>(), null);
                var responseStand = await requestStand.ExecuteAsync();
                if (!responseStand.IsSuccessful)
                {
                    _logger.Warn($"Failed to obtain snap shot list: {responseStand.Error?.ToLogString()}");
                    // This throw is caught by the catch below. An unsuccessful response therefore
                    // produces the same empty result as an exception, after being logged twice.
                    throw new Exception();
                }
                var standObj = responseStand.Body();
                // A null StandItems collection becomes an empty list. ItemType is converted with a
                // numeric enum cast, so the API and core enums must share underlying values. For
                // example, an API item type whose value is 2 becomes the core member with value 2,
                // whatever its name.
                var standSetup = standObj.StandItems?.Select(s => new StandItem()
                {
                    Digit = s.Digit,
                    FriendlyName = s.FriendlyName,
                    Id = s.Id,
                    ItemType = (OneApp.Core.Models.Product.TVStand.StandItemType)s.ItemType,
                })?.ToList() ?? new List<StandItem>();

                // Active is passed through unchanged and may be null even when items exist.
                return (standSetup, standObj?.Active);
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to get stand setup");
                return (new List<StandItem>(), null);
            }
        }

        public async Task<bool> SetSelectedStandAsync(int id)
        {
            try
            {
                // The id is sent as given; nothing here checks it against the ids returned by
                // GetStandSetupAsync.
                var request = _zoneApi?.StandResource.BuildActivateRequest(id);
                if (request is null) return false;
                var response = await request.ExecuteAsync();
                // Returns true only for a successful response. A failed response is logged and
                // returns false, and exceptions return false as well.
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Failed to obtain snap shot list: {response.Error?.ToLogString()}");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to set active stand");
                return false;
            }
        }

        /// <summary>
        /// False is the value supplied to DebugTask for each bool member from here on.
        /// </summary>
        public Task<bool> CreatePositionAsync(StandPosition position)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        /// <summary>
        /// No fallback value is supplied for the reference and nullable results here and in
        /// GetEndStopsAsync, GetPositionsAsync, GetStandbyPositionAsync and
        /// StandApplicationVersionAsync.
        /// </summary>
        public Task<StandAngles> GetAngleAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<StandAngles>();
        }

        public Task<StandEndStops> GetEndStopsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<StandEndStops>();
        }

        public Task<IEnumerable<StandPosition>> GetPositionsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<IEnumerable<StandPosition>>();
        }

        public Task<float?> GetStandbyPositionAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<float?>();
        }

        public Task<StandInfo> GetStandInfoAsync()
        {
            // The supplied StandInfo is built with false, StandType.Unknown and two nulls.
            return DebugTask.ShouldNotBeCalledAsync<StandInfo>(new StandInfo(false, StandType.Unknown, null, null));
        }

        /// <summary>
        /// useCachedValue is not read.
        /// </summary>
        public Task<bool> IsStandCalibratedAsync(bool useCachedValue = false)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        /// <summary>
        /// None of the movement flags are read.
        /// </summary>
        public Task<bool> MoveAsync(bool clockWise, bool continous, bool slow, bool ignoreEndStops = true)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> SetAngleAsync(float angle)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> SetCalibratedAnglesAsync(float leftAngle, float rightAngle)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> SetStandbyPositionAsync(float angle)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> SetStandTypeAsync(StandType standType)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<string> StandApplicationVersionAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<string>();
        }

        public Task<bool> StandConnectedAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> StopAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

        public Task<bool> UpdatePositionAsync(StandPosition position)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>(false);
        }

#pragma warning disable 067 // this warning is tagged as an error so we need to suppress it

        /// <summary>
        /// Declared so the class meets the interface; no code in this class raises it.
        /// </summary>
        public event System.EventHandler<StandAngles> AngleChanged;

#pragma warning restore 067
    }
}
