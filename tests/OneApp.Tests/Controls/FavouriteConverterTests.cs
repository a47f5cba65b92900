using OneApp.Controls.Converters;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product.Preset;
using Xunit;

namespace OneApp.Tests.Controls;

public class FavouriteConverterTests
{
    [Fact]
    public void AnAlarmsPresetGetsItsOwnSlotIconAndNoPresetGetsTheFirst()
    {
        Assert.Equal(MenuIcons.Preset3Empty, FavouriteConverter.ConvertToMenuIcon(PresetKey.Preset3));
        Assert.Equal(MenuIcons.Preset1Empty, FavouriteConverter.ConvertToMenuIcon(null));
    }
}
