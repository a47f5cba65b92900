/*
 * Shows the level info page model through the ImageTextArchetype layout and adds no behaviour of
 * its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionEditLevelInfoPage : ImageTextArchetype
{
    /// <summary>
    /// The base always receives true here.
    /// </summary>
    public ListeningPositionEditLevelInfoPage(ListeningPositionEditLevelInfoPageModel pageModel) : base(pageModel, true)
    {
    }
}
