/*
 * Adds a listening position card as the only header above the list. The card's speakers, product
 * and internal-use flag are bound by property name.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;
using OneApp.Themes.OneApp;
using OneApp.Views.ListeningPosition;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionSingleEditPage : ListArchetype
{
private readonly ListeningPositionSingleEditPageModel _pageModel;
public ListeningPositionSingleEditPage(ListeningPositionSingleEditPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupHeader();
    }

    private void SetupHeader()
    {
        AddToHeader(CreateCard());
    }

    private ListeningPositionCard CreateCard()
    {
        var card = new ListeningPositionCard();

        // nameof turns these into plain paths such as "Product" that resolve at runtime against
        // the card's inherited BindingContext, not against _pageModel. The card gets values only
        // when that context has these properties.
        card.SetBinding(ListeningPositionCard.SpeakersProperty, nameof(_pageModel.ExternalSpeakers));
        card.SetBinding(ListeningPositionCard.ProductProperty, nameof(_pageModel.Product));
        card.SetBinding(ListeningPositionCard.InternalUsedProperty, nameof(_pageModel.InternalSpeakersActive));

        return card;
    }
}
