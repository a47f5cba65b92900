/*
 * Shows the remote-controls page model as a list and overrides nothing, so the list layout and row
 * cell type are the ListArchetype base's own.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.Cards;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Base;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.Utilities;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Pages.Products.Settings.Remote
{
    public class RemoteControlsListPage : ListArchetype
    {

        /// <summary>
        /// The constructor only passes the model to the base, which builds the list from it.
        /// </summary>
        public RemoteControlsListPage(RemoteControlsListPageModel model) : base(model)
        {
        }

    }
}
