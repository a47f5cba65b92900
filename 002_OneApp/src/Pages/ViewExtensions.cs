namespace OneApp.Pages;

/// <summary>
/// Extensions the pages use while building their view trees in code.
/// </summary>
public static class ViewExtensions
{
    /// <summary>
    /// Runs the action on the object and hands the same object back, so a view can be set up
    /// (placed in a grid, bound, kept in a field) inside the expression that creates it.
    /// </summary>
    public static T Apply<T>(this T target, Action<T> action)
    {
        action(target);
        return target;
    }
}
