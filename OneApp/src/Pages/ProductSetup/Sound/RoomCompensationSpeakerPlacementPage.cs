/*
 * Lists speaker positions for room compensation under a header of body text. UseCreateCellOverride
 * returns true, and CreateViewCell supplies each cell. Each cell is a three-column row: a
 * placement image, the item name, and a check icon that is visible while the item is selected.
 * Tapping a row passes the item to the page model's ItemSelectedCommand.
 */
using OneApp.Application.Localisation;
using OneApp.Application.Models.Contracts;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Sound;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Sound;

public class RoomCompensationSpeakerPlacementPage : ListArchetype<SpeakerPositionRoomCompensationItemViewModel>
{
    private readonly RoomCompensationSpeakerPositionViewModel _viewModel;

    public RoomCompensationSpeakerPlacementPage(RoomCompensationSpeakerPositionViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        // The body text is copied once, not bound, so later changes to BodyText are not shown.
        var bodyTextView = new BodyTextView
        {
            Text = viewModel.BodyText
        };

        AddToHeader(bodyTextView);
    }

    public override bool UseCreateCellOverride => true;

    protected override ContentView? CreateViewCell()
    {
        // A vertical margin of 4 on each cell gives 8 units between neighbouring rows.
        return new ContentView
        {
            Content = CreateSpeakerPositionItem(),
            Margin = new Thickness(0, 4)
        };
    }

    private Grid CreateSpeakerPositionItem()
    {
        var container = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = SharedDimens.ButtonSideSpacing }
            },
            ColumnSpacing = SharedDimens.Spacing16,
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };

        var image = new CustomImage
        {
            Aspect = Aspect.AspectFit
        };
        // RoomCompensationConverter turns the item's Placement into the local image to show.
        image.SetBinding(CustomImage.LocalImageProperty, nameof(SpeakerPositionRoomCompensationItemViewModel.Placement),
            converter: new RoomCompensationConverter());

        container.Add(image, 0, 0);

        var label = new B12Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        label.SetBinding(Label.TextProperty, nameof(SpeakerPositionRoomCompensationItemViewModel.Name));
        container.Add(label, 1, 0);

        var checkmarkIcon = new CustomImage
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End,
            FontImage = FontImageEnum.Icon_Check
        };
        // Visibility follows IsSelected, so the check shows only on selected items.
        checkmarkIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(SpeakerPositionRoomCompensationItemViewModel.IsSelected));
        container.Add(checkmarkIcon, 2, 0);

        var tapGestureRecognizer = new TapGestureRecognizer
        {
            Command = _viewModel.ItemSelectedCommand
        };
        // The parameter binds to the cell's binding context itself, which is the item view model
        // passed to the command.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        container.GestureRecognizers.Add(tapGestureRecognizer);

        return container;
    }
}
