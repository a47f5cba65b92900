/*
 * Builds a beta opt-in page as one stack of three wrapping text labels: body, description and
 * disclaimer. Each label's text is bound by name to a property of the page model.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings {
    public class ProductBetaOptInPage : ContentArchetype {

        readonly ProductBetaOptInPageModel _viewModel;

        B11Label _bodyTextView;
        B12Label _descriptionView;
        B12Label _disclaimerView;

        public ProductBetaOptInPage(ProductBetaOptInPageModel viewModel) : base(viewModel) {
            _viewModel = viewModel;
            CreateUIElements();
        }

        void CreateUIElements() {
            // With Spacing 0, the only gaps come from the label margins, which are 16 on the left
            // and right and 8 on top and bottom, so adjacent labels sit 8 + 8 = 16 apart.
            var stackLayout = new StackLayout {
                Spacing = 0
            };

            _bodyTextView = new B11Label() {
                MaxLines = 0,
                Margin = new Thickness(16, 8)
            };
            stackLayout.Add(_bodyTextView);

            _descriptionView = new B12Label() {
                MaxLines = 0,
                Margin = new Thickness(16, 8)
            };
            stackLayout.Add(_descriptionView);

            // The disclaimer is created, bound and added to the stack below the description.
            _disclaimerView = new B12Label {
                MaxLines = 0,
                Margin = new Thickness(16, 8),
                VerticalOptions = LayoutOptions.End
            };
            stackLayout.Add(_disclaimerView);

            // The names come from _viewModel's members, but the bindings resolve against each
            // label's inherited binding context rather than against _viewModel itself.
            _bodyTextView.SetBinding(Label.TextProperty, nameof(_viewModel.BodyText));
            _descriptionView.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
            _disclaimerView.SetBinding(Label.TextProperty, nameof(_viewModel.DisclaimerText));

            // Container is assigned last, once all three labels are added and bound.
            Container = stackLayout;
        }
    }
}
