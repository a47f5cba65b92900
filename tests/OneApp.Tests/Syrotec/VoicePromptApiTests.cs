using System.Reflection;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Syrotec.Api.VoicePrompt;
using Xunit;

namespace OneApp.Tests.Syrotec;

public class VoicePromptApiTests
{
    public class Silent : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => null;
    }

    /// <summary>
    /// The events the voice prompt page names (BatteryLow, CallIncoming, CallEnded, CallRejected)
    /// reach the headset's own events: a write is attempted (and fails, the headset being away)
    /// instead of throwing on an event the converter did not know.
    /// </summary>
    [Fact]
    public async Task TheBatteryLowAndCallPromptsTheVoicePromptPageSetsAreWrittenToTheHeadset()
    {
        var api = new VoicePromptApi(null!, DispatchProxy.Create<ITinyMessengerHub, Silent>(), () => false);

        var written = await api.SetAudioIndicatorsAsync(
            [new(AudioIndicatorEventsEnum.BatteryLow, AudioIndicatorMethodsEnum.Tone), new(AudioIndicatorEventsEnum.CallIncoming, AudioIndicatorMethodsEnum.Tone),
             new(AudioIndicatorEventsEnum.CallEnded, AudioIndicatorMethodsEnum.Tone), new(AudioIndicatorEventsEnum.CallRejected, AudioIndicatorMethodsEnum.Tone)]);

        Assert.False(written);
    }
}
