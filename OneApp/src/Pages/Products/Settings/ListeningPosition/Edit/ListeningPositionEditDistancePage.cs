/*
 * Builds a distance editor as an outer stack holding a header text and an inner item stack, then
 * fills the inner stack with one titled section per non-empty speaker group. The constructor
 * creates the fixed parts in order: container, header, then inner stack. OnInitialized then adds
 * sections for external, internal and virtual speakers in that order. The internal group gets an
 * extra see-more block whose visibility follows an IsInternalShown binding and whose tap runs the
 * page model's toggle command.
 */
using OneApp.Controls.Common;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Elements;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;
using OneApp.Strings;
using CommunityToolkit.Maui.Converters;
using System.Linq;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditDistancePage : ContentArchetype
{
    private readonly ListeningPositionEditDistancePageModel _pageModel;
    /// <summary>
    /// _stack is the page Container and _itemStack sits inside it below the header, so sections
    /// added later appear under the header text.
    /// </summary>
    private readonly VerticalStackLayout _stack = new();
    private readonly VerticalStackLayout _itemStack = new();

    public ListeningPositionEditDistancePage(ListeningPositionEditDistancePageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        SetupContainer();
        SetupHeader();
        SetupListStack();
    }

    protected override void OnInitialized()
    {
        // Any() is checked once here. A group that is empty at this moment gets no header or list
        // from this method, even if items arrive later.
        if (_pageModel.ExternalSpeakers.Any())
        {
            AddToList(_pageModel.ExternalSpeakers, _pageModel.ExternalHeaderText);
        }

        if (_pageModel.InternalSpeakers.Any())
        {
            AddToList(_pageModel.InternalSpeakers, _pageModel.InternalHeaderText);
            AddSeeMoreInternalSpeakers();
        }

        if (_pageModel.VirtualSpeakers.Any())
        {
            AddToList(_pageModel.VirtualSpeakers, _pageModel.VirtualHeaderText);
        }

        base.OnInitialized();
    }

    private void SetupContainer()
    {
        _stack.Spacing = 0;
        Container = _stack;
    }

    private void SetupHeader()
    {
        var bodyView = new BodyTextView(_pageModel.HeaderBodyText);
        _stack.Children.Add(bodyView);
    }

    private void SetupListStack()
    {
        _itemStack.Spacing = 0;
        _stack.Children.Add(_itemStack);
    }

    /// <summary>
    /// BindableLayout creates one EntryActionCell per item and keeps the cells in step with the
    /// collection's change notifications. The header is a plain view and stays even if the
    /// collection later empties.
    /// </summary>
    private void AddToList(DispatchedObservableCollection<EntryActionCellViewModel> collection, string title)
    {
        var headerView = new SectionHeaderForArchetypeView
        {
            SubTitle = title
        };

        _itemStack.Children.Add(headerView);

        var entryCells = new VerticalStackLayout
        {
            Spacing = 0
        };

        BindableLayout.SetItemTemplate(entryCells, new DataTemplate(typeof(EntryActionCell)));
        BindableLayout.SetItemsSource(entryCells, collection);

        _itemStack.Children.Add(entryCells);
    }
    private void AddSeeMoreInternalSpeakers()
    {
        var spacerView = new SpacingView();

        // The spacer shows while IsInternalShown is false and the hidden description while it is
        // true, so exactly one of the two is visible. The path resolves against the inherited
        // BindingContext.
        spacerView.SetBinding(
            VisualElement.IsVisibleProperty,
            new Binding("IsInternalShown", converter: new InvertedBoolConverter())
        );

        var seeMoreDescriptionView = new DescriptionView
        {
            Text = FeatureResources.SetIndiviualDistances,
            HorizontalTextAlignment = TextAlignment.Center
        };

        var hiddenDescriptionView = new DescriptionView
        {
            Text = FeatureResources.SetIndiviualDistancesDescription
        };

        hiddenDescriptionView.SetBinding(VisualElement.IsVisibleProperty, "IsInternalShown");

        seeMoreDescriptionView.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = _pageModel.ToggleSeeMoreInternalSpeakers
        });

        _itemStack.Add(spacerView);
        _itemStack.Add(hiddenDescriptionView);
        _itemStack.Add(seeMoreDescriptionView);
    }
}
