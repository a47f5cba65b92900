using OneApp.Core.Managers;
using OneApp.Core.Models.Product.RoomCompensation;
using Xunit;

namespace OneApp.Tests.Core;

public class RoomCompensationResultTests
{
    private sealed class Manager : RoomCompensationManagerBase
    {
        public RoomCompensationProcessState Result(RoomCompensationInfo info) => GetResultRoomCompensationState(info);
    }

    [Fact]
    public void FailedRunsReportTheirCauseAndOtherStatesAreNotComplete()
    {
        var manager = new Manager();

        Assert.Equal(RoomCompensationProcessState.Complete, manager.Result(new RoomCompensationInfo { State = RoomCompensationState.Complete }));
        Assert.Equal(RoomCompensationProcessState.ErrorMicrophoneOff,
            manager.Result(new RoomCompensationInfo { State = RoomCompensationState.Failed, Error = RoomCompensationErrorState.NoSoundFromMic }));
        Assert.Equal(RoomCompensationProcessState.ErrorUnknown,
            manager.Result(new RoomCompensationInfo { State = RoomCompensationState.Failed, Error = null }));
        Assert.Equal(RoomCompensationProcessState.ErrorUnknown, manager.Result(new RoomCompensationInfo { State = RoomCompensationState.Measuring }));
    }
}
