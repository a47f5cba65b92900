using OneApp.Application.Factories;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Powerlink;
using Xunit;

namespace OneApp.Tests.Core;

public class PowerLinkSpeakerCatalogueTests
{
    [Fact]
    public void CloudTypeNumbersReachTheCatalogueEntryWithTheSameCloudIdAndUnknownIdsAreIgnored()
    {
        var catalogue = PowerLinkSpeakerTypeFactory.AllPowerLinkSpeakers;
        int count = catalogue.Count();

        PowerLinkSpeakerTypeFactory.AddCloudInformation(
        [
            new PowerLinkSpeakerType { CloudId = CloudIds.Zaldelio90, Name = "from cloud", TypeNumbers = [1234, 5678] },
            new PowerLinkSpeakerType { CloudId = Guid.NewGuid(), TypeNumbers = [42] }
        ]);

        Assert.Equal([1234, 5678], catalogue.Zaldelio90.TypeNumbers);
        Assert.Equal("Zaldelio 90", catalogue.Zaldelio90.Name);
        Assert.Equal(count, catalogue.Count());
        Assert.DoesNotContain(catalogue, x => x.TypeNumbers?.Contains(42) == true);
    }
}
