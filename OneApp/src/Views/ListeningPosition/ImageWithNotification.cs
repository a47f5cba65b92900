/*
 * Shows an image filling the grid with a small round badge pinned to its top-right corner. The
 * badge text is set through SetText. The badge is built once in the constructor and stays in the
 * layout. SetText only changes its text and switches its background between grey and transparent.
 */
namespace OneApp.Views.ListeningPosition;

using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using Styles;

internal class ImageWithNotification : Grid
{
    public CustomImage Image { get; } = new CustomImage();

    private Frame _notificationBackground = new ();
    private B21Label _notificationText = new ();

    public ImageWithNotification()
    {
        SetupView();
    }

    public void SetText(string text)
    {
        _notificationText.Text = text;
        // Only null makes the badge background transparent. An empty string still gives the grey
        // circle.
        _notificationBackground.BackgroundColor = text != null ? RalvinexColors.SelectedGrey : RalvinexColors.Transparent;
    }

    private void SetupView()
    {
        Image.HorizontalOptions = LayoutOptions.Fill;
        Image.VerticalOptions = LayoutOptions.Fill;
        Children.Add(Image);

        _notificationText.HorizontalTextAlignment = TextAlignment.Center;
        _notificationText.VerticalOptions = LayoutOptions.Center;

        _notificationBackground.HasShadow = false;
        _notificationBackground.Padding = new Thickness(0);
        _notificationBackground.CornerRadius = 12;
        // A 24 by 24 box with corner radius 12 draws as a full circle.
        _notificationBackground.WidthRequest = 24;
        _notificationBackground.HeightRequest = 24;
        _notificationBackground.HorizontalOptions = LayoutOptions.End;
        _notificationBackground.VerticalOptions = LayoutOptions.Start;
        _notificationBackground.BackgroundColor = RalvinexColors.Transparent;
        _notificationBackground.Content = _notificationText;
        Children.Add(_notificationBackground);
    }
}
