/*
 * Shared base for the listening position edit list pages; it only passes the page model to
 * ListArchetype<ViewModelBase>.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.Base;
using OneApp.Core.Models;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditListBasePage : ListArchetype<ViewModelBase>
{
    public ListeningPositionEditListBasePage(ListeningPositionEditListBasePageModel pageModel) : base(pageModel)
    {
    }
}
