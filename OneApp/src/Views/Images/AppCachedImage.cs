using RalvinexDTO.Models;
using OneApp.Controls.Behaviors;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using LayoutOptions = Microsoft.Maui.Controls.LayoutOptions;

namespace OneApp.Views.Images;

/// <summary>
/// Represents an image view that fetches a remote image from the cache
/// </summary>
public class AppCachedImage : FFImageLoading.Maui.CachedImage
{
    /// <summary>
    /// Identifies the LocalImage property.
    /// </summary>
    public static readonly BindableProperty LocalImageProperty = BindableProperty.Create(
        nameof(LocalImage),
        typeof(ImageType?),
        typeof(CustomImage),
        null,
        BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    public ImageType? LocalImage
    {
        get { return (ImageType?)GetValue(LocalImageProperty); }
        set { SetValue(LocalImageProperty, value); }
    }
}
