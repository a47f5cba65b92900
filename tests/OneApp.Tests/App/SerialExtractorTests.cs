using OneApp.Core.Models.Product;
using Xunit;

namespace OneApp.Tests.App;

public class SerialExtractorTests
{
    [Theory]
    [InlineData("Speaker 12345678", "12345678")]
    [InlineData("speakerlink-87654321.a123", "87654321")]
    [InlineData("Speaker 1234567", null)]
    [InlineData("Speaker 123456789", null)]
    [InlineData(null, null)]
    public void TheSerialIsARunOfExactlyEightDigitsInTheAdvertisedName(string name, string serial)
    {
        Assert.Equal(serial, SerialExtractor.GetSerialNumberFrom(name));
        Assert.Equal(serial != null, SerialExtractor.ContainsSerialNumber(name));
    }
}
