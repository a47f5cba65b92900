namespace OneApp.Utilities.Filtering;

/// <summary>
/// Holds the full item list and gives the items that the predicate accepts for a filter text.
/// </summary>
public class ItemsFilter<T>
{
    private readonly Func<string, T, bool> _predicate;
    private IReadOnlyList<T> _allItems = Array.Empty<T>();

    public ItemsFilter(Func<string, T, bool> predicate)
    {
        _predicate = predicate;
    }

    public void SupplyWithAllItems(IEnumerable<T> items)
    {
        _allItems = items.ToList();
    }

    public IEnumerable<T> Filter(string filterText)
    {
        return _allItems.Where(item => _predicate(filterText, item));
    }
}
