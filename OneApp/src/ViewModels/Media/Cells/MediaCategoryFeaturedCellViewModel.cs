/*
 * Featured media category that holds its grid cells in a list, which starts empty rather than
 * null.
 */
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media.Cells;

public class MediaCategoryFeaturedCellViewModel : MediaCategoryViewModelBase
{
    #region Fields

    private List<MediaFeatureGridItemCellViewModel> _items = [];

    #endregion

    #region Constructors

    public MediaCategoryFeaturedCellViewModel(string title, MediaDataTypesEnum mediaDataType, string contentIdOrPath)
        : base(title, mediaDataType, contentIdOrPath)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Assigning a new list goes through Set; adding to the existing list does not pass through
    /// this setter.
    /// </summary>
    public List<MediaFeatureGridItemCellViewModel> Items { get => _items; set => Set(ref _items, value); }

    #endregion
}
