namespace OneApp.Controls.Common;

/// <summary>
/// Source of a grouped list: a collection of sections.
/// </summary>
public class GroupListObservableCollection<T> : DispatchedObservableCollection<GroupObservableCollection<T>>
{
    public GroupListObservableCollection()
    {
    }

    public GroupListObservableCollection(IEnumerable<GroupObservableCollection<T>> groups) : base(groups)
    {
    }
}
