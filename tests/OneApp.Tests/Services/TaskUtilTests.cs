using OneApp.Utilities;
using Xunit;

namespace OneApp.Tests.Services;

public class TaskUtilTests
{
    [Fact]
    public async Task WaitingForAllTellsATimeoutApartFromAllFinished()
    {
        var never = new TaskCompletionSource<int>().Task;

        Assert.Equal(TaskUtilResult.Timeout, await TaskUtil.WhenAllOrTimeoutAsync(TimeSpan.FromMilliseconds(50), Task.FromResult(1), never));
        Assert.Equal(TaskUtilResult.Success, await TaskUtil.WhenAllOrTimeoutAsync(TimeSpan.FromSeconds(30), Task.FromResult(1), Task.FromResult(2)));
    }
}
