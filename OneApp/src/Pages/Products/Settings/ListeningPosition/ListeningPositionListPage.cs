/*
 * Shows the page model's items as a list in which every action row is rendered as a
 * CommandActionCell.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

public class ListeningPositionListPage : ListArchetype
{
    public ListeningPositionListPage(ListeningPositionListPageModel pageModel) : base(pageModel) { }

    public override Type ActionViewType => typeof(CommandActionCell);
}
