using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace OneApp.Controls.Common;

/// <summary>
/// Observable collection whose change events reach the bound views on the UI thread, whatever
/// thread changes it.
/// </summary>
public class DispatchedObservableCollection<T> : ObservableCollection<T>
{
    public DispatchedObservableCollection()
    {
    }

    public DispatchedObservableCollection(IEnumerable<T> items) : base(items ?? Enumerable.Empty<T>())
    {
    }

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
