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
    /// The events the voice prompt page lists (Battery, HeadsetOn, CallHangup, CallReject, Mute, ...)
    /// reach the headset's own events: a write is attempted (and fails, the headset being away)
    /// instead of throwing on an event the converter did not know.
    /// </summary>
    [Fact]
    public async Task ThePromptsTheVoicePromptPageListsAreWrittenToTheHeadset()
    {
        var api = new VoicePromptApi(null!, DispatchProxy.Create<ITinyMessengerHub, Silent>(), () => false);

        var written = await api.SetAudioIndicatorsAsync(AudioIndicatorHelper.GetAudioIndicatorGroups()
            .SelectMany(group => group).Select(x => new AudioIndicatorModel(x, AudioIndicatorMethodsEnum.Tone)).ToList());

        Assert.False(written);
    }
}
