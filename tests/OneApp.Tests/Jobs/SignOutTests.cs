using System.Net;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>Signing out revokes the token at the cloud and forgets it on the phone.</summary>
[Collection(AppJoin.Globals)]
public class SignOutTests
{
    [Fact]
    public async Task SigningOutRevokesTheTokenAndLeavesTheUserSignedOut()
    {
        using var app = new AppJoin();
        var authentication = app.Get<IAuthenticationManager>();
        Assert.Null((await authentication.SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var token = app.Get<IAccessTokenStorage>().AccessToken;

        authentication.DeleteTokens();

        // The revocation runs in the background; the phone's secure store (the test's) then loses the token.
        var secure = app.Get<ISecuredDataProvider>();
        for (var wait = 0; secure.Load<string>("AccessTokenStorageKey") != null && wait < 100; wait++)
        {
            await Task.Delay(50);
        }

        Assert.Null(secure.Load<string>("AccessTokenStorageKey"));
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", token);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync(app.BaseUrl + "/identity/connect/userinfo")).StatusCode);
    }
}
