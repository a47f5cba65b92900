using System.Text.Json;
using OneApp.Cloud;
using OneApp.Cloud.DTO.Support;
using OneApp.Core.Constants;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// The contact file the call-us page reads, fetched as MenuCallUsPageModel does from where its setting
/// points (the page's own load shows the loading overlay, whose fade the host does not run yet).
/// </summary>
[Collection(AppJoin.Globals)]
public class CallUsTests
{
    [Fact]
    public async Task TheContactFileListsTheSupportLinesByRegion()
    {
        using var app = new AppJoin();
        Environment.SetEnvironmentVariable("ONEAPP_CONTACT_US_URL", app.BaseUrl + "/support/contact-us.json");

        using var content = await app.Get<IAppContentClient>().GetContentAsync(SupportConstants.ContactUsUri);
        var lines = JsonSerializer.Deserialize<CallUsInformationDto>(content!, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;

        Assert.Equal(["Europe", "Americas"], lines.Keys);
        Assert.Equal(("Denmark", "+45 70 00 00 01"), (lines["Europe"][0].Country, lines["Europe"][0].Phone));
    }
}
