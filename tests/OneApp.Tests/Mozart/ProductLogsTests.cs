using OneApp.Core.Interfaces.Managers;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// On the Mozart product's troubleshoot page the user sends the product's logs (the send-logs page's primary
/// button, FeedbackManager.UploadLogsForSelectedProductAsync): the product is asked to upload them (POST /logupload).
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class ProductLogsTests
{
    [Fact]
    public async Task TheProductIsAskedToUploadItsLogs()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        Assert.True(await job.App.Get<IFeedbackManager>().UploadLogsForSelectedProductAsync(product.ProductInfo));
    }
}
