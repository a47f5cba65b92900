/*
 * Shows the send-logs screen as a single body text view whose main text and meta text bind to
 * BodyText and MetaText on the page model. It is built once in the constructor, wrapped in a
 * zero-spacing stack that becomes the page content.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;
using Microsoft.Maui.Controls;
using System.Reactive.Linq;

namespace OneApp.Pages.Products.Settings;

public class ProductTroubleshootSendLogsPage : ContentArchetype
{
    private readonly ProductTroubleshootSendLogsPageModel _viewModel;

    public ProductTroubleshootSendLogsPage(ProductTroubleshootSendLogsPageModel viewModel) : base(viewModel)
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
        settingBody.SetBinding(BodyTextView.MetaTextProperty, nameof(_viewModel.MetaText));
        stackLayout.Children.Add(settingBody);

        Container = stackLayout;
    }
}
