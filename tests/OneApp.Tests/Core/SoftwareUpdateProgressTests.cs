using OneApp.Core.Models.Product.Software;
using Xunit;

namespace OneApp.Tests.Core;

public class SoftwareUpdateProgressTests
{
    [Fact]
    public void The_flows_last_state_is_an_update_no_longer_in_progress()
    {
        // FinishSoftwareUpdateTask's state ends every update flow; the update pages enable Done/Continue only when it is not in progress.
        Assert.False(new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.DoneFlowCompleted).IsUpdateInProgress);
    }
}
