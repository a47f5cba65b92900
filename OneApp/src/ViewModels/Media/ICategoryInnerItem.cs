namespace OneApp.ViewModels.Media;

/// <summary>
/// An item that a media category cell lists among its inner items, of whichever kind.
/// </summary>
public interface ICategoryInnerItem
{
}
