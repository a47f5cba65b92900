namespace OneApp.Strings.Unfinished;

/// <summary>
/// The DH14 group of <see cref="OneApp.Unfinished"/> for files that import its members statically.
/// </summary>
public static class DH14
{
    public static string DoNotTranslate(string text) => OneApp.Unfinished.DH14.DoNotTranslate(text);
}
