/*
 * Shows a reset explanation screen as a body text and a description, both bound to the page model
 * and stacked with zero spacing. Everything is built once in the constructor, and the stack
 * becomes the page content only after both views are added.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;
using Microsoft.Maui.Controls;
using System.Reactive.Linq;

namespace OneApp.Pages.Products.Settings;

public class ProductTroubleshootResetPage : ContentArchetype
{
    private readonly ProductTroubleshootResetPageModel _viewModel;

    public ProductTroubleshootResetPage(ProductTroubleshootResetPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        SetupDesign();
    }

    private void SetupDesign()
    {
        var stackLayout = new StackLayout()
        {
            Spacing = 0,
        };

        var settingBody = new BodyTextView();
        settingBody.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        stackLayout.Children.Add(settingBody);

        var resetDescriptionView = new DescriptionView();
        resetDescriptionView.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
        stackLayout.Children.Add(resetDescriptionView);

        Container = stackLayout;
    }
}
