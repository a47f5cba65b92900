namespace OneApp.Controls.Common;

/// <summary>
/// Section whose footer is a view model of its own (e.g. SectionFooterViewModel) rather than a
/// text.
/// </summary>
public class GroupObservableCollection<T, TFooter> : GroupObservableCollection<T>
{
    private TFooter _footer;

    public GroupObservableCollection(string subTitle, TFooter footer) : base(subTitle)
    {
        _footer = footer;
    }

    public GroupObservableCollection(string subTitle, TFooter footer, IEnumerable<T> items) : base(subTitle, items)
    {
        _footer = footer;
    }

    public GroupObservableCollection(string title, string subTitle, TFooter footer, IEnumerable<T> items) : base(title, subTitle, items)
    {
        _footer = footer;
    }

    public new TFooter Footer
    {
        get => _footer;
        set
        {
            _footer = value;
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Footer)));
        }
    }
}
