using OneApp.Core.Models.Lazy;
using Xunit;

namespace OneApp.Tests.Core;

public class LazyResultTests
{
    [Fact]
    public void A_task_already_done_keeps_its_value_over_the_default()
    {
        var result = new LazyResult<int>(Task.FromResult(5), 0);

        Assert.Equal(LazyResultState.Success, result.State);
        Assert.Equal(5, result.GetValue());
    }
}
