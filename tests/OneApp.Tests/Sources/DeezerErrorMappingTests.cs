using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Models.Message;
using OneApp.Sources.Deezer.Utilities;
using Xunit;

namespace OneApp.Tests.Sources;

public class DeezerErrorMappingTests
{
    /// <summary>Records what is published on the hub.</summary>
    public class HubRecorder : DispatchProxy
    {
        public List<object> Published { get; } = [];

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.Name == nameof(ITinyMessengerHub.Publish))
                Published.Add(args[0]);
            return null;
        }
    }

    private static async Task<(DeezerError Result, Exception Error, List<object> Published)> GetAsync(string answer)
    {
        var hub = DispatchProxy.Create<ITinyMessengerHub, HubRecorder>();
        var executor = new HttpRequestExecutor(new HandlerClientFactory(new RecordingHandler(_ =>
            new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer, Encoding.UTF8, "application/json") })));
        var request = new Request("http://127.0.0.1/user/me") { PostRequestExecutionStrategy = new DeezerPostExecutionStrategy(hub) };

        DeezerError result = null;
        var error = await Record.ExceptionAsync(async () => result = await executor.GetAsync<DeezerError>(request));
        return (result, error, ((HubRecorder)(object)hub).Published);
    }

    [Fact]
    public async Task AnErrorObjectInAnOkAnswerBecomesTheDeezerException()
    {
        var quota = await GetAsync("{\"error\":{\"type\":\"Exception\",\"message\":\"Quota limit exceeded\",\"code\":4}}");
        var oauth = await GetAsync("{\"error\":{\"type\":\"OAuthException\",\"message\":\"Invalid OAuth access token.\",\"code\":300}}");
        var data = await GetAsync("{\"type\":\"user\",\"message\":\"hello\",\"code\":1}");

        Assert.IsType<DeezerQuotaExceededException>(quota.Error);
        Assert.Empty(quota.Published);

        var failed = Assert.IsType<HttpDeezerErrorException>(oauth.Error);
        Assert.Equal(("OAuthException", 300), (failed.Type, failed.Code));
        Assert.IsType<DeezerAuthenticationFailedMessage>(Assert.Single(oauth.Published));

        Assert.Null(data.Error);
        Assert.Equal("hello", data.Result.Message);
    }
}
