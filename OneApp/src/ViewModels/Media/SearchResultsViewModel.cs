/*
 * Holds search result cells and the flags the view uses to choose between the results and an
 * empty-results message. Items can be replaced as a whole or added to through SetItems, so a page
 * can be appended after the threshold command fires. The empty message shows only when there are
 * no results and the query is valid, so HasValidSearchQuery needs to be set before the items
 * arrive.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media;

public class SearchResultsViewModel : ControlViewModelBase
{
    #region Fields

    private string? _noResultsText;
    private bool _hasResults;
    private bool _showEmptyResultsMessage;
    private bool _hasValidSearchQuery;
    private ObservableCollection<MediaListItemCellViewModelBase> _items = [];
    private RelayCommand? _remainingItemTresholdReachedCommand;

    #endregion

    #region Constructors

    public SearchResultsViewModel()
    {
        ShowEmptyResultsMessage=false;
        HasValidSearchQuery=false;
    }

    #endregion

    #region Properties

    public ObservableCollection<MediaListItemCellViewModelBase> Items
    {
        get => _items;
        set
        {
            // HasResults is recomputed only when a different collection is assigned, but the
            // message flag is recomputed on every assignment from the current HasResults.
            if(Set(ref _items, value))
            {
                HasResults = _items.Any();
            }

            if(HasResults == false && HasValidSearchQuery)
            {
                ShowEmptyResultsMessage = true;
            }
            else
            {
                ShowEmptyResultsMessage = false;
            }
        }
    }

    public RelayCommand? RemainingItemTresholdReachedCommand
    {
        get => _remainingItemTresholdReachedCommand;
        set => Set(ref _remainingItemTresholdReachedCommand, value);
    }

    public string? NoResultsText { get => _noResultsText; set => Set(ref _noResultsText, value); }

    public bool HasResults
    {
        get => _hasResults;
        private set => Set(ref _hasResults, value);
    }

    public bool ShowEmptyResultsMessage
    {
        get => _showEmptyResultsMessage;
        private set => Set(ref _showEmptyResultsMessage, value);
    }

    public bool HasValidSearchQuery
    {
        get => _hasValidSearchQuery;
        set => Set(ref _hasValidSearchQuery, value);
    }

    #endregion

    #region Methods

    public void SetItems(List<MediaListItemCellViewModelBase> mediaListItemCellViewModels)
    {
        // Computed from the existing and incoming items before appending: an empty Items plus an
        // empty batch gives false, while any earlier item keeps it true.
        HasResults = mediaListItemCellViewModels.Any() || Items.Any();

        ShowEmptyResultsMessage = HasResults == false && HasValidSearchQuery;

        // Items are added one at a time, so the collection raises a change for each one.
        foreach(var item in mediaListItemCellViewModels)
        {
            Items.Add(item);
        }
    }

    #endregion
}
