namespace OneApp.Controls.Styles;

public static class ElementExtensions
{
    /// <summary>
    /// Runs the setup on the element and returns it, so an element can be set up where it is
    /// declared (e.g. inside a Children initializer).
    /// </summary>
    public static T Apply<T>(this T element, Action<T> setup) where T : Element
    {
        setup(element);
        return element;
    }
}
