using OneApp.Application.Managers;
using OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Configuration;
using Xunit;

namespace OneApp.Tests.Application;

public class SetupWifiAndShopLinkTests
{
    [Fact]
    public void SetupWifiListLeavesOutProductAndSpeakerLinkHotspots()
    {
        var networks = new[] { "Home-5G", "Speaker-12345678.a123", "SpeakerLink-87654321", "Office" }
            .Select(ssid => (IWirelessNetwork)new Network(ssid));

        var shown = networks.Where(HotspotFilter.IsNotHotspot).Select(n => n.Ssid);

        Assert.Equal(new[] { "Home-5G", "Office" }, shown);
    }

    [Fact]
    public void CartLinkGoesUnderTheShopDomainAndCarriesTheTokenOnlyWhenSignedIn()
    {
        var configuration = new AppConfiguration { EcomWebAppDomain = "http://127.0.0.1:5000", Scopes = "api" };
        var tokens = new Tokens();
        var manager = new EcomUrlManager(tokens, configuration);

        var signedOut = manager.GetCartUrl("ecom:cart?id=7", "DK");
        tokens.AccessToken = "abc";
        var signedIn = manager.GetCartUrl("ecom:http://127.0.0.1:5001/cart?id=7", "DK");

        Assert.Equal("http://127.0.0.1:5000/cart?id=7&country=DK&isnativemobileapp=2", signedOut);
        Assert.Equal("http://127.0.0.1:5001/cart?id=7&country=DK&accesstoken=abc&tokentype=Bearer&expiresin=1296000&scope=api&isnativemobileapp=2", signedIn);
    }

    [Fact]
    public void CartLinkWithoutAQueryStartsItsParametersWithAQuestionMark()
    {
        var manager = new EcomUrlManager(new Tokens(), new AppConfiguration { EcomWebAppDomain = "http://127.0.0.1:5000" });

        Assert.Equal("http://127.0.0.1:5000/cart?country=DK&isnativemobileapp=2", manager.GetCartUrl("ecom:cart", "DK"));
    }

    private sealed record Network(string Ssid) : IWirelessNetwork
    {
        public string Encryption => "wpa2";
        public int? Rssi => -50;
        public string Quality => "good";
    }

    private sealed class Tokens : IAccessTokenStorage
    {
        public string AccessToken { get; set; }
        public string CurrentEmail { get; set; }
        public Impersonator Impersonator => null;
        public bool IsImpersonator => false;
        public bool IsSignedIn() => !string.IsNullOrEmpty(AccessToken);
        public bool DeleteAccessToken() => throw new NotSupportedException();
        public bool IsMatchingCurrentAccessToken(string accessTokenToCheck) => accessTokenToCheck == AccessToken;
        public AuthenticationResult ProcessTokenResponse(IdentityModel.Client.TokenResponse response, string username) => throw new NotSupportedException();
        public bool ProcessSocialSignIn(string accessToken) => throw new NotSupportedException();
        public void SaveImpersonator(Impersonator impersonator) => throw new NotSupportedException();
        public void DeleteImpersonator() => throw new NotSupportedException();
    }
}
