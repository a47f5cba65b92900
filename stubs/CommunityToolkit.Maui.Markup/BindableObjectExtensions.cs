// Stand-in for CommunityToolkit.Maui.Markup (not served): fluent binding for C# markup. Sets a
// binding on the object and returns the object, so calls chain inside initializers.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

public static class BindableObjectExtensions
{
    public static TBindable Bind<TBindable>(
        this TBindable bindable,
        BindableProperty targetProperty,
        string path = ".",
        BindingMode mode = BindingMode.Default,
        IValueConverter? converter = null,
        object? converterParameter = null,
        string? stringFormat = null,
        object? source = null,
        object? targetNullValue = null,
        object? fallbackValue = null)
        where TBindable : BindableObject
    {
        bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source)
        {
            TargetNullValue = targetNullValue,
            FallbackValue = fallbackValue
        });
        return bindable;
    }
}
