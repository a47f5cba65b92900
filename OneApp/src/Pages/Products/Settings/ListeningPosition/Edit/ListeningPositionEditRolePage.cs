/*
 * Shows the page model's BodyText as the header and uses CommandActionCell as the action view
 * type.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditRolePage : ListeningPositionEditListBasePage
{
    public ListeningPositionEditRolePage(ListeningPositionEditRolePageModel pageModel) : base(pageModel)
    {
        AddToHeader(new BodyTextView(pageModel.BodyText));
    }

    public override Type ActionViewType => typeof(CommandActionCell);
}
