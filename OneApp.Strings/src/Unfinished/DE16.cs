namespace Unfinished;

/// <summary>
/// The DE16 group of <see cref="OneApp.Unfinished"/> for files that import the Unfinished
/// namespace or its members statically.
/// </summary>
public static class DE16
{
    public static void TODO_BEFORE_RELEASE(string comment) => OneApp.Unfinished.DE16.TODO_BEFORE_RELEASE(comment);
}
