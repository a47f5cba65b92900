/*
 * A horizontal row that pairs a red exclamation-circle icon with a vertically centred label, for
 * warning notes whose text is supplied later through SetText.
 */
using OneApp.Controls.Views.CollectionViews;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Extensions;
using OneApp.Styles;

namespace OneApp.Views.ListeningPosition;

public class ListeningPositionRoomSenseNoteView : StackLayout
{
    private readonly FontImageView _iconView = new();
    private readonly B21Label _textView = new();

    public ListeningPositionRoomSenseNoteView()
    {
        Margin = new Thickness(16, 0, 18, 8);
        Orientation = StackOrientation.Horizontal;
        Spacing = 8;

        _iconView.FontImage = FontImageEnum.ExclamationMarkCircleFillSmall;
        _iconView.TextColor = RalvinexColors.WarningRed;
        Children.Add(_iconView);

        _textView.VerticalOptions = LayoutOptions.Center;
        Children.Add(_textView);
    }

    /// <summary>
    /// Replaces only the label text and can be called at any time; the icon is fixed in the
    /// constructor.
    /// </summary>
    public void SetText(string text) => _textView.Text = text;
}
