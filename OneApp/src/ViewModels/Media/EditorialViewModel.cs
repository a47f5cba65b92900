/*
 * Wraps a DeezerEditorial as a media item. The constructor uses the editorial id as the item id
 * and copies its name and four picture sizes into the base item's title and art URLs. Opening the
 * item navigates to the editorial's collection, and the item has no context menu.
 */
using OneApp.Application.Services;
using OneApp.Controls.Menu;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Managers.Interfaces;

namespace OneApp.ViewModels.Media;

/// <summary>
/// View model for Deezer editorial
/// </summary>
public class EditorialViewModel : MediaItemViewModel
{
    public EditorialViewModel(DeezerEditorial editorial)
        : base(editorial.Id.ToString())
    {
        Editorial = editorial;
        Title = editorial.Name;
        ThumbnailUrl = editorial.PictureSmall;
        ArtMediumUrl = editorial.PictureMedium;
        ArtBigUrl = editorial.PictureBig;
        ArtXlUrl = editorial.PictureXl;
    }

    public DeezerEditorial Editorial { get; }

    public override bool IsRadio => false;
    public override bool IsDeezerRelated => true;

    /// <summary>
    /// Ignores the passed items and navigates to the editorial collection page using the
    /// editorial's id and name.
    /// </summary>
    public override void ShowMediaContent(IList<MediaItemViewModel> items)
    {
        NavigationService.Media.NavigateToDeezerEditorialCollection(Editorial.Id.ToString(), Editorial.Name);
    }

    protected override MenuInfo OnConstructItemMenu()
    {
        return null;
    }

    /// <summary>
    /// Resolves the Deezer music manager from the service container on each call.
    /// </summary>
    protected override IAppMediaManager OnPrepareManager()
    {
        return ServiceHelper.GetService<IDeezerMusicManager>();
    }
}
