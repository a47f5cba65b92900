/*
 * Shows the page model's header text above the list and uses SliderActionCell as the action view
 * type.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditLevelPage : ListeningPositionEditListBasePage
{
    public ListeningPositionEditLevelPage(ListeningPositionEditLevelPageModel pageModel) : base(pageModel)
    {
        AddToHeader(new BodyTextView(pageModel.HeaderBodyText));
    }

    public override Type ActionViewType => typeof(SliderActionCell);
}
