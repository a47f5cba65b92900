/*
 * Builds a rename page as a gap-free vertical stack. It holds a name form field that binds to the
 * model's NameVM, a section header whose subtitle is copied once from YourSetupText, and a
 * listening-position card. The card draws the speakers, the product and whether internal speakers
 * are in use from bindings on the page model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Pages;
using OneApp.Views.ListeningPosition;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

public class ListeningPositionRenamePage : ContentArchetype
{
    private ListeningPositionRenamePageModel _viewModel;

    public ListeningPositionRenamePage(ListeningPositionRenamePageModel model) : base(model)
    {
        _viewModel = model;
        SetupView();
    }

    private void SetupView()
    {
        var stackLayout = new StackLayout
        {
            Spacing = 0,
        };

        var nameField = new FormFieldView();
        nameField.BindingContext = _viewModel.NameVM;
        stackLayout.Children.Add(nameField);

        var header = new SectionHeaderView()
        {
            SubTitle = _viewModel.YourSetupText
        };
        stackLayout.Children.Add(header);
        var listeningPositionCard = new ListeningPositionCard();
        // "FilteredList" and "InternalSpeakersActive" are string paths, unlike the nameof paths.
        // Renaming those model properties silently breaks these bindings instead of failing the
        // build.
        listeningPositionCard.SetBinding(ListeningPositionCard.SpeakersProperty, "FilteredList");
        listeningPositionCard.SetBinding(ListeningPositionCard.ProductProperty, nameof(_viewModel.Product));
        listeningPositionCard.SetBinding(ListeningPositionCard.InternalUsedProperty, "InternalSpeakersActive");
        stackLayout.Children.Add(listeningPositionCard);

        Container = stackLayout;
    }
}
