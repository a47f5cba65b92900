/*
 * Shows the role info page model through the ImageTextArchetype layout and adds no behaviour of
 * its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionEditRoleInfoPage : ImageTextArchetype
{
    /// <summary>
    /// The base always receives true here.
    /// </summary>
    public ListeningPositionEditRoleInfoPage(ListeningPositionEditRoleInfoPageModel pageModel) : base(pageModel, true)
    {
    }
}
