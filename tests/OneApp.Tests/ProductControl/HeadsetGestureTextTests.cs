using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.ProductControl;

public class HeadsetGestureTextTests
{
    /// <summary>
    /// The actions, gestures, components and contexts the headset's gesture mapping reports (CallAccept,
    /// NotUsed, VaTrigger; PressDouble, PressLong; TouchPanelLeft, WheelRight; ContextMusic, ContextBothEarbudsInCaseAndLidOpen)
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
        // The earbuds' force-press cells (the product's short, double, triple and long presses) title their sheets.
        Assert.Equal([FeatureResources.ProductControlMultiButtonSinglePress, FeatureResources.ProductSupportGestureDoublePress, FeatureResources.ProductSupportGestureTriplePress, FeatureResources.ProductSupportGesturePressAndHold],
            new[] { GestureType.ForcePressSingle, GestureType.PressDouble, GestureType.ForcePressTriple, GestureType.PressLong }.Select(gesture => gesture.ToText()));
        Assert.Equal([FeatureResources.GeneralMedia, GestureContext.CaseStateCaseOpen.ToText()],
            new[] { GestureContext.ContextMusic, GestureContext.ContextBothEarbudsInCaseAndLidOpen }.Select(context => context.ToText()));
    }
}
