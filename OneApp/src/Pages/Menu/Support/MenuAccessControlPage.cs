/*
 * Lays out two command cells, one to give control and one to take it, each followed by its own
 * description, in a vertical stack with no spacing. All content is read from the page model once,
 * during construction.
 */
using OneApp.Controls.ViewModels.ListItems.Actions;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support
{
    public class MenuAccessControlPage : ContentArchetype
    {
        private readonly MenuAccessControlPageModel _viewModel;

        public MenuAccessControlPage(MenuAccessControlPageModel model) : base(model)
        {
            // Assigned before SetupDesign, which dereferences it for every cell and text.
            _viewModel = model;

            SetupDesign();
        }

        private void SetupDesign()
        {
            // The order of the children places each command directly above the description that
            // explains it.
            Container = new VerticalStackLayout
            {
                Spacing = 0,
                Children =
            {
                new CommandActionCell(_viewModel.GiveControl),

                new DescriptionView
                {
                    Text = _viewModel.GiveControlMetaText
                },

                new CommandActionCell(_viewModel.TakeControl),

                new DescriptionView
                {
                    Text = _viewModel.TakeControlMetaText
                }
            }
            };
        }
    }
}
