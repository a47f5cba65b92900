/*
 * Passes given text through unchanged, via a static helper for call sites.
 */
namespace OneApp.Strings;

public class AppCenter
{
    public static string Text(string text)
        => text;
}
