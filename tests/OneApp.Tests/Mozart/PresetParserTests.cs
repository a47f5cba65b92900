using OneApp.Application.Mappers;
using OneApp.Mozart;
using OneApp.Mozart.Helpers;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.Mozart;

public class PresetParserTests
{
    /// <summary>
    /// A favourite the product holds on its net radio source reads as the net radio source the
    /// favourite tile names (and the preset manager writes back as "netRadio"), not as an unnamed one.
    /// </summary>
    [Fact]
    public void ANetRadioFavouriteFromTheProductIsNamedNetRadio()
    {
        var preset = new MozartPreset { Id = "preset1", Title = "", ActionList = [], Source = new MozartSourceTypeEnum { Value = "netRadio" } };

        var data = new PresetParser().ParseMozartPresetToPresetData(preset);

        Assert.Equal(FeatureResources.FavouriteNetRadio, FavouriteMapper.ConvertToFriendlyName(data!.Source));
    }
}
