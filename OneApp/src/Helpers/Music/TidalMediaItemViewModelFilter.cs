/*
 * Filters a fixed list of media item view models by a typed query. Title and description are
 * joined and cleaned with RemoveSpecialCharacters, and so is the query. An item matches when every
 * query word is a case-insensitive prefix of one of its words.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Extensions;
using OneApp.Utilities.Extensions;

namespace OneApp.Helpers.Music;

public class TidalMediaItemViewModelFilter
{
    private readonly List<MediaItemViewModelBase> _itemsToFilter;

    public TidalMediaItemViewModelFilter(List<MediaItemViewModelBase> itemsToFilter)
    {
        _itemsToFilter = itemsToFilter.ThrowIfParameterIsNull(nameof(itemsToFilter));
    }

    public List<MediaItemViewModelBase> Filter(string filterQuery)
    {
        // Only an exactly empty query returns the original list itself. Any other query, even
        // whitespace, builds a new list.
        if (filterQuery == string.Empty)
        {
            return _itemsToFilter;
        }

        return _itemsToFilter.Where(x => IsMatch(filterQuery, x)).ToList();
    }

    private bool IsMatch(string query, MediaItemViewModelBase mediaCellViewModel)
    {
        var text = mediaCellViewModel.TitleVM.Text + " " + mediaCellViewModel.DescriptionVM.Text;
        text = text.RemoveSpecialCharacters();

        var words = text.Split(' ');
        query = query.RemoveSpecialCharacters();
        // Example: query "lov so" matches the title "Love Song", because each query word is a
        // prefix of a title word.
        return query.Split(' ').All(x => words.Any(word => word.StartsWith(x, StringComparison.OrdinalIgnoreCase)));
    }
}
