using System.Net;
using System.Net.Http;
using System.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Mozart;
using OneApp.Mozart.Extensions;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// Speaker group members' roles as the product names them, read through MozartApi.
/// </summary>
public class MozartSpeakerGroupRoleTests
{
    private sealed class Handler(string json) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
    }

    private static MozartApi Api(string json) =>
        new(new DiscoveredProduct { IpAddress = "127.0.0.1" }, new HttpClient(new Handler(json)));

    [Fact]
    public async Task AMembersRoleNameBecomesItsRoleAndGoesBackAsTheProductsName()
    {
        var response = await Api("{\"friendlyName\":\"Living room\",\"items\":[{\"id\":\"speakerlink_1\",\"role\":\"SubwooferLeft\"}]}")
            .SpeakerGroupApi.GetSpeakerGroupItem(Guid.NewGuid());

        var item = Assert.Single(response.Result.Items).MapToSpeakerGroupMemberItem();

        Assert.Equal(SpeakerGroupMemberRole.SubLeft, item.Role);
        Assert.Equal(SpeakerGroupRoleExtensions.Convert(SpeakerGroupMemberRole.SubLeft), item.MapToSpeakerGroupMember().Role);
    }
}
