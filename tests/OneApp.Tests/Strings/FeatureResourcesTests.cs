using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.Strings;

public class FeatureResourcesTests
{
    [Fact]
    public void AccessorReturnsItsEntryFromTheEmbeddedResources()
    {
        Assert.Equal("A9Gen5TutorialStep_Join_HelpText", FeatureResources.A9Gen5TutorialStep_Join_HelpText);
    }
}
