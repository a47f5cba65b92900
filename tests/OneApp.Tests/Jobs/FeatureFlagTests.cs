using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Messaging;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// The rule homes rest on: the cloud's flags, loaded once signed in, switch the feature on,
/// and a sign-out switches it off at once.
/// </summary>
[Collection(AppJoin.Globals)]
public class FeatureFlagTests
{
    [Fact]
    public async Task TheCloudsHomesFlagHoldsWhileSignedInAndIsForgottenAtSignOut()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var flags = app.Get<IFeatureFlagManager>();
        Assert.False(flags.LocationsEnabled(EvaluationContext.WithoutProductContext));

        Assert.True(await flags.LoadFeatureFlagsAsync());
        Assert.True(flags.LocationsEnabled(EvaluationContext.WithoutProductContext));

        app.Get<ITinyMessengerHub>().Publish(new SignedOutMessage());
        Assert.False(flags.LocationsEnabled(EvaluationContext.WithoutProductContext));
    }

    [Fact]
    public void AProductVersionRuleComparesVersionsNotText()
    {
        var context = new EvaluationContext("1820", "2.10.0");

        Assert.True(context.IsLocalRuleSatisfied(new FeatureFlagLocalRule
        {
            Type = FeatureFlagLocalRuleType.ProductVersion,
            Comparison = FeatureFlagLocalRuleComparison.GreaterThan,
            Value = "2.9.0"
        }));
    }
}
