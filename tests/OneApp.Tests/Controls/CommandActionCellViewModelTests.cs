using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using Xunit;

namespace OneApp.Tests.Controls;

public class CommandActionCellViewModelTests
{
    [Fact]
    public void ChevronStandsInOnlyForAMissingRightImage()
    {
        var plain = new CommandActionCellViewModel("plain");
        var chevron = new CommandActionCellViewModel("chevron", isChevronVisible: true);
        var glyph = new CommandActionCellViewModel("glyph", rightFontImage: FontImageEnum.ExternalLink, isChevronVisible: true);

        Assert.False(plain.GotRightImage);
        Assert.Equal(ImageType.ChevronRight, chevron.RightImage);
        Assert.True(chevron.GotRightImage);
        Assert.Null(glyph.RightImage);
        Assert.True(glyph.GotRightImage);
    }
}
