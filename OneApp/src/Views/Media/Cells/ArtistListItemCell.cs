/*
 * Builds an artist row by binding an initials view to the context's InitialsVM and passing it to
 * the base cell through InsertLeftMediaContent.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.Controls.Views.Media;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Views.Media.Cells;

public class ArtistListItemCell : MediaListItemCellBase
{
    public ArtistListItemCell()
    {
        InitialsView initialsView = new(56d);
        initialsView.Bind(BindableObject.BindingContextProperty, nameof(ArtistListItemCellViewModel.InitialsVM));

        InsertLeftMediaContent(initialsView);
    }
}
