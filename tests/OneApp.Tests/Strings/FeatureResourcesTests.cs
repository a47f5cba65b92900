using System.Reflection;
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

    [Fact]
    public void EveryLabelAccessorFindsItsEntry()
    {
        var missing = typeof(FeatureResources).GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) == null)
            .Select(p => p.Name);

        Assert.Empty(missing);
    }
}
