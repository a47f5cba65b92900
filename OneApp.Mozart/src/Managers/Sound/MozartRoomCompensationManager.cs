/*
 * Checks the microphones, placement and battery before a device room compensation run. It then
 * starts the run and polls the room compensation info until a new run stops running or 15 seconds
 * pass. Progress is published through CurrentState, whose setter raises StateChanged only on real
 * changes; the state moves from Initialized to MeasurementRunning to Calculation and then to a
 * final state. Most other public methods each make one call to the room compensation API and map
 * its device enums to the app's own types. When the request fails they return a fallback such as
 * Unknown, false or null. Device notifications about advanced room compensation are subscribed in
 * the constructor, converted and raised again as this class's events until Dispose removes the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using OneApp.Core.Interfaces.Product;
using OneApp.Core.Managers;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Sound;
using OneApp.Mozart.Factories;
using OneApp.Mozart.Notifications;
using OneApp.Utilities.Threading;
using OneApp.Mozart.Extensions;

namespace OneApp.Mozart.Managers.Sound
{
    /// <summary>
    /// Adapts the device API to IProductRoomCompensationManager; callers must call Dispose to
    /// detach the notification handlers attached in the constructor.
    /// </summary>
    internal class MozartRoomCompensationManager : RoomCompensationManagerBase,
        IProductRoomCompensationManager, IDisposable
    {
        private static readonly ILogger Logger = LoggerFactory.CreateLogger("MozartRoomCompensationManager");
        /// <summary>
        /// Upper bound on how long PollRoomCompensationInfoAsync waits for a new run to leave the
        /// Running state. With the 200 ms pause below, this allows at most about 75 checks, and
        /// fewer because each request also takes time.
        /// </summary>
        private const int _timeoutForRoomCompensationCompletionInMs = 15000;
        private const int _delayBetweenProgressChecksInMs = 200;

        private readonly ProductInfo _productInfo;
        private readonly MozartRoomCompensationApi _roomCompApi;
        /// <summary>
        /// Serializes SetRoomCompensationEnabledAsync calls, so overlapping enable and disable
        /// requests reach the device one at a time.
        /// </summary>
        private AsyncLock EnableAsyncLock { get; } = new();
        private readonly MozartPowerApi _powerApi;
        private readonly IMozartNotificationHandler _mozartNotificationHandler;
        /// <summary>
        /// Last state published to subscribers; it is only replaced through the CurrentState
        /// setter, so StateChanged fires on each change.
        /// </summary>
        private RoomCompensationInfo _currentState;

        public event EventHandler<RoomCompensationInfo> StateChanged;
        public event EventHandler<RoomCompensationStateValueState> OnAdvancedRoomCompensationStateChanged;
        public event EventHandler<RoomCompensationCurrentMeasurement> OnCurrentAdvancedRoomCompensationMeasurementChanged;

        public RoomCompensationInfo CurrentState
        {
            get => _currentState;
            private set
            {
                // Equal values are ignored, so assigning the same state again raises no duplicate
                // StateChanged event.
                if (!_currentState.Equals(value))
                {
                    _currentState = value;
                    StateChanged?.Invoke(this, CurrentState);
                }
            }
        }

        public MozartRoomCompensationManager(ProductInfo productInfo, MozartRoomCompensationApi mozartApi, MozartPowerApi powerApi,
            IMozartNotificationHandler mozartNotificationHandler)
        {
            _productInfo = productInfo;
            _roomCompApi = mozartApi;
            _powerApi = powerApi;
            _mozartNotificationHandler = mozartNotificationHandler;
            // Both handlers stay attached for the object's lifetime and are removed only in
            // Dispose.
            _mozartNotificationHandler.OnAdvancedRoomCompensationStateChanged += OnAdvancedRoomCompensationStateEventChanged;
            _mozartNotificationHandler.OnCurrentAdvancedRoomCompensationMeasurementChanged += OnCurrentAdvancedRoomCompensationMeasurementEventChanged;
        }

        public void Dispose()
        {
            _mozartNotificationHandler.OnAdvancedRoomCompensationStateChanged -= OnAdvancedRoomCompensationStateEventChanged;
            _mozartNotificationHandler.OnCurrentAdvancedRoomCompensationMeasurementChanged -= OnCurrentAdvancedRoomCompensationMeasurementEventChanged;
        }
        /// <summary>
        /// Any value other than Off counts as On, so an unexpected microphone value is reported as
        /// On; a failed request yields Unknown for both microphones.
        /// </summary>
        public async Task<RoomCompensationMicrophoneInfo> GetMicrophoneInfoAsync()
        {
            var response = await _roomCompApi.GetMicrophoneStatesAsync();

            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to obtain microphone state: {response.ResponseError}");
                return RoomCompensationMicrophoneInfo.Unknown;
            }

            return new RoomCompensationMicrophoneInfo
            {
                HardwareMicrophone = response.Result.MicrophoneSwitchState.Value == MozartMicrophoneStateValue.Off
                    ? MicrophoneState.Off
                    : MicrophoneState.On,
                SoftwareMicrophone = response.Result.MicrophoneState.Value == MozartMicrophoneStateValue.Off
                    ? MicrophoneState.Off
                    : MicrophoneState.On
            };
        }

        /// <summary>
        /// Builds the list by matching each device microphone value to a MicrophoneState with the
        /// same name. Values with no matching name are skipped, and when the response has no result
        /// the list comes back empty.
        /// </summary>
        public async Task<List<MicrophoneState>> GetMicrophoneInputStatesAsync()
        {
            var response = await _roomCompApi.GetMicrophoneInputStatesAsync();
            var list = new List<MicrophoneState>();
            response.Result
                ?.Items
                .ToList().ForEach(x =>
                {
                    if (Enum.TryParse(x.MicrophoneState.Value.ToString(), out MicrophoneState microphoneState))
                    {
                        list.Add(microphoneState);
                    }
                });

            return list;
        }

        /// <summary>
        /// Compensation counts as possible only when the info request succeeds and reports a type.
        /// That same Type value is what StartAndWaitRoomCompensationAsync later passes to the start
        /// call.
        /// </summary>
        public async Task<bool> CanRoomCompensateAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();

            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to obtain base room compensation info: {response.ResponseError}");
                return false;
            }

            return response?.Result is not null && response.Result.Type is not null;
        }

        /// <summary>
        /// Runs the pre-checks in order (microphones, placement, then battery) and returns the
        /// first failing condition without starting anything. Only when all of them pass does it
        /// start the run, wait for it, and derive the result from CurrentState.
        /// </summary>
        public async Task<RoomCompensationProcessState> RunRoomCompensationAsync(CancellationToken cancellationToken)
        {
            try
            {
                var microphoneInfo = await _roomCompApi.GetMicrophoneStatesAsync();
                // Either the software microphone or the hardware switch being Off is enough to
                // block the run.
                if (microphoneInfo.Result.MicrophoneState.Value == MozartMicrophoneStateValue.Off
                    || microphoneInfo.Result.MicrophoneSwitchState.Value == MozartMicrophoneStateValue.Off)
                {
                    return RoomCompensationProcessState.FailedMicrophoneOff;
                }

                var initialPlacement = await GetInitialPlacementAsync();
                // Only Flat blocks the run; Unknown, which includes a failed placement request,
                // lets the run continue.
                if (initialPlacement == MozartPlacementEnumValue.Flat)
                {
                    return RoomCompensationProcessState.FailedProductInFlatPosition;
                }

                var mozartProductType = MozartProductTypeFactory.GetByProductInfo(_productInfo);

                // The charger check applies only to product types with battery and Wi-Fi. A failed
                // or empty battery reading does not block the run; only an explicit IsCharging of
                // false does.
                if (mozartProductType.Capabilities.TypeCapabilities.HasBatteryAndWifi)
                {
                    var batteryState = await _powerApi.GetBatteryState();
                    if (batteryState != null && batteryState.IsSuccessful && batteryState.Result != null)
                    {
                        if (batteryState.Result.IsCharging == false)
                        {
                            return RoomCompensationProcessState.FailedProductNotOnCharger;
                        }
                    }
                }

                // False means the info could not be read, the start was refused, or no new run
                // finished before the timeout.
                var anyFailureFinishing = await StartAndWaitRoomCompensationAsync(cancellationToken);
                if (anyFailureFinishing == false)
                {
                    return RoomCompensationProcessState.FailedAnyFailure;
                }

                // The poll has already written the final state and error into CurrentState, and
                // GetResultRoomCompensationState maps them to the returned process state.
                return GetResultRoomCompensationState(CurrentState);
            }
            catch (OperationCanceledException e)
            {
                // Cancellation comes from ThrowIfCancellationRequested in the poll loop and is
                // reported as Cancelled rather than as a failure.
                Logger.Warn(e, "Cancelled running room compensation");
                return RoomCompensationProcessState.Cancelled;
            }
            catch (Exception e)
            {
                // Every other exception during the checks or the run ends as FailedAnyFailure
                // instead of reaching the caller.
                Logger.Warn(e, "Failed running room compensation");
                return RoomCompensationProcessState.FailedAnyFailure;
            }
        }

        public async Task<bool> SetRoomCompensationEnabledAsync(bool enabled)
        {
            // Disposing the lock handle releases the lock even if the request throws.
            using (await EnableAsyncLock.LockAsync())
            {
                var response = await _roomCompApi.SetRoomCompensationEnabledAsync(enabled);
                return response.IsSuccessful;
            }
        }

        /// <summary>
        /// Reports the placement stored with the last completed result; with no last result, or a
        /// failed request, the answer is Unknown.
        /// </summary>
        public async Task<RoomCompensationPlacement> GetMozartPlacementAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to obtain base room compensation info, used to determine placement: {response.ResponseError}");
                return RoomCompensationPlacement.Unknown;
            }

            return Convert((response.Result.LastResult is not null)
                ? response.Result.LastResult.Placement
                : MozartRoomCompensationResultPlacement.Unknown);
        }

        /// <summary>
        /// Reads the current physical orientation, unlike GetMozartPlacementAsync, which reads the
        /// placement stored with the last result; a failed request maps to Unknown.
        /// </summary>
        public async Task<ProductPlacement> GetMozartProductPlacementAsync()
        {
            return await GetInitialPlacementAsync() switch
            {
                MozartPlacementEnumValue.Unknown => ProductPlacement.Unknown,
                MozartPlacementEnumValue.Standing => ProductPlacement.Standing,
                MozartPlacementEnumValue.Flat => ProductPlacement.Flat,
                MozartPlacementEnumValue.Wall => ProductPlacement.Wall,
                _ => ProductPlacement.Unknown,
            };
        }

        /// <summary>
        /// Only sends the start request and does not wait for the run. Error is returned only when
        /// a response comes back carrying an error; otherwise RoomCompensationOk just means the
        /// request was accepted.
        /// </summary>
        public async Task<AdvancedRoomCompensationState> RunAdvancedRoomCompensationAsync(
            List<string> speakers, bool roomCompOnly, int? presetNumber, bool shouldUseLowLatency)
        {
            var response = await _roomCompApi.RunAdvancedRoomCompensation(speakers, roomCompOnly, presetNumber, shouldUseLowLatency);
            if (response is not null && response.ResponseError is not null)
            {
                Logger.Warn($"Run advanced room compensation ERROR: {response.ResponseError?.Exception}");
                return AdvancedRoomCompensationState.Error;
            }

            if (speakers is not null)
                Logger.Info($"Run advanced room compensation with speakers: {string.Join(", ", speakers)} - roomCompOnly: {roomCompOnly} - presetNumber: {presetNumber}");

            return AdvancedRoomCompensationState.RoomCompensationOk;
        }

        /// <summary>
        /// Maps the error of the last run to an advanced state. A missing result, or an error value
        /// not listed below such as MicrophoneSignalMissing, falls through to RoomCompensationOk.
        /// </summary>
        public async Task<AdvancedRoomCompensationState> GetRoomCompensationInfoAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (response.Result?.LastRun.Error is MozartRoomCompensationStateError lastError)
            {
                Logger.Warn($"Room compensation info has en ERROR {lastError}");
                switch (lastError)
                {
                    case MozartRoomCompensationStateError.NoError:
                        return AdvancedRoomCompensationState.RoomCompensationOk;
                    case MozartRoomCompensationStateError.MicrophoneMuted:
                        return AdvancedRoomCompensationState.MicrophoneOff;
                    case MozartRoomCompensationStateError.MicrophoneSwitchOff:
                        return AdvancedRoomCompensationState.MicrophoneSuspended;
                    case MozartRoomCompensationStateError.ExternalMicrophoneMissing:
                        return AdvancedRoomCompensationState.ExternalMicrophoneMissing;
                    case MozartRoomCompensationStateError.NoisyEnvironment:
                        return AdvancedRoomCompensationState.NoisyEnvironment;
                    case MozartRoomCompensationStateError.SpeakerMeasurementFailed:
                        return AdvancedRoomCompensationState.SpeakerMeasurementFailed;
                    case MozartRoomCompensationStateError.ExternalMicrophoneInvalidPosition:
                    case MozartRoomCompensationStateError.InvalidSpeakerList:
                    case MozartRoomCompensationStateError.InvalidAction:
                    case MozartRoomCompensationStateError.InternalError:
                        return AdvancedRoomCompensationState.Error;
                }
            }
            return AdvancedRoomCompensationState.RoomCompensationOk;
        }

        /// <summary>
        /// Returns the speaker roles suggested by the last result, each mapped with
        /// MapToSpeakerGroupMemberItem. Returns null when the request fails or the last result has
        /// no suggestion.
        /// </summary>
        public async Task<List<SpeakerItem>> GetSuggestedRoleAssignmentAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (response.IsSuccessful)
            {
                if (response.ResponseError != null)
                {
                    Logger.Warn($"Error while trying to retrieve suggested roles. Error: {response.ResponseError}");
                    Debugger.Break();
                }

                if (response.Result.LastResult?.SpeakerGroupSuggestion is null)
                {
                    Logger.Warn($"Error while trying to retrieve suggested roles. SpeakerGroupSuggestion is null. Error: {response.ResponseError}");
                    Debugger.Break();
                    return null;
                }

                return response.Result.LastResult.SpeakerGroupSuggestion.Items
                    .Select(x => x.MapToSpeakerGroupMemberItem()).ToList();
            }

            Logger.Warn($"Error while trying to retrieve suggested roles. Error: {response.ResponseError}");
            return null;
        }

        /// <summary>
        /// Returns the room compensation id attached to the last speaker group suggestion, or null
        /// when the request fails or there is no suggestion.
        /// </summary>
        public async Task<Guid?> GetSuggestedRoomCompIdAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (response.IsSuccessful)
            {
                if (response.Result.LastResult?.SpeakerGroupSuggestion is null)
                {
                    return null;
                }

                return response.Result.LastResult.SpeakerGroupSuggestion.RoomCompensationId;
            }

            Logger.Warn($"Error while trying to retrieve suggested roles. Error: {response.ResponseError}");
            return null;
        }

        /// <summary>
        /// A failed request is reported as disabled, so callers cannot tell it apart from a device
        /// that has room compensation switched off.
        /// </summary>
        public async Task<bool> IsRoomCompensationEnabledAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to obtain base room compensation info, used to determine enabled state: {response.ResponseError}");
                return false;
            }

            return response.Result.Enabled.Value;
        }

        /// <summary>
        /// Maps the last run's state by name; null means the request failed or the name has no
        /// matching RoomCompensationStateValueState.
        /// </summary>
        public async Task<RoomCompensationStateValueState?> GetRoomCompensationStateAsync()
        {
            var response = await _roomCompApi.GetRoomCompensationInfoAsync();
            if(response.IsSuccessful)
            {
                if (Enum.TryParse(response.Result.LastRun.State.ToString(), out RoomCompensationStateValueState retVal))
                {
                    return retVal;
                }
            }

            return null;
        }

        // private members
        private async Task<bool> StartAndWaitRoomCompensationAsync(CancellationToken cancellationToken)
        {
            // Publishing Initialized first clears any error left in CurrentState by an earlier
            // run, before anything is sent to the device.
            CurrentState = new RoomCompensationInfo
            {
                Error = null,
                State = RoomCompensationState.Initialized,
            };

            // This snapshot is taken before the start so that its last run timestamp can tell the
            // old run from the new one during polling. Its Type also selects which kind of run to
            // start.
            var startComparableRCInfo = await _roomCompApi.GetRoomCompensationInfoAsync();
            if (!startComparableRCInfo.IsSuccessful)
            {
                Logger.Warn($"Failed to obtain base room compensation info: {startComparableRCInfo.ResponseError?.ToLogString()}");
                return false;
            }

            LogRoomCompensationInfo("startInfo", startComparableRCInfo);
            CurrentState = new RoomCompensationInfo
            {
                Error = null,
                State = RoomCompensationState.MeasurementRunning,
            };

            // Room compensation is switched on before starting; the result of this call is not
            // checked, and only the start response decides whether to continue.
            await _roomCompApi.SetRoomCompensationEnabledAsync(true);
            var runCompensationResponse = await _roomCompApi.StartRunCompensationAsync(startComparableRCInfo.Result.Type.Value);
            if (!runCompensationResponse.IsSuccessful)
            {
                Logger.Warn($"Failed to start room compensation: {runCompensationResponse.ResponseError?.ToLogString()}");
                return false;
            }

            // When the device had no earlier run, the timestamp passed on is null.
            return await PollRoomCompensationInfoAsync(startComparableRCInfo.Result.LastRun?.TimeStamp, cancellationToken);
        }

        /// <summary>
        /// Returns true once a run newer than startRunTimeStamp has left the Running state,
        /// whatever its error, and false when the timeout runs out. The outcome itself is carried
        /// in the CurrentState set at the end.
        /// </summary>
        private async Task<bool> PollRoomCompensationInfoAsync(DateTimeOffset? startRunTimeStamp, CancellationToken cancellationToken)
        {
            bool overallSuccess = false;
            RoomCompensationErrorState? errorState = null;
            RoomCompensationState finalState = RoomCompensationState.Finished;

            var startPollingTimeStamp = DateTime.UtcNow;
            var timeoutDate = DateTime.UtcNow.AddMilliseconds(_timeoutForRoomCompensationCompletionInMs);

            while (timeoutDate > DateTime.UtcNow)
            {
                // Cancellation is checked once per loop before the pause, so a cancel takes effect
                // within about one pause plus one request.
                cancellationToken.ThrowIfCancellationRequested();
                await Task.Delay(_delayBetweenProgressChecksInMs);

                var updatedRoomCompensationInfo = await _roomCompApi.GetRoomCompensationInfoAsync();

                // A failed request does not end the poll; the request is retried after the next
                // pause until the timeout.
                if (!updatedRoomCompensationInfo.IsSuccessful)
                {
                    Logger.Info($"Failed to complete GET request on RoomCompensation: {updatedRoomCompensationInfo.ResponseError?.ToLogString()}");
                    continue;
                }

                // Until the device reports a result and a run other than the one read before the
                // start, the run is not judged. If neither ever appears, the loop runs out the
                // timeout and returns false.
                if (updatedRoomCompensationInfo.Result.LastResult is null
                    || updatedRoomCompensationInfo.Result.LastRun.TimeStamp == startRunTimeStamp)
                {
                    continue;
                }

                LogRoomCompensationInfo("updatedInfo", updatedRoomCompensationInfo);

                // Any state other than Running, including Error, ends the wait.
                if (updatedRoomCompensationInfo.Result.LastRun.State != MozartRoomCompensationStateValueState.Running)
                {
                    CurrentState = new RoomCompensationInfo
                    {
                        Error = null,
                        State = RoomCompensationState.Calculation,
                    };

                    // Worked cases: NoisyEnvironment leaves finalState Finished and sets
                    // errorState to NoisyEnvironment. NoError with state Error gives
                    // InternalError. NoError with any other non-running state is the only path to
                    // Success.
                    switch (updatedRoomCompensationInfo.Result.LastRun.Error)
                    {
                        case MozartRoomCompensationStateError.MicrophoneMuted:
                            errorState = RoomCompensationErrorState.MicrophoneMuted;
                            break;
                        case MozartRoomCompensationStateError.NoisyEnvironment:
                            errorState = RoomCompensationErrorState.NoisyEnvironment;
                            break;
                        case MozartRoomCompensationStateError.MicrophoneSignalMissing:
                            errorState = RoomCompensationErrorState.MeasurementError;
                            break;
                        case MozartRoomCompensationStateError.InternalError:
                            errorState = RoomCompensationErrorState.InternalError;
                            break;
                        case MozartRoomCompensationStateError.NoError:
                        {
                            if (updatedRoomCompensationInfo.Result.LastRun.State == MozartRoomCompensationStateValueState.Error)
                            {
                                errorState = RoomCompensationErrorState.InternalError;
                            }
                            else
                            {
                                errorState = null;
                                finalState = RoomCompensationState.Success;
                            }
                            break;
                        }
                        // These three errors, like any value not listed, leave errorState null and
                        // finalState Finished, so the run ends as Finished without an error.
                        case MozartRoomCompensationStateError.MicrophoneSwitchOff:
                            break;
                        case MozartRoomCompensationStateError.ExternalMicrophoneMissing:
                            break;
                        case MozartRoomCompensationStateError.ExternalMicrophoneInvalidPosition:
                            break;
                    }

                    if (finalState == RoomCompensationState.Success)
                    {
                        Logger.Info("Result of last run: " + updatedRoomCompensationInfo.Result.LastResult.AsLogString());
                    }

                    // True here only says the run stopped; whether it succeeded is carried by
                    // finalState and errorState.
                    overallSuccess = true;
                    break;
                }
            }

            Logger.Info($"Final result for room compensation: success={overallSuccess}, " +
                        $"state={finalState}, error: {errorState}, " +
                        $"pollingTimeElapsed: {DateTime.UtcNow.Subtract(startPollingTimeStamp)}");
            
            // This is reached on every exit from the loop except cancellation, so after a timeout
            // subscribers see Finished with no error.
            CurrentState = new RoomCompensationInfo
            {
                Error = errorState,
                State = finalState,
            };

            return overallSuccess;
        }

        /// <summary>
        /// Logs the last run's timestamp, state and error and the last result's timestamp, prefixed
        /// by identifier with no separator; unsuccessful responses are not logged.
        /// </summary>
        private void LogRoomCompensationInfo(string identifier, MozartResponse<MozartRoomCompensationInfo> roomCompensationInfo)
        {
            if (roomCompensationInfo.IsSuccessful)
            {
                if (roomCompensationInfo.Result.LastRun is not null)
                {
                    Logger.Info($"{identifier}lastRunTS={roomCompensationInfo.Result.LastRun.TimeStamp.ToString("HH:mm:ss")}, " +
                                $"lastRunState={roomCompensationInfo.Result.LastRun.State}, " +
                                $"lastRunError: {roomCompensationInfo.Result.LastRun.Error}");
                }
                if (roomCompensationInfo.Result.LastResult is not null)
                {
                    Logger.Info($"{identifier}lastResultTS: {roomCompensationInfo.Result.LastResult.TimeStamp.ToString("HH:mm:ss")}");
                }
            }
        }

        /// <summary>
        /// A failed request yields Unknown, which RunRoomCompensationAsync does not treat as Flat,
        /// so the run is not blocked.
        /// </summary>
        private async Task<MozartPlacementEnumValue> GetInitialPlacementAsync()
        {
            var placementResponse = await _roomCompApi.GetPlacementAsync();
            if (placementResponse.IsSuccessful)
            {
                return placementResponse.Result.Value;
            }
            return MozartPlacementEnumValue.Unknown;
        }

        /// <summary>
        /// Maps the result placement reported by the device; any value outside the three known ones
        /// is logged and reported as Unknown.
        /// </summary>
        private RoomCompensationPlacement Convert(MozartRoomCompensationResultPlacement placement)
        {
            return placement switch
            {
                MozartRoomCompensationResultPlacement.Free => RoomCompensationPlacement.Free,
                MozartRoomCompensationResultPlacement.NearWall => RoomCompensationPlacement.NearWall,
                MozartRoomCompensationResultPlacement.Unknown => RoomCompensationPlacement.Unknown,
                _ => LogAndReturn()
            };

            RoomCompensationPlacement LogAndReturn()
            {
                Logger.Warn($"Unknown room compensation placement type: {placement}");
                return RoomCompensationPlacement.Unknown;
            }
        }


        /// <summary>
        /// Logs the notification and raises its converted state again to this class's subscribers;
        /// a null argument is only logged and not forwarded.
        /// </summary>
        private void OnAdvancedRoomCompensationStateEventChanged(object sender, NotificationEventArgs<MozartRoomCompensationStateValue> e)
        {
            Logger.Info($"Advanced room compensation state changed {e?.Notification.State}");
            if (e is not null)
            {
                OnAdvancedRoomCompensationStateChanged?.Invoke(this, e.Notification.Convert());
            }
        }

        /// <summary>
        /// Forwards per-speaker measurement progress, converted, to this class's subscribers; a
        /// null argument is only logged.
        /// </summary>
        private void OnCurrentAdvancedRoomCompensationMeasurementEventChanged(object sender, NotificationEventArgs<MozartRoomCompensationCurrentMeasurement> e)
        {
            Logger.Info($"Advanced room compesnation measurement changed {e?.Notification.SpeakerId} - {e?.Notification.State}");
            if (e is not null)
            {
                OnCurrentAdvancedRoomCompensationMeasurementChanged?.Invoke(this, e.Notification.Convert());
            }
        }
    }
}
