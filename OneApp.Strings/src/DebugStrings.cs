namespace OneApp.Strings;

public static class DebugStrings
{
    /// <summary>
    /// Returns the text unchanged. It tags debug wording as needing no translation.
    /// </summary>
    public static string NoNeedForTranslation(string text)
        => text;

    /// <summary>
    /// Returns the text unchanged; marks a literal at its call site as wording that stays as
    /// written and is never translated.
    /// </summary>
    public static string DoNotTranslate(this string text)
        => text;

    /// <summary>
    /// These are expression-bodied properties, so each read returns the same fixed literal.
    /// </summary>
    public static string BadPOOMessage
        => "Bad proof of ownership";

    public static string GoodPOOMessage
        => "Good proof of ownership";

    public static string ReconfiguringPOOMessage
        => "Reconfiguring started - double tap earbuds";
}
