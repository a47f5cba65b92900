using OneApp.Core.Models.Product.Gesture;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Definitions;
using Xunit;

namespace OneApp.Tests.App;

public class SyrotecUiCustomisationDefinitionTests
{
    [Fact]
    public void TheHeadsetPageListsLeftThenRightThenCaseAndThePreZeroDayLayoutAddsTheForcePressToggles()
    {
        var sections = SyrotecUiCustomisationDefinition.GetDE16Config();
        Assert.Equal(11, sections.Count);
        Assert.Equal(Enumerable.Repeat(SyrotecUiCustomisationPartEnum.Left, 5)
                .Concat(Enumerable.Repeat(SyrotecUiCustomisationPartEnum.Right, 5))
                .Append(SyrotecUiCustomisationPartEnum.Case),
            sections.Select(s => s.Part));

        var preZeroDay = SyrotecUiCustomisationDefinition.GetDE16Config(usePreZeroDayConfig: true);
        Assert.Equal(13, preZeroDay.Count);
        var toggles = preZeroDay.SelectMany(s => s.Controls).OfType<SyrotecUiCustomisationToggleCellDefinition>()
            .Where(t => t.EnableDisableComponent == SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ForcePress);
        Assert.Equal(2, toggles.Count());
    }

    [Fact]
    public void TheZeroDayLayoutOffersTriplePressForCallsAndThePreZeroDayLayoutDoesNot()
    {
        static bool CallsOfferTriplePress(List<SyrotecUiCustomisationSection> sections) => sections[1].Controls
            .OfType<SyrotecUiCustomisationCommandCellDefinition>().Any(c => c.Mapping.Gesture == GestureType.ForcePressTriple);

        Assert.True(CallsOfferTriplePress(SyrotecUiCustomisationDefinition.GetDE16Config(useZeroDayConfig: true)));
        Assert.False(CallsOfferTriplePress(SyrotecUiCustomisationDefinition.GetDE16Config(usePreZeroDayConfig: true)));
    }
}
