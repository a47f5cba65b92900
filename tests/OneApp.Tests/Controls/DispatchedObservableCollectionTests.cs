using OneApp.Controls.Common;
using Xunit;

namespace OneApp.Tests.Controls;

public class DispatchedObservableCollectionTests
{
    [Fact]
    public void ARangeTakenFromTheListItselfIsAppendedOnce()
    {
        var list = new DispatchedObservableCollection<int>([1, 2]);

        list.AddRangeOnUI(list);

        Assert.Equal([1, 2, 1, 2], list);
    }
}
