using Microsoft.Maui.Dispatching;
using OneApp.Controls.Views.SelectableCells;
using OneApp.Host;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Controls;

[Collection(AppJoin.Globals)]
public class SwipeableCellTests
{
    [Fact]
    public void ABindingToTheCellFollowsItsChanges()
    {
        var dispatchers = DispatcherProvider.Current;
        DispatcherProvider.SetCurrent(new HostMainThread());
        try
        {
            var cell = new SwipeableCell();
            var label = new Label();
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: cell));

            cell.IsVisible = false;

            Assert.False(label.IsVisible);
        }
        finally
        {
            DispatcherProvider.SetCurrent(dispatchers);
        }
    }
}
