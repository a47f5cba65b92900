/*
 * Shows the speakers as a list of checkbox rows, with the model's Description text bound into a
 * body text view above the list.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

public class ListeningPositionSpeakersToIncludePage : ListArchetype
{
    public ListeningPositionSpeakersToIncludePage(ListeningPositionSpeakersToIncludePageModel model) : base(model)
    {
        var descriptionView = new BodyTextView();
        descriptionView.SetBinding(Controls.Views.Text.BodyTextView.TextProperty, nameof(model.Description));
        // The description goes into the list header, so it scrolls with the list instead of being
        // a fixed row.
        AddToHeader(descriptionView);
    }

    public override Type ActionViewType => typeof(CheckboxActionCell);
}
