using OneApp.Platforms.Android.Services;
using Xunit;

namespace OneApp.Tests.App;

public class ExternalAppServiceTests
{
    [Fact]
    public void TheUpdatePromptOpensTheAppsOwnStorePage()
    {
        var context = global::Android.App.Application.Context;

        new AndroidExternalAppService().OpenBelreRaInStore();

        Assert.Contains(context.StartedActivities, intent =>
            intent.Action == global::Android.Content.Intent.ActionView
            && intent.DataString == "market://details?id=com.bang_allavel.OneApp");
    }
}
