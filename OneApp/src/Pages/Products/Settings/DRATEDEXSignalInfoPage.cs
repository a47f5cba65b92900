/*
 * Shows a list page for signal information whose header carries one body-text view. That view is
 * built from the page model's body-text view model.
 */
using FFImageLoading.Maui;
using OneApp.Controls.Views.Actions;
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Styles;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Software;
using OneApp.Styles;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.ListItems;
using OneApp.PageModels.Features.Products.Settings;
using OneApp.Controls.Views.Text;
using OneApp.Controls.Views.Lists;

namespace OneApp.Pages.Products.Settings
{
    public class DRATEDEXSignalInfoPage : ListArchetype
    {
        public DRATEDEXSignalInfoPage(DRATEDEXSignalInfoPageModel model) : base(model)
        {
            // The view is built from the model's `BodyTextVM` directly rather than through a
            // property-name binding.
            BodyTextView bodyText = new BodyTextView(model.BodyTextVM);
            AddToHeader(bodyText);
        }
    }
}
