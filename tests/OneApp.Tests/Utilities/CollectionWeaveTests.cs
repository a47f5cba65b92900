using OneApp.Utilities.Extensions;
using Xunit;

namespace OneApp.Tests.Utilities;

public class CollectionWeaveTests
{
    private sealed class Row
    {
        public Row(int id) => Id = id;

        public int Id { get; }
    }

    [Fact]
    public void WeaveWithCallbacksMatchesTheSourceOrderAndReportsRemovedAndAdded()
    {
        var kept = new Row(2);
        var products = new List<Row> { new(1), kept, new(3) };
        var removed = new List<int>();

        products.Weave(new[] { 4, 2, 5 }, (row, id) => row.Id == id, row => removed.Add(row.Id),
            id => id == 5 ? null! : new Row(id));

        Assert.Equal(new[] { 4, 2 }, products.Select(row => row.Id));
        Assert.Same(kept, products[1]);
        Assert.Equal(new[] { 3, 1 }, removed);
    }

    [Fact]
    public void WeaveWithoutReorderKeepsPositionsAndStillRemoves()
    {
        var rows = new List<Row> { new(1), new(2), new(3) };

        rows.Weave(new List<Row> { new(3), new(9), new(1) }, (a, b) => a.Id == b.Id, false);

        Assert.Equal(new[] { 1, 3, 9 }, rows.Select(row => row.Id));
    }
}
