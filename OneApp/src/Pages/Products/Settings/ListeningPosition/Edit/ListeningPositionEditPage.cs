/*
 * Puts a header above the list. It holds, in order, a listening position card, a section subtitle
 * showing the page model's NameString, and a name entry.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;
using OneApp.PageModels.ProductSetup.Pair;
using OneApp.StateOfProduct.Models.Core;
using OneApp.Themes.OneApp;
using OneApp.Views.ListeningPosition;
using Sentry.Protocol;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditPage : ListArchetype
{
    private readonly ListeningPositionEditPageModel _pageModel;
    public ListeningPositionEditPage(ListeningPositionEditPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupHeader();
    }

    private void SetupHeader()
    {
        var viewContainer = new VerticalStackLayout
        {
            Spacing = 0,
        };

        var subtitleLabel = new SectionHeaderView
        {
            SubTitle = _pageModel.NameString
        };

        // The entry's bindings resolve against NameEntry instead of against the page.
        var nameEntry = new EntryInput()
        {
            BindingContext = _pageModel.NameEntry
        };

        viewContainer.Add(CreateCard());
        viewContainer.Add(subtitleLabel);
        viewContainer.Add(nameEntry);

        AddToHeader(viewContainer);
    }

    private ListeningPositionCard CreateCard()
    {
        var card = new ListeningPositionCard();

        // nameof yields only the property name, for example "ExternalSpeakers". These paths
        // therefore resolve at runtime against the card's inherited BindingContext, not against
        // _pageModel directly, and they give values only when that context exposes these
        // properties.
        card.SetBinding(ListeningPositionCard.SpeakersProperty, nameof(_pageModel.ExternalSpeakers));
        card.SetBinding(ListeningPositionCard.ProductProperty, nameof(_pageModel.Product));
        card.SetBinding(ListeningPositionCard.InternalUsedProperty, nameof(_pageModel.InternalSpeakersActive));

        return card;
    }
}
