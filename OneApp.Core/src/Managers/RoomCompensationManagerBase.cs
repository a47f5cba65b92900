/*
 * Maps a room compensation status reported by a product to the state the app's room compensation
 * flow acts on, and logs each status it sees. Subclasses call GetResultRoomCompensationState with
 * the latest info. Only Failed and Complete produce a distinct result; every other state ends in
 * ErrorUnknown.
 */
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Logging;

namespace OneApp.Core.Managers;

public abstract class RoomCompensationManagerBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RoomCompensationManagerBase));

    protected RoomCompensationProcessState GetResultRoomCompensationState(RoomCompensationInfo roomCompensationInfo)
    {
        switch (roomCompensationInfo.State)
        {
            case RoomCompensationState.Failed:
                _logger.Info("Room compensation failed");
                // A failure is refined by its error code, and any error value not listed here maps
                // to ErrorUnknown.
                return roomCompensationInfo.Error switch
                {
                    RoomCompensationErrorState.NoSoundFromMic => RoomCompensationProcessState.ErrorMicrophoneOff,
                    RoomCompensationErrorState.BackgroundNoise => RoomCompensationProcessState.ErrorTooMuchBackgroundNoize,
                    RoomCompensationErrorState.ProcessError => RoomCompensationProcessState.ErrorDuringProcess,
                    RoomCompensationErrorState.MicSignalMissing => RoomCompensationProcessState.ErrorMicSignalMissing,
                    _ => RoomCompensationProcessState.ErrorUnknown
                };

            case RoomCompensationState.Complete:
                _logger.Info("Room compensation complete");
                return RoomCompensationProcessState.Complete;
            // Intermediate states only log and break, so they reach the final ErrorUnknown return
            // just like a failure with an unlisted error. The return value alone cannot tell the
            // two apart.
            case RoomCompensationState.Init:
                _logger.Info("Room compensation init");
                break;
            case RoomCompensationState.Preparing:
                _logger.Info("Room compensation preparing");
                break;
            case RoomCompensationState.Measuring:
                _logger.Info("Room compensation meassuring");
                break;
            case RoomCompensationState.Measured:
                _logger.Info("Room compensation measured");
                break;
            default:
                _logger.Info($"State not logged or handled, state: {roomCompensationInfo.State}");
                break;
        }

        return RoomCompensationProcessState.ErrorUnknown;
    }
}
