using OneApp.Core.Models.VoiceAssistant;
using Xunit;

namespace OneApp.Tests.Core;

public class VoiceAssistantDataTests
{
    [Fact]
    public void ANewStatusOrStandbyKeepsWindNoiseReductionOn()
    {
        var data = VoiceAssistantData.FromPlay(VoiceAssistantStatusEnum.On, GVAOTAStatus.NoChange, AutomaticStandbyStatus.Enabled, WindNoiseReduction.On);

        Assert.Equal(WindNoiseReduction.On, data.UpdatedWith(VoiceAssistantStatusEnum.Sleep).WindNoiseReduction);
        Assert.Equal(WindNoiseReduction.On, data.UpdatedWith(AutomaticStandbyStatus.Disabled).WindNoiseReduction);
    }
}
