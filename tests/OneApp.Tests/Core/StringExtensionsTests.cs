using OneApp.Core.Extensions;
using Xunit;

namespace OneApp.Tests.Core;

public class StringExtensionsTests
{
    [Fact]
    public void RemoveTagsGivesPositionsInTheCleanedText()
    {
        var (text, tags) = StringExtensions.RemoveTags("Read <b>x</b> and <termslink>terms</termslink>.");

        Assert.Equal("Read x and terms.", text);
        Assert.Equal((5, 1), tags["b"][0]);
        Assert.Equal((11, 5), tags["termslink"][0]);
    }

    [Fact]
    public void RemoveTagsRefusesMismatchedTags()
    {
        Assert.Throws<ArgumentException>(() => StringExtensions.RemoveTags("<b>x</i>"));
    }

    [Fact]
    public void FullNamesSplitAndMerge()
    {
        Assert.Equal("Ann", "Ann Marie Lee".GetFirstName());
        Assert.Equal("Marie Lee", "Ann Marie Lee".GetLastName());
        Assert.Equal(string.Empty, "Ann".GetLastName());
        Assert.Equal("Cher", "Cher".MergeFirstNameAndLastName("Cher"));
        Assert.Equal("AL", "Ann  Lee".GetInitialsFromName());
    }

    [Fact]
    public void SimulationSerialsAndDemoAccountsAreRecognised()
    {
        Assert.True(Guid.NewGuid().ToString().IsSimulationSerialNumber());
        Assert.False("12345678".IsSimulationSerialNumber());
        Assert.False(((string)null).IsSimulationSerialNumber());
        Assert.True("someone@DEMO.vendor.example".IsDemoAccountEmail());
        Assert.False("someone@vendor.example".IsDemoAccountEmail());
    }
}
