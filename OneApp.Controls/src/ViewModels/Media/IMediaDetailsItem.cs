namespace OneApp.Controls.ViewModels.Media;

/// <summary>
/// An item of a media details page's flat item list.
/// </summary>
public interface IMediaDetailsItem
{
}
