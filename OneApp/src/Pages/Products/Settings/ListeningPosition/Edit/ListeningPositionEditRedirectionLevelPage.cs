/*
 * A redirection level list page that adds no header and uses SliderActionCell as the action view
 * type.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditRedirectionLevelPage : ListeningPositionEditListBasePage
{
    public ListeningPositionEditRedirectionLevelPage(ListeningPositionEditRedirectionLevelPageModel pageModel)
        : base(pageModel)
    {
    }

    public override Type ActionViewType => typeof(SliderActionCell);
}
