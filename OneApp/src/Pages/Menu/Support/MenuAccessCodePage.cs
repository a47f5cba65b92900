/*
 * Shows an access-code entry screen: a body text, a form field for the code and a description
 * below it, stacked with no spacing. Both texts are copied once from the page model during
 * construction. The form field takes the model's AccessCodeInput as its binding context.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support
{
    public class MenuAccessCodePage: ContentArchetype
    {
        private readonly MenuAccessCodePageModel _viewModel;

        public MenuAccessCodePage(MenuAccessCodePageModel model) : base(model)
        {
            // Must be set before SetupDesign runs, because the layout reads the model's
            // properties.
            _viewModel = model;

            SetupDesign();
        }

        private void SetupDesign()
        {
            // Texts are assigned rather than bound, so later changes to Description or
            // AccessCodeMetaText on the model are not shown.
            Container = new VerticalStackLayout
            {
                Spacing = 0,
                Children =
                {
                    new BodyTextView
                    {
                        Text = _viewModel.Description
                    },

                    new FormFieldView
                    {
                        BindingContext = _viewModel.AccessCodeInput
                    },

                    new DescriptionView
                    {
                        Text = _viewModel.AccessCodeMetaText
                    }
                }
            };
        }
    }
}
