/*
 * Shows a model's grouped items in a grouped CollectionView inside a vertical stack. An optional
 * description header sits above the list and an optional button container below it. The
 * constructor builds the whole layout once from the model. While the sheet is open, it listens for
 * the model's OnShouldClose event and starts its own dismissal when that fires.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Text;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Threading;

namespace OneApp.Controls.Views.Sheets;

public class GroupedListSheet : TitleSwipeSheetBase
{
    private readonly GroupedListSheetModel _model;
    private readonly StackLayout _contentStack = new StackLayout();
    private readonly CollectionView _collectionView = new CollectionView();

    /// <summary>
    /// Title is copied before the layout is built. Tail truncation keeps a long title on one line
    /// and is applied only when the base provides a TitleLabel.
    /// </summary>
    public GroupedListSheet(GroupedListSheetModel model)
    {
        Title = model.Title;
        _model = model;

        PrepareUIElements();
        if (TitleLabel != null)
        {
            TitleLabel.LineBreakMode = LineBreakMode.TailTruncation;
        }
    }

    /// <summary>
    /// Unsubscribing here pairs with the subscription in Opened, so a closed sheet no longer reacts
    /// to the model and the model's event no longer holds a reference to it.
    /// </summary>
    public override void Closed(bool isCancelled)
    {
        _model.OnShouldClose -= OnShouldCloseFromViewModel;
    }

    public override void Opened()
    {
        _model.OnShouldClose += OnShouldCloseFromViewModel;
    }

    private void OnShouldCloseFromViewModel(object sender, EventArgs e)
    {
        BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync());
    }

    private void PrepareUIElements()
    {
        Content = _contentStack;
        AddDescriptionIfExpected();
        GenerateCells();
        SetBottomButtonsIfExpected();
    }

    private void AddDescriptionIfExpected()
    {
        // A header is created when any one of the three texts is present; for example, a model
        // with only FormattedMetaDescription gets a header whose Text and MetaText are passed as
        // null or empty.
        if (!string.IsNullOrEmpty(_model.Description) ||
            !string.IsNullOrEmpty(_model.MetaDescription) ||
            _model.FormattedMetaDescription != null)
        {
            _collectionView.Header = new BodyTextView
            {
                Text = _model.Description,
                MetaText = _model.MetaDescription,
                MetaSpanText = _model.FormattedMetaDescription
            };
        }
    }

    private void GenerateCells()
    {
        _collectionView.ItemTemplate = new ViewModels.ListItems.ActionCell.DataTemplates.ActionCellDataTemplateSelector();
        _collectionView.GroupHeaderTemplate = new DataTemplate(CreateGroupHeaderView);
        _collectionView.ItemsSource = _model.Groups;
        // With IsGrouped set, each entry of Groups is laid out as a group, with its header from
        // CreateGroupHeaderView and its children from the item template selector.
        _collectionView.IsGrouped = true;
        _contentStack.Children.Add(_collectionView);
    }

    private void SetBottomButtonsIfExpected()
    {
        if (_model.ButtonsContainerViewModel != null)
        {
            // The container's command dismisses the sheet.
            var buttonContainer = new ListSheetButtonContainer(new RelayCommand(async () => await RequestDismissFromSheetAsync()));
            buttonContainer.SetBindingsForContainer(_model.ButtonsContainerViewModel!);

            _contentStack.Children.Add(buttonContainer);
        }
    }

    private View CreateGroupHeaderView()
    {
        var sectionHeaderView = new SectionHeaderView();

        // These bindings have no explicit source, so they resolve against each group object the
        // CollectionView sets as the header's binding context, reading its Title and SubTitle.
        sectionHeaderView.SetBinding(SectionHeaderView.SubTitleProperty, new Binding("SubTitle"));
        sectionHeaderView.SetBinding(SectionHeaderView.TitleProperty, new Binding("Title"));

        return new ContentView
        {
            Content = sectionHeaderView
        };
    }
}
