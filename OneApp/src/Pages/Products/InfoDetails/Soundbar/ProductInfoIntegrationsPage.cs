/*
 * Shows one switch cell bound to the model's SwitchButton, with a description text below it,
 * stacked without spacing inside a content view.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails.SoundBar;

namespace OneApp.Pages.Products.InfoDetails.Soundbar
{
    public class ProductInfoIntegrationsPage : FixedArchetype
    {
        private ProductInfoIntegrationsPageModel _viewModel;
        /// <summary>
        /// The stack is created with the page and filled once by SetupDesign from the constructor.
        /// </summary>
        private readonly StackLayout _stackLayout = new();

        public ProductInfoIntegrationsPage(ProductInfoIntegrationsPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            SetupDesign();
        }

        private void SetupDesign()
        {
            var switchButton = new SwitchActionCell()
            {
                BindingContext = _viewModel.SwitchButton
            };

            _stackLayout.Children.Add(switchButton);

            var switchDescription = new DescriptionView();
            // SwitchBody binds by name against the page's inherited binding context, unlike the
            // switch, which gets SwitchButton directly as its context.
            switchDescription.SetBinding(DescriptionView.TextProperty, nameof(_viewModel.SwitchBody));
            _stackLayout.Children.Add(switchDescription);

            _stackLayout.Spacing = 0;
            Container = new ContentView { Content = _stackLayout };
        }
    }
}
