using Microsoft.Maui.Dispatching;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.Views.Lists;
using OneApp.Host;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Controls;

[Collection(AppJoin.Globals)]
public class BindableGridLayoutTests
{
    [Fact]
    public void AnEmptyListClearsTheTilesShownBefore()
    {
        var dispatchers = DispatcherProvider.Current;
        DispatcherProvider.SetCurrent(new HostMainThread());
        try
        {
            var layout = new BindableGridLayout();
            layout.Items = [new GridSelectableItemViewModel("a", "A"), new GridSelectableItemViewModel("b", "B")];

            layout.Items = [];

            Assert.Empty(((Grid)layout.Content).Children);
        }
        finally
        {
            DispatcherProvider.SetCurrent(dispatchers);
        }
    }
}
