/*
 * Shows the page model's list using command action rows, with a description below the list bound
 * to the model's speaker preset description text.
 */
using System;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

public class EditListeningModeZaldeLioPage : ListArchetype
{
    public EditListeningModeZaldeLioPage(EditListeningModeZaldeLioPageModel viewModel) : base(viewModel)
    {
        var descriptionView = new DescriptionView();
        descriptionView.SetBinding(Label.TextProperty, nameof(EditListeningModeZaldeLioPageModel.SpeakerPresetDescriptionText));
        BottomContent = descriptionView;
    }

    /// <summary>
    /// Tells the list archetype to draw each action as a CommandActionCell.
    /// </summary>
    public override Type ActionViewType => typeof(CommandActionCell);
}
