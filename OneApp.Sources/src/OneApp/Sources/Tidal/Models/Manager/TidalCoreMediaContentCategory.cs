using OneApp.Sources.Shared.Models;
using System.Collections.Generic;

namespace OneApp.Sources.Tidal.Models.Manager;

/// <summary>
/// Typed container for one content category. Items starts empty, and IsReachable defaults to true
/// whatever isEnabled is passed.
/// </summary>
public class MediaContentCategory<TItem> : MediaContentCategoryBase
{
    /// <summary>
    /// Indicates if the category is enabled
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// Indicates if the category is reachable
    /// </summary>
    public bool IsReachable { get; set; } = true;

    public MediaContentCategory(MediaDataTypesEnum contentType, bool isEnabled = true) : base(contentType)
    {
        IsEnabled = isEnabled;
        Items = [];
    }

    /// <summary>
    /// Contents of the category
    /// </summary>
    public List<TItem> Items { get; set; }
}

/// <summary>
/// ContentType is fixed at construction and never changes afterwards.
/// </summary>
public abstract class MediaContentCategoryBase(MediaDataTypesEnum contentType)
{

    public MediaDataTypesEnum ContentType { get; } = contentType;
}
