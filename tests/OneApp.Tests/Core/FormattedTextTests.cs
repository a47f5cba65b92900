using OneApp.Core.Models.Common.Text;
using Xunit;

namespace OneApp.Tests.Core;

public class FormattedTextTests
{
    [Fact]
    public void AddBoldTagsIfMissingMakesAnUntaggedTextBoldButKeepsItsOwnBoldParts()
    {
        var untagged = new FormattedText("Create an account", addBoldTagsIfMissing: true);
        var tagged = new FormattedText("Create <b>an</b> account", addBoldTagsIfMissing: true);

        var span = Assert.Single(untagged.Spans);
        Assert.Equal("Create an account", span.Text);
        Assert.Equal("RalvinexSupreme-Bold", span.FontFamily);
        Assert.Equal(new[] { "Create ", "an", " account" }, tagged.Spans.Select(s => s.Text));
        Assert.Equal("RalvinexSupreme-Bold", tagged.Spans[1].FontFamily);
        Assert.NotEqual("RalvinexSupreme-Bold", tagged.Spans[0].FontFamily);
    }
}
