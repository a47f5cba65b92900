using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.ProductControl;

public class HeadsetGestureTextTests
{
    /// <summary>
    /// The actions, components and contexts the headset's gesture mapping reports (CallAccept,
    /// NotUsed, VaTrigger; TouchPanelLeft, WheelRight; ContextMusic, ContextBothEarbudsInCaseAndLidOpen)
    /// get the texts the customisation page gives them, instead of throwing "Not implemented yet".
    /// </summary>
    [Fact]
    public void TheGesturesTheHeadsetReportsHaveTheCustomisationPagesTexts()
    {
        Assert.Equal(
            [FeatureResources.DH2TutorialStep_AcceptCall_Title, FeatureResources.GeneralNothing, FeatureResources.GestureVoiceAssistant],
            new[] { GestureAction.CallAccept, GestureAction.NotUsed, GestureAction.VaTrigger }.Select(action => action.ToText()));
        Assert.Equal([FeatureResources.GeneralLeftTouchDisk, FeatureResources.GeneralRightWheel],
            new[] { GestureComponent.TouchPanelLeft, GestureComponent.WheelRight }.Select(component => component.ToText()));
        Assert.Equal([FeatureResources.GeneralMedia, GestureContext.CaseStateCaseOpen.ToText()],
            new[] { GestureContext.ContextMusic, GestureContext.ContextBothEarbudsInCaseAndLidOpen }.Select(context => context.ToText()));
    }
}
