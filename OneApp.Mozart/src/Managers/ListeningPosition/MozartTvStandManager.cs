/*
 * Manages a motorised TV stand: stand info, current and target angles, named positions, the end
 * stops that mark it as calibrated, and a standby angle stored as a Stand action in the "inactive"
 * active-state trigger. The constructor subscribes to two notification events and starts a
 * background stand info fetch; Dispose removes both handlers. GetStandInfoAsync and
 * SetStandTypeAsync keep the product's ProxyLinkType in step with the stand type and reload the
 * product control tiles when it changes. A nullable calibration flag is written by
 * GetEndStopsAsync and SetCalibratedAnglesAsync and read by IsStandCalibratedAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Providers;
using OneApp.Logging;
using OneApp.Mozart.Api.ListeningPosition;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;
using OneApp.Utilities.Threading;

namespace OneApp.Mozart.Managers.ListeningPosition;

internal class MozartTvStandManager : IProductTvStandManager, IDisposable
{
    /// <summary>
    /// Key of the trigger in the active-state trigger dictionary that holds the standby action;
    /// both standby methods look it up.
    /// </summary>
    public const string InactiveString = "inactive";
    public const string StandbyName = "StandbyPosition";

    private readonly ProductInfo _productInfo;
    private readonly MozartTvStandApi _tvStandApi;
    private readonly MozartActiveStateTriggerApi _activeStateTriggerApi;
    private readonly IMozartNotificationEvents _mozartNotificationEvents;
    private readonly IAppManagers _appManagers;

    /// <summary> Will be null if we haven't retrieved the value from the end stops yet </summary>
    private bool? _isStandCalibrated;

    public MozartTvStandManager(ProductInfo productInfo,
        MozartApi mozartApi,
        IMozartNotificationEvents mozartNotificationEvents,
        IAppManagers appManagers)
    {
        _productInfo = productInfo;
        _tvStandApi = mozartApi.TvStandApi;
        _activeStateTriggerApi = mozartApi.ActiveStateTriggerApi;
        _mozartNotificationEvents = mozartNotificationEvents;
        _appManagers = appManagers;
        // These handlers are removed only in Dispose; until then the notification source holds a
        // reference to this manager.
        _mozartNotificationEvents.OnStandPositionChanged += OnStandPositionChanged;
        _mozartNotificationEvents.OnStandConnected += OnStandConnectedAsync;

        // The fetch runs without being awaited, so construction does not wait on the product; its
        // effect here is updating ProxyLinkType.
        BackgroundTask.RunNonBlocking(GetStandInfoAsync(), true);
    }

    /// <inheritdoc />
    public event EventHandler<StandAngles> AngleChanged;

    private static ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartTvStandManager));

    public async Task<StandInfo> GetStandInfoAsync()
    {
        var result = await _tvStandApi
            .GetStandInformationAsync()
            .ConfigureAwait(false);


        // These defaults mean a missing stand yields type Unknown and an empty style.
        var type = StandType.Unknown;
        var style = string.Empty;
        if(result.Stand != null)
        {
            type = result.Stand.StandType;
            // Example: a Left stand gives "CA44LeftMount"; any other type, such as Unknown, leaves
            // style empty.
            style = type switch
            {
                StandType.FloorStand => "CA44FloorStand",
                StandType.Left => "CA44LeftMount",
                StandType.Right => "CA44RightMount",
                _ => style
            };
        }
        
        // Tiles are reloaded and sync registered only when the style differs from the stored one,
        // so repeated calls for an unchanged stand do nothing; a missing stand sets a non-empty
        // value back to empty.
        if(_productInfo?.ProxyLinkType != style && _productInfo != null)
        {
            _productInfo.ProxyLinkType = style;
            _appManagers.ProductControlManager
                .ReloadProductControlTiles(_productInfo);
            _productInfo?.RegisterForSynchronization();
        }

        _logger.Info($"GetStandInfoAsync, gotStand: {result.gotStand}, type: {result.Stand?.StandType}");

        return new StandInfo(
            result.gotStand,
            type,
            result.Stand?.ApplicationVersion,
            result.Stand?.SerialNumber);
    }

    /// <inheritdoc />
    public async Task<StandAngles> GetAngleAsync()
    {
        var result = await _tvStandApi.GetAngleAsync();

        // A null reply is reported as current and target angle 0.
        return result == null
            ? new StandAngles(0, 0)
            : new StandAngles(result.Position.Angle, result.TargetAngle);
    }

    /// <inheritdoc />
    public async Task<bool> SetAngleAsync(float angle)
    {
        var success = await _tvStandApi.SetAngleAsync(angle);
        _logger.Info($"SetAngleAsync, Angle: {angle}");

        return success;
    }

    /// <inheritdoc />
    public async Task<bool> MoveAsync(bool clockWise,
        bool continous,
        bool slow = true,
        bool ignoreEndStops = true) =>
        await _tvStandApi.MoveAsync(clockWise, continous, slow, ignoreEndStops);

    /// <inheritdoc />
    public async Task<bool> StopAsync()
    {
        var success = await _tvStandApi.StopAsync();
        // After stopping, the angle is re-read and pushed through AngleChanged, so listeners learn
        // where the stand stopped even without a position notification.
        var angles = await GetAngleAsync();
        AngleChanged?.Invoke(this, angles);
        return success;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _mozartNotificationEvents.OnStandPositionChanged -= OnStandPositionChanged;
        _mozartNotificationEvents.OnStandConnected -= OnStandConnectedAsync;
    }

    /// <inheritdoc />
    public async Task<IEnumerable<StandPosition>> GetPositionsAsync()
    {
        var result = await _tvStandApi.GetPositionsAsync();
        // Returns null when the API returns null; a position without an Id gets Guid.Empty.
        return result?.Select(x => new StandPosition(x.Id ?? Guid.Empty, x.Angle, x.FriendlyName));
    }

    /// <inheritdoc />
    public Task<bool> CreatePositionAsync(StandPosition position)
    {
        // Unlike UpdatePositionAsync, no Id is sent; only angle and friendly name are passed.
        var namedPosition = new MozartStandNamedPosition
        {
            Angle = position.Angle,
            FriendlyName = position.FriendlyName
        };

        return _tvStandApi.CreatePositionAsync(namedPosition);
    }

    /// <inheritdoc />
    public Task<bool> UpdatePositionAsync(StandPosition position)
    {
        var namedPosition = new MozartStandNamedPosition
        {
            Id = position.Id,
            Angle = position.Angle,
            FriendlyName = position.FriendlyName
        };

        return _tvStandApi.UpdatePositionAsync(namedPosition);
    }

    /// <inheritdoc />
    public async Task<float?> GetStandbyPositionAsync()
    {
        var triggers = await _activeStateTriggerApi.GetActiveStateTriggersAsync();
        if (triggers != null)
        {
            // Only the first entry whose key is "inactive" is used.
            var inactiveTrigger = triggers
                .Where(x => x.Key == InactiveString)
                .Select(x => x.Value)
                .FirstOrDefault();

            if (inactiveTrigger != null)
            {
                // Only the first Stand action counts; if there is none, null is returned even
                // though the trigger was found.
                var action = inactiveTrigger.ActionList
                    .Where(x => x.Type == MozartActionType.Stand)
                    .Select(x => x.StandPosition)
                    .FirstOrDefault();

                _logger.Info($"GetStandbyPositionAsync, Angle: {action?.Angle}");
                return action?.Angle;
            }
        }

        _logger.Info($"GetStandbyPositionAsync, couldn't find trigger");
        return null;
    }

    /// <inheritdoc />
    public async Task<bool> SetStandbyPositionAsync(float angle)
    {
        _logger.Info($"SetStandbyPositionAsync, trying to set angle: {angle}");
        var triggers = await _activeStateTriggerApi.GetActiveStateTriggersAsync();

        // With no triggers or no inactive trigger, a new trigger with an empty action list is
        // built, so the write below creates it.
        var inactiveTrigger = triggers?
            .Where(x => x.Key == InactiveString)
            .Select(x => x.Value)
            .FirstOrDefault() ?? new MozartSceneTriggerBaseProperties { ActionList = new MozartActionList() };

        // update existing trigger or create new if it doesn't exist
        var standAction = inactiveTrigger.ActionList
            .Where(x => x.Type == MozartActionType.Stand)
            .FirstOrDefault();

        if (standAction != null)
        {
            // The existing Stand action is changed in place, so the trigger's other actions are
            // kept.
            standAction.StandPosition.Angle = angle;
        }
        else
        {
            inactiveTrigger.ActionList.Add(new MozartAction
            {
                Type = MozartActionType.Stand,
                StandPosition = new MozartStandPosition
                {
                    Angle = angle
                }
            });
        }

        // The whole trigger, with all its actions, is written back for the Inactive state.
        var success = await _activeStateTriggerApi.UpdateActiveStateTriggersAsync(MozartState.Inactive,
            inactiveTrigger);

        _logger.Info($"SetStandbyPositionAsync, angle: {angle}, success: {success}");
        return success;
    }

    /// <inheritdoc />
    public async Task<bool> SetCalibratedAnglesAsync(float leftAngle, float rightAngle)
    {
        // Existing end stops are read so each direction is modified if present and added
        // otherwise.
        var endStops = await _tvStandApi.GetEndStopsAsync();

        MozartStandEndstop clockWiseEndstop = null;
        MozartStandEndstop counterClockWiseEndstop = null;

        if (endStops != null)
        {
            clockWiseEndstop = endStops.FirstOrDefault(x => x.Direction == MozartStandEndstopDirection.ClockWise);
            counterClockWiseEndstop =
                endStops.FirstOrDefault(x => x.Direction == MozartStandEndstopDirection.CounterClockWise);
        }

        var clockWiseResult = false;
        if (clockWiseEndstop == null)
        {
            // The clockwise end stop takes leftAngle and the counterclockwise one takes
            // rightAngle.
            clockWiseEndstop = new MozartStandEndstop
            {
                Angle = leftAngle,
                Direction = MozartStandEndstopDirection.ClockWise
            };

            clockWiseResult = await _tvStandApi.AddEndstopAsync(clockWiseEndstop);
        }
        else
        {
            clockWiseEndstop.Angle = leftAngle;
            clockWiseResult = await _tvStandApi.ModifyEndstopAsync(clockWiseEndstop);
        }

        var counterClockWiseResult = false;
        if (counterClockWiseEndstop == null)
        {
            counterClockWiseEndstop = new MozartStandEndstop
            {
                Angle = rightAngle,
                Direction = MozartStandEndstopDirection.CounterClockWise
            };

            // This write runs even if the clockwise write failed, so one end stop can be updated
            // while the other is not.
            counterClockWiseResult = await _tvStandApi.AddEndstopAsync(counterClockWiseEndstop);
        }
        else
        {
            counterClockWiseEndstop.Angle = rightAngle;
            counterClockWiseResult = await _tvStandApi.ModifyEndstopAsync(counterClockWiseEndstop);
        }

        // The flag is set true only when both writes succeed; a failure leaves the previous value
        // unchanged.
        if(clockWiseResult && counterClockWiseResult)
        {
            _isStandCalibrated = true;
        }

        _logger.Info($"SetCalibratedAnglesAsync, clockwise: {leftAngle}, {clockWiseResult}, counter clockwise: {rightAngle}, {counterClockWiseResult}");
        return clockWiseResult && counterClockWiseResult;
    }

    /// <inheritdoc />
    public async Task<StandEndStops> GetEndStopsAsync()
    {
        var endStops = await _tvStandApi.GetEndStopsAsync();

        var left = endStops?.FirstOrDefault(x => x.Direction == MozartStandEndstopDirection.ClockWise);

        var right = endStops?.FirstOrDefault(x => x.Direction == MozartStandEndstopDirection.CounterClockWise);

        _logger.Info($"GetEndStopsAsync, clockwise: {left?.Angle}, counter clockwise: {right?.Angle}");

        // The stand counts as calibrated only when both a clockwise and a counterclockwise end
        // stop exist; otherwise, including when the API returns null, the flag becomes false and
        // null is returned.
        if (left != null && right != null)
        {
            var angles = new StandEndStops(new StandEndstop(left.Id, left.Angle, left.Direction.Convert()),
                new StandEndstop(right.Id, right.Angle, right.Direction.Convert()));

            _isStandCalibrated = angles != null;

            return angles;
        }

        _isStandCalibrated = false;
        return null;
    }

    /// <inheritdoc />
    public async Task<bool> StandConnectedAsync()
    {
        // Connection is judged only by whether stand info comes back non-null.
        var connected = await _tvStandApi.GetStandInfoAsync() != null;
        _logger.Info($"StandConnectedAsync, connected: {connected}");
        return connected;
    }

    /// <inheritdoc />
    public async Task<string> StandApplicationVersionAsync()
    {
        var info = await _tvStandApi.GetStandInfoAsync();
        return info?.ApplicationVersion;
    }

    /// <inheritdoc />
    public async Task<bool> SetStandTypeAsync(StandType type)
    {
        // Any type outside the three cases, for example Unknown, is sent as FloorStand.
        var standType = MozartStandTypeStandType.FloorStand;
        switch (type)
        {
            case StandType.FloorStand:
                standType = MozartStandTypeStandType.FloorStand;
                break;
            case StandType.Left:
                standType = MozartStandTypeStandType.WallBracketLeft;
                break;
            case StandType.Right:
                standType = MozartStandTypeStandType.WallBracketRight;
                break;
        }

        var result = await _tvStandApi.SetStandTypeAsync(standType);
        // On success, ProxyLinkType and the tiles are updated as in GetStandInfoAsync, but the
        // string comes from StandTypeHelper rather than the local switch.
        if (result && _productInfo != null)
        {
            _productInfo.ProxyLinkType = StandTypeHelper.GetStandTypeProxyLinkString(type);
            _appManagers.ProductControlManager.ReloadProductControlTiles(_productInfo);
            _productInfo?.RegisterForSynchronization();
        }


        _logger.Info($"SetStandTypeAsync, type: {type}, result: {result}");
        return result;
    }

    /// <inheritdoc />
    public async Task<bool> IsStandCalibratedAsync(bool useCachedValue = false)
    {
        // The stored value is used only when the caller asks for it and one exists; otherwise
        // GetEndStopsAsync refreshes it.
        if(useCachedValue && _isStandCalibrated != null)
        {
            _logger.Info($"IsStandCalibratedAsync, cached: {_isStandCalibrated}");
            return _isStandCalibrated.Value;
        }

        await GetEndStopsAsync();

        _logger.Info($"IsStandCalibratedAsync, not cached: {_isStandCalibrated}");
        // GetEndStopsAsync sets the field on each of its return paths, so after it returns this
        // reads the fresh result.
        return _isStandCalibrated.GetValueOrDefault();
    }

    private void OnStandPositionChanged(object sender, NotificationEventArgs<MozartStandPosition> e)
    {
        // The notification carries only the current angle, so the one-argument StandAngles
        // constructor is used.
        AngleChanged?.Invoke(this, new StandAngles(e.Notification.Angle));
    }

    /// <summary>
    /// Being async void, the handler lets the event source continue without waiting; it re-reads
    /// stand info when a stand connects so ProxyLinkType follows the new stand.
    /// </summary>
    private async void OnStandConnectedAsync(object sender, NotificationEventArgs<MozartStandConnected> e)
    {
        await GetStandInfoAsync();
    }

    public Task<(List<StandItem>, int?)> GetStandSetupAsync()
    {
        // Both this method and SetSelectedStandAsync return default values through
        // DebugTask.ShouldNotBeCalledAsync instead of calling the stand API.
        return DebugTask.ShouldNotBeCalledAsync<(List<StandItem> list, int? Selected)>((new List<StandItem>(), default(int?)), functionName: "GetStandSetupAsync");
    }

    public Task<bool> SetSelectedStandAsync(int id)
    {
        return DebugTask.ShouldNotBeCalledAsync(default(bool), functionName: "SetSelectedStandAsync");
    }
}
