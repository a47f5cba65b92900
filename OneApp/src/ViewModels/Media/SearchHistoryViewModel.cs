/*
 * Search history list whose tap and clear actions come from the owner as commands. HasItems tells
 * whether the list has any entries.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media
{
  public class SearchHistoryViewModel : ControlViewModelBase
  {
    private ObservableCollection<string> _items;
    private bool _hasItems;

    public SearchHistoryViewModel(ICommand tappedCommand, ICommand clearHistoryCommand, string descriptionText)
    {
      Items = [];
      TappedCommand = tappedCommand;
      ClearHistoryCommand = clearHistoryCommand;
      DescriptionLabelText = descriptionText;
    }

    public ICommand TappedCommand { get; }

    public ICommand ClearHistoryCommand { get; }

    public string DescriptionLabelText { get; }

    public ObservableCollection<string> Items
    {
      get => _items;
      set
      {
        // HasItems is recomputed only when a new collection is assigned or UpdateHistory runs;
        // other direct edits to the collection leave it stale.
        if (Set(ref _items, value))
        {
          HasItems = _items.Any();
        }
      }
    }

    public bool HasItems
    {
      get => _hasItems;
      set => Set(ref _hasItems, value);
    }

    public void UpdateHistory(string item)
    {
      // Newest entry goes first, and nothing is deduplicated, so a repeated search appears twice.
      Items.Insert(0, item);
      HasItems = _items.Any();
    }
  }
}
