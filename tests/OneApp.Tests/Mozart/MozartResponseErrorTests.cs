using System.Net;
using OneApp.Mozart;
using OneApp.SharedPlatforms.Models;
using Xunit;

namespace OneApp.Tests.Mozart;

public class MozartResponseErrorTests
{
    [Fact]
    public void AnHttpErrorStatusMeansTheProductAnswered()
    {
        var error = new MozartResponseError(new ApiException("Not Found", 404, "", null, null));

        Assert.True(error.DidReachProduct);
        Assert.Equal(404, error.StatusCode);
        Assert.Equal(StatusCodeType.Unknown, error.StatusCodeType);
    }

    [Fact]
    public void NoStatusMeansTheProductWasNotReached()
    {
        var error = new MozartResponseError(new ApiException("No response", 0, null, null, null));

        Assert.False(error.DidReachProduct);
        Assert.Equal(StatusCodeType.SocketClosed, error.StatusCodeType);
    }

    [Fact]
    public void OnlyAFailedConnectionMeansTheProductWasNotReached()
    {
        Assert.False(new MozartResponseError(new WebException("refused", WebExceptionStatus.ConnectFailure)).DidReachProduct);
        Assert.True(new MozartResponseError(new WebException("slow", WebExceptionStatus.Timeout)).DidReachProduct);
    }
}
