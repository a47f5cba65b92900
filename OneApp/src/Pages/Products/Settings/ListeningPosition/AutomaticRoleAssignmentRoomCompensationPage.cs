/*
 * Builds a fixed-layout page in which a welcome view sits in a grid and a sensing view serves as
 * the full-screen view, each shown or hidden through the page model's visibility flags. The
 * constructor gives the model two commands: one that hides this page's navigation back button, and
 * the sensing view's own animation command. With these the model can start the room-sense
 * animation and remove the back button without holding a reference to either view.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using OneApp.Views.ListeningPosition;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

class AutomaticRoleAssignmentRoomCompensationPage : FixedArchetype
{
    private AutomaticRoleAssignmentRoomCompensationPageModel _viewModel;

    private readonly Grid _container = new();
    private readonly ListeningPositionRoomSenseWelcomeView _initialSensingView = new();
    private readonly ListeningPositionRoomSensingView _sensingView = new();

    public AutomaticRoleAssignmentRoomCompensationPage(AutomaticRoleAssignmentRoomCompensationPageModel model) : base(model)
    {
        _viewModel = model;
        
        // Wrapping the page method in a command lets the model hide the back button, for example
        // once sensing starts, without a page reference.
        _viewModel.RemoveBackButtonCommand = new Command(RemoveBackButton);

        Container = _container;

        SetupInitialView();
        SetupSensingView();
    }

    private void SetupInitialView()
    {
        _initialSensingView.SetBinding(IsVisibleProperty, nameof(_viewModel.InitialViewVisible));
        _initialSensingView.SetBinding(ListeningPositionRoomSenseWelcomeView.ProductProperty, nameof(_viewModel.Product));
        // Only the welcome view goes into the grid. The sensing view is shown through
        // FullScreenView instead.
        _container.Children.Add(_initialSensingView);
    }

    private void SetupSensingView()
    {
        _sensingView.SetBinding(IsVisibleProperty, nameof(_viewModel.SensingViewVisible));
        _sensingView.SetBinding(ListeningPositionRoomSensingView.SpeakerSensingProperty, nameof(_viewModel.SensingSpeakerId));
        _sensingView.SetBinding(ListeningPositionRoomSensingView.AllSpeakersProperty, nameof(_viewModel.AllSpeakers));
        _sensingView.SetBinding(ListeningPositionRoomSensingView.SpeakerSensingRoleProperty, nameof(_viewModel.SpeakerRole));

        // After this assignment, executing the model's command runs the view's animation. Creating
        // a new sensing view would leave the model pointing at the old one.
        _viewModel.RunRoomSenseAnimationCommand = _sensingView.RunAnimationCommand;

        FullScreenView = _sensingView;
    }

    private void RemoveBackButton()
    {
        NavigationPage.SetHasBackButton(this, false);
    }

}
