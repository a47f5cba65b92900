/*
 * Builds a list page whose rows use RadioActionCell and whose header holds a DescriptionView
 * showing the view model's HeaderText; the list rows themselves come from the ListArchetype base.
 */
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Utilities.Extensions;
using OneApp.Controls.Views.Text;
using OneApp.PageModels.Features.ProductSetup.Alexa;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Sections;
using OneApp.Controls.Models.ListItems;
using OneApp.Application.ViewModels.ListItems;
using OneApp.Controls.Common.Mvx.Collections;
using OneApp.Application.Resources;
using OneApp.Styles;
using OneApp.Utilities;

namespace OneApp.Pages.ProductSetup.Alexa
{
    public class ChooseAlexaLanguagePage : ListArchetype
    {
        readonly ChooseAlexaLanguageViewModel _viewModel;
        DescriptionView _descriptionView = null;
        public ChooseAlexaLanguagePage(ChooseAlexaLanguageViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            // Runs after the base constructor has received the view model, so the header is added
            // to an already set-up archetype.
            GenerateDesign();
        }

        /// <summary>
        /// Tells the ListArchetype base which cell type to use for each row's action view.
        /// </summary>
        public override Type ActionViewType => typeof(RadioActionCell);

        private void GenerateDesign()
        {
            _descriptionView = new DescriptionView();

            AddToHeader(_descriptionView);

            // The path comes from nameof, so renaming HeaderText in the view model breaks the
            // build here rather than failing silently at runtime.
            _descriptionView.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(ChooseAlexaLanguageViewModel.HeaderText));
        }
    }
}
