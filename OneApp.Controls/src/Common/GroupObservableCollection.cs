namespace OneApp.Controls.Common;

/// <summary>
/// One section of a grouped list: its items plus the Title, SubTitle and Footer the section
/// header and footer bind to.
/// </summary>
public class GroupObservableCollection<T> : DispatchedObservableCollection<T>
{
    private string _title;
    private string _subTitle;
    private string _footer;
    private string _typeName;

    public GroupObservableCollection(string subTitle)
    {
        _subTitle = subTitle;
    }

    public GroupObservableCollection(string subTitle, IEnumerable<T> items, string footer = null) : base(items)
    {
        _subTitle = subTitle;
        _footer = footer;
    }

    public GroupObservableCollection(string title, string subTitle, IEnumerable<T> items = null, string footer = null) : base(items)
    {
        _title = title;
        _subTitle = subTitle;
        _footer = footer;
    }

    public string Title
    {
        get => _title;
        set => SetField(ref _title, value, nameof(Title));
    }

    public string SubTitle
    {
        get => _subTitle;
        set => SetField(ref _subTitle, value, nameof(SubTitle));
    }

    public string Footer
    {
        get => _footer;
        set => SetField(ref _footer, value, nameof(Footer));
    }

    /// <summary>
    /// Free tag that tells groups of one list apart (e.g. a speaker kind).
    /// </summary>
    public string TypeName
    {
        get => _typeName;
        set => SetField(ref _typeName, value, nameof(TypeName));
    }

    private void SetField(ref string field, string value, string propertyName)
    {
        if (field == value)
            return;
        field = value;
        OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }
}
