using OneApp.Controls.ViewModels.Actions;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.Controls;

public class GestureSwitchActionViewModelTests
{
    [Fact]
    public void ALockedGroupShowsAnOnSwitchWithItsOwnTexts()
    {
        var viewModel = new GestureSwitchActionViewModel(new GestureModel(GesturesGroupControlOption.Call, GesturesControlLockStatus.Locked));

        Assert.True(viewModel.Value);
        Assert.Equal(FeatureResources.BaldwinGesturesGroupControlOptionCall, viewModel.Title);
        Assert.Equal(FeatureResources.BaldwinGesturesGroupControlOptionCallDescription, viewModel.Description);
    }

    [Fact]
    public void AnUnlistedGroupFallsBackToTheSliderTexts()
    {
        var viewModel = new GestureSwitchActionViewModel(new GestureModel(GesturesGroupControlOption.SliderControls, GesturesControlLockStatus.Unlocked));

        Assert.False(viewModel.Value);
        Assert.Equal(FeatureResources.BaldwinGesturesGroupControlOptionSlider, viewModel.Title);
    }
}
