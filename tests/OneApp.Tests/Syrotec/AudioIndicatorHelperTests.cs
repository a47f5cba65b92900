using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Syrotec.Api.VoicePrompt;
using Xunit;

namespace OneApp.Tests.Syrotec;

public class AudioIndicatorHelperTests
{
    /// <summary>
    /// The product reports a meeting join as JoinMeeting; the play path offers it only as a voice
    /// prompt or nothing, never a tone.
    /// </summary>
    [Fact]
    public void PlayPath_MeetingJoinFromProduct_OffersVoiceOrNone()
    {
        var methods = AudioIndicatorHelper.GetPlaySupportedAudioIndicatorMethods(AudioIndicatorEventsEnum.JoinMeeting);

        Assert.Equal([AudioIndicatorMethodsEnum.Voice, AudioIndicatorMethodsEnum.None], methods);
    }

    /// <summary>
    /// Events without a play-path case fall back to the non-play rules.
    /// </summary>
    [Fact]
    public void PlayPath_OtherEvent_FallsBackToNonPlayRules()
    {
        var methods = AudioIndicatorHelper.GetPlaySupportedAudioIndicatorMethods(AudioIndicatorEventsEnum.HeadsetOn);

        Assert.Equal(AudioIndicatorHelper.GetSupportedAudioIndicatorMethods(AudioIndicatorEventsEnum.HeadsetOn), methods);
    }
}
