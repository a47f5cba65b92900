using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Playback;

namespace OneApp.Interfaces;

/// <summary>
/// Opens the action sheet for one media item, either a Tidal or a local item.
/// </summary>
public interface IMediaActionSheetManager
{
    /// <summary>
    /// Displays an action sheet, with different options related to the viewModel content, that can be Tidal or local items
    /// </summary>
    /// <param name="model">Item with all the info to know how to display the action sheet (can be Tidal or local items)</param>
    /// <param name="mediaDetailsParentContentItem"> Optional parameter only for TIDAL items that helps know if it's possible to navigate to track details</param>
    Task OpenActionSheetAsync(MediaItemViewModelBase model, IContentItem mediaDetailsParentContentItem = null);
}
