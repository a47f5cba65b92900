/*
 * Shows the stereo pair settings as a list page, and its overridden ActionViewType names
 * CommandActionCell as the view type for its rows.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;
using System;

namespace OneApp.Pages.Products.Settings {
    public class ProductSettingsForStereoPairPage : ListArchetype {
        public ProductSettingsForStereoPairPage(ProductSettingsForStereoPairPageViewModel model) : base(model) {
        }

        public override Type ActionViewType => typeof(CommandActionCell);
    }
}
