using OneApp.PageModels.Music;
using OneApp.Views.Radio;

namespace OneApp.Pages.Music;

/// <summary>
/// An editorial collection: the model's media overview.
/// </summary>
public class EditorialCollectionPage : BasePage
{
    public EditorialCollectionPage(EditorialCollectionPageViewModel model) : base(model)
    {
        Content = new MediaOverviewContentView(model.MediaOverviewVM);
    }
}
