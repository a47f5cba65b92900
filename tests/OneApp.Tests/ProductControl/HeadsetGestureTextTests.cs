using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.ProductControl;

public class HeadsetGestureTextTests
{
    /// <summary>
    /// The actions the headset's gesture mapping reports (CallAccept, NotUsed, VaTrigger) get the
    /// texts the customisation page gives accept call, nothing and the voice assistant, instead of
    /// throwing "Not implemented yet".
    /// </summary>
    [Fact]
    public void TheActionsTheHeadsetReportsHaveTheCustomisationPagesTexts()
    {
        Assert.Equal(
            [FeatureResources.DH2TutorialStep_AcceptCall_Title, FeatureResources.GeneralNothing, FeatureResources.GestureVoiceAssistant],
            new[] { GestureAction.CallAccept, GestureAction.NotUsed, GestureAction.VaTrigger }.Select(action => action.ToText()));
    }
}
