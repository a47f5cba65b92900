/*
 * Builds a consent page from a bound body text followed by three action cells: two command cells,
 * for the privacy policy and the terms of use, and one switch cell for accepting marketing. The
 * constructor fills a shared stack in order and then hands it to Container. Each cell takes its
 * data from its own child view model, not from the page.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Common;

namespace OneApp.Pages.ProductSetup.Common;

public class PushMarketingPermissionsPage : ContentArchetype
{
    private PushMarketingPermissionsViewModel _viewModel;
    private BodyTextView _bodyTextView;
    private StackLayout _stackLayout = new StackLayout();

    public PushMarketingPermissionsPage(PushMarketingPermissionsViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        SetupBodyView();
        SetupActionCells();
        SetupContainer();
    }

    private void SetupBodyView()
    {
        _bodyTextView = new BodyTextView();
        // Resolved by name against the page's binding context; only the name is taken from the
        // view model field.
        _bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        _stackLayout.Children.Add(_bodyTextView);
    }

    private void SetupActionCells()
    {
        // Each cell's BindingContext is a child view model, so the cell's bindings resolve there
        // and not on the page model.
        var privacyPolicyActionCell = new CommandActionCell
        {
            BindingContext = _viewModel.PrivacyPolicyCellViewModel,
        };

        var termsOfUseActionCell = new CommandActionCell
        {
            BindingContext = _viewModel.TermsOfUseCellViewModel,
        };

        var marketingPermissionActionCell = new SwitchActionCell
        {
            BindingContext = _viewModel.AcceptMarketingCellViewModel,
        };

        // The order of these Add calls is the order the cells appear on screen below the body
        // text.
        _stackLayout.Children.Add(privacyPolicyActionCell);
        _stackLayout.Children.Add(termsOfUseActionCell);
        _stackLayout.Children.Add(marketingPermissionActionCell);
    }

    private void SetupContainer()
    {
        _stackLayout.Spacing = 0;

        Container = new ContentView
        {
            Content = _stackLayout
        };
    }
}
