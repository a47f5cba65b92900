/*
 * Shows a room-compensation switch cell, bound to its own switch sub-model, followed by a
 * description label bound to the page model's Description text.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

class ListeningPositionRoomCompensationPage : ContentArchetype
{
    private ListeningPositionRoomCompensationPageModel _viewModel;
    private readonly StackLayout _container = new();

    public ListeningPositionRoomCompensationPage(ListeningPositionRoomCompensationPageModel model) : base(model)
    {
        _viewModel = model;
        // The container is assigned before it has children. This works because the views added
        // afterwards go into that same StackLayout instance.
        SetupContainer();
        SetupViews();
    }

    private void SetupViews()
    {
        _container.Children.Add(new SwitchActionCell { BindingContext = _viewModel.RoomCompensationSwitch });
        var descriptionView = new DescriptionView();
        descriptionView.SetBinding(Label.TextProperty, nameof(_viewModel.Description));
        _container.Children.Add(descriptionView);
    }

    private void SetupContainer()
    {
        Container = _container;
    }
}
