/*
 * Shows a single multi-line description label as the page content, with its span text bound to the
 * page model's LightsBodyText. The label is created before the binding is set, so the
 * constructor's call order matters.
 */
using System.ComponentModel;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Hardware;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Hardware;

public class LightsPage : ImageContentArchetype
{
    private readonly LightsViewModel _pageModel;
    
    private B11Label _description = null!;

    public LightsPage(LightsViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        
        GenerateDesign();
        SetBindings();
    }

    private void GenerateDesign()
    {
        _description = new B11Label
        {
            MaxLines = 0,
            Margin = new Thickness(16, 4, 16, 24)
        };

        Container = _description;
    }
    
    private void SetBindings()
    {
        _description.SetBinding(B11Label.SpanTextProperty, nameof(_pageModel.LightsBodyText));
    }
}
