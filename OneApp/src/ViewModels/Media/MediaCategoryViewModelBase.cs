using OneApp.Core.Models;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;

/// <summary>
/// MediaCategoryViewModelBase is used for media "widgets" on home and other places.
/// The MediaCategoryViewModelBase is the base class for the different cateogries. 
/// </summary>
public class MediaCategoryViewModelBase : ViewModelBase
{
    /// <summary>
    /// The title is used only for the header; ContentIdOrPath defaults to an empty string when a
    /// category has no content link.
    /// </summary>
    public MediaCategoryViewModelBase(string title, MediaDataTypesEnum identificationObject, string contentIdOrPath = "")
    {
        IdentificationObject = identificationObject;
        ContentIdOrPath = contentIdOrPath;
        CategoryHeaderViewModel = new(title);
    }

    /// <summary>
    /// Left null unless a subclass assigns it.
    /// </summary>
    public string Id { get; protected set; }
    public string ContentIdOrPath { get; }

    /// <summary>
    /// Enables specific implementations if something is needed for a specific new category.
    /// </summary>
    public MediaDataTypesEnum IdentificationObject { get; }

    public MediaCategoryHeaderViewModel CategoryHeaderViewModel { get; }
}
