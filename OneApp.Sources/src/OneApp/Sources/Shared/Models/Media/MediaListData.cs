using System;
using System.Collections.Generic;
using OneApp.Core.Data.Radio;

namespace OneApp.Sources.Shared.Models.Media;

/// <summary>
/// One named list of media items of a home content category, with whether its source can be
/// reached. Saved to and loaded from local storage as it is.
/// </summary>
public class MediaListData<T>
{
    private bool _isReachable = true;

    /// <summary>
    /// Raised when Update has replaced the items.
    /// </summary>
    public event EventHandler ItemsUpdated;

    /// <summary>
    /// Raised when IsReachable changes value.
    /// </summary>
    public event EventHandler IsReachableChanged;

    public string DisplayName { get; set; }

    public HomeContentCategory ContentCategory { get; set; }

    public List<T> Items { get; set; } = new();

    public bool IsReachable
    {
        get => _isReachable;
        set
        {
            if (_isReachable == value)
            {
                return;
            }

            _isReachable = value;
            IsReachableChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Takes the name, reachability and items of another list, converting each item; a null list
    /// changes nothing.
    /// </summary>
    public void Update<TSource>(MediaListData<TSource> source, Func<TSource, T> convert)
    {
        if (source == null)
        {
            return;
        }

        DisplayName = source.DisplayName;
        IsReachable = source.IsReachable;

        var items = new List<T>();
        foreach (var item in source.Items ?? [])
        {
            items.Add(convert(item));
        }

        Items = items;
        ItemsUpdated?.Invoke(this, EventArgs.Empty);
    }
}
