using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Generic.UXComponents;

/// <summary>
/// Heading of a sheet or page: a header text with a grey sub-header under it.
/// </summary>
public class HeaderView : VerticalStackLayout
{
    private readonly H3Label _header = new() { HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0 };
    private readonly B21Label _subHeader = new() { HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0, TextColor = RalvinexColors.MetaGrey };

    public HeaderView()
    {
        Spacing = 4;
        Margin = new Thickness(16, 8);
        Children.Add(_header);
        Children.Add(_subHeader);
    }

    public string HeaderText
    {
        get => _header.Text;
        set => _header.Text = value;
    }

    public string SubHeaderText
    {
        get => _subHeader.Text;
        set => _subHeader.Text = value;
    }
}
