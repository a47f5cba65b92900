/*
 * Shows a page whose body is a single text view displaying the view model's bullet message.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;
  
public class BothSidesMustBeTurnedOnPage : ImageContentArchetype
{
    private readonly BothSidesMustBeTurnedOnViewModel _viewModel;
    private BodyTextView _body;
    
    public BothSidesMustBeTurnedOnPage(BothSidesMustBeTurnedOnViewModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
    }

    protected override void OnViewLoadedAndVisible()
    {
        base.OnViewLoadedAndVisible();
        // The binding is set each time the page becomes loaded and visible, not in the
        // constructor, so it is applied again on every appearance.
        SetBindings();
    }

    private void GenerateDesign()
    {
        _body = new BodyTextView();
        Container = _body;
    }
    private void SetBindings()
    {
        _body.SetBinding(BodyTextView.SpanTextProperty, $"{nameof(_viewModel.BulletMessage)}");
    }
}
