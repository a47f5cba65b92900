/*
 * Builds a vertical stack with three parts: body text, one command cell that binds to its own
 * sub-model, and a description label bound to the page model's DescriptionText.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

using BodyTextView = OneApp.Controls.Views.Text.BodyTextView;

class ListeningPositionPresetPage : ContentArchetype
{
    private readonly ListeningPositionPresetPageModel _viewModel;

    public ListeningPositionPresetPage(ListeningPositionPresetPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        CreateUiElements();
    }

    private void CreateUiElements()
    {
        var stack = new StackLayout();

        // The text is copied once at construction, so later changes to BodyText do not appear. The
        // description below is bound and does update.
        stack.Children.Add(new BodyTextView { Text = _viewModel.BodyText });
        // The cell binds against CommandActionCellViewModel, not the page model.
        stack.Children.Add(new CommandActionCell { BindingContext = _viewModel.CommandActionCellViewModel });
        var descriptionView = new DescriptionView();
        descriptionView.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
        stack.Children.Add(descriptionView);


        Container =  new ContentView
        {
	        Content = stack
        };
    }
}
