/*
 * A grid item cell in a media feature category. It stores a type string and exposes the item's
 * image URL.
 */
using OneApp.Controls.ViewModels.Media;

namespace OneApp.ViewModels.Media.Cells;

using System;

public class MediaFeatureGridItemCellViewModel : MediaItemViewModelBase, ICategoryInnerItem
{
    public MediaFeatureGridItemCellViewModel(string type)
    {
        Type = type;
    }

    public string Type { get; }

    /// <summary>
    /// Read from ImageVM on every access, so no change notification is raised when the image
    /// changes.
    /// </summary>
    public string ImageUrl => ImageVM.ImageUrl;
}
