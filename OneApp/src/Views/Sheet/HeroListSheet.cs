/*
 * Builds a bottom sheet that lists selectable cells, split into tabbed groups, and hands the
 * chosen cell back through TaskCompletionSource. The constructor lays out a five-row grid: header,
 * tabs, scrolling cell list, bottom meta text and footer. Every row except the list starts at zero
 * height and is switched to Auto only when its content exists. Tapping a segment calls UpdateList,
 * which swaps the list source, footer binding and empty text in place. Selecting a cell or footer
 * completes the task and starts dismissal, and Closed completes it with null if nothing was
 * chosen.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Tabbars;
using OneApp.Controls.ViewModels.SelectableCells.DataTemplates;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Controls.Helpers;
using OneApp.Utilities.Threading;
using OneApp.Logging;
using OneApp.Core.TestAutomation;
using OneApp.Utilities.TestAutomation;

namespace OneApp.Views.Sheet;
public class HeroListSheet : HeroSheetBase
{
    #region fields

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HeroListSheet));
    private readonly HeroListSheetModel _model;
    private readonly Grid _contentGrid = new Grid();
    private readonly ScrollView _scrollView = new ScrollView();
    private StackLayout _cellStack;
    private B22Label _emptyLabel = new B22Label();
    private RowDefinition _headerRow = new RowDefinition();
    private RowDefinition _tabRow = new RowDefinition();
    private RowDefinition _bottomMetaDescriptionRow = new RowDefinition();
    private RowDefinition _footerRow = new RowDefinition();
    private SelectableActionCell _footerCell;
    #endregion

    #region public properties

    /// <summary>
    /// Callers await this for the chosen cell, or null when the sheet closes without a choice.
    /// RunContinuationsAsynchronously keeps the awaiting caller's continuation from running inline
    /// inside SetResult, which is called from the cell command.
    /// </summary>
    public TaskCompletionSource<SelectableCellViewModel> TaskCompletionSource { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

    #endregion

    #region constructors & destructors

    public HeroListSheet(HeroListSheetModel model)
    {
        _model = model;
        Title = _model.Title;
        PrepareUIElements();
    }

    #endregion

    #region public override methods

    public override void Closed(bool isCancelled)
    {
        try
        {
            // TrySetResult does nothing if OnCellSelected already set a result, so a selection
            // made before a cancelling close is kept rather than overwritten with null.
            if (isCancelled || !TaskCompletionSource.Task.IsCompleted)
            {
                // We need to return null when the sheet is closed to unblock the task
                TaskCompletionSource.TrySetResult(null);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Error occurred while closing {nameof(HeroListSheet)}");
            TaskCompletionSource.TrySetException(ex);
        }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // The height check compares against the parent's height scaled by MaxHeightRatio. Only a
        // sheet taller than that share of its parent calls SetContentRowToStar.
        if (height > 0 && Parent is View parent && height > parent.Height * HeroSheetBase.MaxHeightRatio)
        {
            SetContentRowToStar();
        }
    }

    public override void Opened()
    {
    }

    #endregion

    #region private & protected methods

    private void PrepareUIElements()
    {
        _contentGrid.RowSpacing = 0;
        // Rows start collapsed; AddDescriptionIfExpected, GenerateTabView,
        // AddBottomMetaDescription and SetFooterIfExpected each raise their own row only when the
        // model supplies that content.
        _tabRow.Height = 0;
        _headerRow.Height = 0;
        _footerRow.Height = 0;
        _bottomMetaDescriptionRow.Height = 0;

        // Row indexes used by the Add calls below are 0 header, 1 tabs, 2 cell list (Star, taking
        // the remaining space), 3 bottom meta text, 4 footer.
        _contentGrid.RowDefinitions = new RowDefinitionCollection
        {
            _headerRow,
            _tabRow,
            new RowDefinition { Height = GridLength.Star },
            _bottomMetaDescriptionRow,
            _footerRow
        };

        Content = _contentGrid;

        GenerateTabView();
        GenerateCells();
        AddDescriptionIfExpected();
        AddBottomMetaDescription();
        // Wires the command on the cells of every group, not just the first, so switching tabs
        // needs no rewiring. A group with a null List contributes no cells. Footer items are wired
        // separately in SetFooterIfExpected.
        _model.CellGroups?.SelectMany(tabGroup => tabGroup.List ?? Enumerable.Empty<SelectableCellViewModelBase>())
            .OfType<SelectableCellViewModel>()
            .ToList()
            .ForEach(cell =>
            {
                cell.Command = new RelayCommand<SelectableCellViewModel>(OnCellSelected);
                cell.CommandParameter = cell;
            });
    }

    private void AddDescriptionIfExpected()
    {
        // Shown when either text is present; the view gets both values even if one is empty.
        if (!string.IsNullOrEmpty(_model.Description) || !string.IsNullOrEmpty(_model.MetaDescription))
        {
            var descriptionView = new Controls.Views.Text.BodyTextView
            {
                Text = _model.Description,
                MetaText = _model.MetaDescription,
            };
            _headerRow.Height = GridLength.Auto;
            _contentGrid.Add(descriptionView, 0, 0);
        }
    }

    private void AddBottomMetaDescription()
    {
        if (!string.IsNullOrEmpty(_model.BottomMetaDescription))
        {
            var bodyTextView = new Controls.Views.Text.DescriptionView
            {
                Text = _model.BottomMetaDescription,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            _bottomMetaDescriptionRow.Height = GridLength.Auto;
            _contentGrid.Add(bodyTextView, 0, 3);
        }
    }

    private void GenerateTabView()
    {
        // show only when there is more than 1 tab
        if (_model.CellGroups is { Count: > 1 })
        {
            _tabRow.Height = 72;
            var segmentedControl = new SegmentedControl()
            {
                Margin = new Thickness(16,0,16,8),
                BackgroundColor = RalvinexColors.ActionGrey
            };
            foreach (var item in _model.CellGroups)
            {
                // Null labels become empty segments.
                segmentedControl.AddSegment(item.Label ?? string.Empty);
            }

            // The first group starts selected, matching the list GenerateCells shows first.
            segmentedControl.SelectedSegment = _model.CellGroups?.FirstOrDefault()?.Label ?? string.Empty;
            // The segment's label string is passed to UpdateList, which finds the group by label.
            segmentedControl.OnTapCommand = new Command<string>(UpdateList);

            _contentGrid.Add(segmentedControl, 0, 1);
        }
    }

    private void GenerateCells()
    {
        _cellStack = new StackLayout
        {
            Spacing = 8,
            Margin = new Thickness(16, 0, 16, 0)
        };
        // The scroll bar is hidden but scrolling still works, and the Star row bounds the list's
        // height.
        _scrollView.Content = _cellStack;
        _scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

        _contentGrid.Add(_scrollView, 0, 2);
        BindableLayout.SetItemTemplateSelector(_cellStack, new SelectableCellDataTemplateSelector());

        var selectedTabGroup = _model.CellGroups?.FirstOrDefault();
        // If CellGroups is null or empty the source is null, and the bindable layout shows the
        // empty view instead.
        BindableLayout.SetItemsSource(_cellStack, selectedTabGroup?.List);
        SetFooterIfExpected(selectedTabGroup);
        GenerateEmptyView(selectedTabGroup);
    }

    private void GenerateEmptyView(SelectableCellGroupViewModel selectedTabGroup)
    {
        var contentView = new ContentView()
        {
            HorizontalOptions = LayoutOptions.Fill,
            HeightRequest = 136,
        };

        _emptyLabel.TextColor = RalvinexColors.MetaGrey;
        _emptyLabel.HorizontalOptions = LayoutOptions.Center;
        _emptyLabel.VerticalOptions = LayoutOptions.Center;
        _emptyLabel.HorizontalTextAlignment = TextAlignment.Center;
        // The same label instance is kept in a field so UpdateList can change only its text when
        // tabs switch.
        _emptyLabel.Text = selectedTabGroup?.EmptyViewText;

        contentView.Content = _emptyLabel;

        BindableLayout.SetEmptyView(_cellStack, contentView);
    }

    private void UpdateList(string value)
    {
        // Groups are matched by label, so with duplicate labels the first matching group always
        // wins.
        var selectedTabGroup = _model.CellGroups?.FirstOrDefault(tabGroup => tabGroup.Label == value);
        if (selectedTabGroup is null)
        {
            return;
        }
        BindableLayout.SetItemsSource(_cellStack, selectedTabGroup.List);
        SetFooterIfExpected(selectedTabGroup);
        _emptyLabel.Text = selectedTabGroup.EmptyViewText;
    }

    private void SetFooterIfExpected(SelectableCellGroupViewModel selectedGroup)
    {
        // The footer cell and row are created once, for the first group that has a FooterItem.
        // Later groups reuse that cell by rebinding it in the else branch. A group without a
        // FooterItem leaves the current footer as it is.
        if (selectedGroup?.FooterItem is { } footerItem && _footerCell is { } == false)
        {
            // Top margin is 0 when bottom meta text sits directly above the footer, and 24
            // otherwise.
            var display = !string.IsNullOrEmpty(_model.BottomMetaDescription);
            StackLayout stackLayout = new StackLayout
            {
                Margin = new Thickness(16, display ? 0 : 24, 16, 8),
            };

            _footerCell = new SelectableActionCell
            {
                BindingContext = footerItem,
            };
            footerItem.Command = new RelayCommand<SelectableCellViewModel>(OnCellSelected);
            footerItem.CommandParameter = footerItem;
            stackLayout.Children.Add(_footerCell);
            _footerRow.Height = GridLength.Auto;
            _contentGrid.Add(stackLayout, 0, 4);
        }
        else if (selectedGroup?.FooterItem is { } newFooterItem && _footerCell is { })
        {
            _footerCell.BindingContext = newFooterItem;
            newFooterItem.Command = new RelayCommand<SelectableCellViewModel>(OnCellSelected);
            newFooterItem.CommandParameter = newFooterItem;
        }
    }

    private void OnCellSelected(SelectableCellViewModel e)
    {
        try
        {
            if (e is not null)
            {
                var result = e;
                // Completing the task returns the cell to the awaiting caller before the sheet
                // closes. When Closed runs afterwards, its TrySetResult(null) has no effect.
                TaskCompletionSource?.SetResult(result);
            }
            // Dont wait dismiss since we dont care about it and our tests do not
            BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync(), true);
        }
        catch (Exception ex)
        {
            // Any exception, including one from SetResult on an already completed task, is only
            // logged here.
            _logger.Warn("Unexpected error on cell selection: " + ex?.ToString());
        }
    }
    #endregion
}
