/*
 * Page whose only content is a description view, with its span text bound to the view model's body
 * text.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;

namespace OneApp.Pages.ProductSetup.Generic;

public class SetupCompleteVoiceAssistantPage : ImageContentArchetype
{
    private readonly SetupCompleteVoiceAssistantViewModel _viewModel;
    private DescriptionView _description;

    public SetupCompleteVoiceAssistantPage(SetupCompleteVoiceAssistantViewModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        // GenerateDesign must run before SetBindings, because it creates the view that SetBindings
        // binds.
        GenerateDesign();
        SetBindings();
    }

    private void GenerateDesign()
    {
        _description = new DescriptionView();

        Container = _description;
    }

    private void SetBindings()
    {
        _description.SetBinding(LabelBase.SpanTextProperty, nameof(_viewModel.BodyText));
    }
}
