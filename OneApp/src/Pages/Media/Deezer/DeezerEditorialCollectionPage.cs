using OneApp.ViewModels.Media.Deezer;
using OneApp.Views.Radio;

namespace OneApp.Pages.Media.Deezer;

/// <summary>
/// A Deezer editorial collection: the model's media overview.
/// </summary>
public class DeezerEditorialCollectionPage : BasePage
{
    public DeezerEditorialCollectionPage(DeezerEditorialCollectionPageModel model) : base(model)
    {
        Content = new MediaOverviewContentView(model.MediaOverviewVM);
    }
}
