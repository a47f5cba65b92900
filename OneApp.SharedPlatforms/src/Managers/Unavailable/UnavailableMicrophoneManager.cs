/*
 * Placeholder for the microphone: CurrentMicrophoneInfo builds a new default MicrophoneInfo on
 * every read, so two reads never give the same instance. Muting or unmuting passes false to
 * DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Microphone;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableMicrophoneManager : IMicrophoneManager
{
    public event EventHandler<MicrophoneInfo>? MicrophoneInfoChanged;

    public UnavailableMicrophoneManager()
    {
        MicrophoneInfoChanged?.Invoke(this, new MicrophoneInfo());
    }

    public MicrophoneInfo CurrentMicrophoneInfo => new MicrophoneInfo();

    public Task<bool> MuteOrUnmuteMicrophoneAsync(bool isMuting)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
