using OneApp.Play.Api.Gestures;
using Xunit;

namespace OneApp.Tests.Play;

public class GestureFunctionRulesTests
{
    [Fact]
    public void EachGestureStateAcceptsOnlyItsOwnFunctions()
    {
        // Music may clear a gesture (None); a call takes only volume and call handling; a single
        // earbud only the single-earbud variants.
        Assert.True(new HardwareUIData(HardwareUIPlayStatesEnum.Music, HardwareUIPlayFunctionsEnum.None, HardwareUIPlayGesturesEnum.RightTap).IsValid());
        Assert.True(new HardwareUIData(HardwareUIPlayStatesEnum.Call, HardwareUIPlayFunctionsEnum.CallWaitingAnswerEnd, HardwareUIPlayGesturesEnum.RightTap).IsValid());
        Assert.False(new HardwareUIData(HardwareUIPlayStatesEnum.Call, HardwareUIPlayFunctionsEnum.PlayPause, HardwareUIPlayGesturesEnum.RightTap).IsValid());
        Assert.True(new HardwareUIData(HardwareUIPlayStatesEnum.SingleEarbud, HardwareUIPlayFunctionsEnum.SingleEarbudSkipNext, HardwareUIPlayGesturesEnum.LeftTap).IsValid());
        Assert.False(new HardwareUIData(HardwareUIPlayStatesEnum.SingleEarbud, HardwareUIPlayFunctionsEnum.SkipNext, HardwareUIPlayGesturesEnum.LeftTap).IsValid());
        Assert.False(new HardwareUIData().IsValid());
    }
}
