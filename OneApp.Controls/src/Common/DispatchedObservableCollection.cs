using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using OneApp.Core.Interfaces.Collections;

namespace OneApp.Controls.Common;

/// <summary>
/// Observable collection whose change events reach the bound views on the UI thread, whatever
/// thread changes it.
/// </summary>
public class DispatchedObservableCollection<T> : ObservableCollection<T>, IUICollection<T>
{
    public DispatchedObservableCollection()
    {
    }

    public DispatchedObservableCollection(IEnumerable<T> items) : base(items ?? Enumerable.Empty<T>())
    {
    }

    /// <summary>
    /// The change events are dispatched already, so the OnUI variants change the list directly.
    /// </summary>
    public void AddOnUI(T item) => Add(item);

    public void InsertOnUI(int index, T item) => Insert(index, item);

    public void RemoveOnUI(T item) => Remove(item);

    /// <summary>
    /// The items are copied first, so a range taken from this same list can be added to it.
    /// </summary>
    public void AddRangeOnUI(IEnumerable<T> items)
    {
        foreach (var item in items.ToList())
        {
            Add(item);
        }
    }

    public void ClearOnUI() => Clear();

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        Dispatch(() => base.OnCollectionChanged(e));
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        Dispatch(() => base.OnPropertyChanged(e));
    }

    private static void Dispatch(Action action)
    {
        var dispatcher = Microsoft.Maui.Controls.Application.Current?.Dispatcher;
        if (dispatcher == null || !dispatcher.IsDispatchRequired)
        {
            action();
        }
        else
        {
            dispatcher.Dispatch(action);
        }
    }
}
