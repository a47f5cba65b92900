/*
 * Shows a page whose only body content is one text view displaying the view model's bullet
 * message.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class CaseUpdateWarningPage : ImageContentArchetype
{
    private readonly CaseUpdateWarningViewModel _viewModel;
    private BodyTextView _body;

    public CaseUpdateWarningPage(CaseUpdateWarningViewModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
    }

    protected override void OnViewLoadedAndVisible()
    {
        base.OnViewLoadedAndVisible();
        // Bindings are applied on each loaded-and-visible event rather than at construction, so
        // returning to the page sets the binding again.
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
