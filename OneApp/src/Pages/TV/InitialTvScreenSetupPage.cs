/*
 * Stacks a bound description above a body text view in the image-content archetype. Only the
 * description is bound. The body text is set once from the page model.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TV;

namespace OneApp.Pages.TV;

internal class InitialTvScreenSetupPage : ImageContentArchetype
{
    private readonly InitialTvScreenSetupPageModel _viewModel;
    private DescriptionView _description;

    public InitialTvScreenSetupPage(InitialTvScreenSetupPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
        // Called after GenerateDesign because it binds the _description field that method creates.
        SetBindings();
    }

    private void GenerateDesign()
    {
        var stackLayout = new StackLayout();
        _description = new DescriptionView();
        stackLayout.Children.Add(_description);
        
        // BodyText is copied when the page is built, so later changes to it in the page model are
        // not shown.
        var bodyText = new BodyTextView{Text = _viewModel.BodyText};
        stackLayout.Children.Add(bodyText);
        
        Container = stackLayout;
    }
    
    private void SetBindings()
    {
        _description.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
    }
}
