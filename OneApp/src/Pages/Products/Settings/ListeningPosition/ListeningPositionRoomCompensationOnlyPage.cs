/*
 * Lays out a page in three areas: a looping wave animation with the product's front image over it
 * at the top, a bound description as the body, and a room-sensing view as the full-screen view.
 * The sensing view's visibility, the speaker being sensed, the full speaker list and the speaker
 * role all come from the page model. During construction the model receives the view's animation
 * command, so the model decides when the sensing animation runs. The three setup steps each assign
 * a separate base-page slot, so their order does not matter for layout.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using OneApp.Views.ListeningPosition;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

using BodyTextView = OneApp.Controls.Views.Text.BodyTextView;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

public class ListeningPositionRoomCompensationOnlyPage: OneApp.Layouts.Archetypes.Base.ContentArchetypeBase
{
    private ListeningPositionRoomCompensationOnlyPageModel _viewModel;

    public ListeningPositionRoomCompensationOnlyPage(ListeningPositionRoomCompensationOnlyPageModel model) : base(model, true)
    {
        _viewModel = model;
        SetupTopContent();
        SetupContent();
        SetupSensingView();
    }


    private void SetupTopContent()
    {
        Grid grid = new Grid();

        // The animation and the image share the grid's default cell. The image is added later, so
        // it is drawn on top of the animation.
        grid.Children.Add(new AppAnimationView
        {
            AutoPlay = true,
            RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse,
            AnimationType = LottieAnimationTypes.WaveSpeaker16,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
        });

        var productImage = new CustomImage()
        {
            ProductImage = ProductImageType.Front,
            Aspect = Aspect.AspectFit,
        };
        // Only the image source is bound. Its front view and aspect-fit scaling are fixed here.
        productImage.SetBinding(CustomImage.ProductInfoProperty, nameof(_viewModel.ProductInfo));
        grid.Children.Add(productImage);

        TopContainer = grid;
    }

    private void SetupContent()
    {
        var descriptionView = new BodyTextView();
        descriptionView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.DescriptionText));
        Container = descriptionView;
    }

    private void SetupSensingView()
    {
        var view = new ListeningPositionRoomSensingView();
        view.SetBinding(IsVisibleProperty, nameof(_viewModel.SensingViewVisible));
        view.SetBinding(ListeningPositionRoomSensingView.SpeakerSensingProperty, nameof(_viewModel.SensingSpeakerId));
        view.SetBinding(ListeningPositionRoomSensingView.AllSpeakersProperty, nameof(_viewModel.AllSpeakers));
        view.SetBinding(ListeningPositionRoomSensingView.SpeakerSensingRoleProperty, nameof(_viewModel.SpeakerRole));
        // The model keeps this view's command, so this view must be the one assigned as
        // FullScreenView below.
        _viewModel.RunRoomSenseAnimationCommand = view.RunAnimationCommand;

        FullScreenView = view;
    }
}
