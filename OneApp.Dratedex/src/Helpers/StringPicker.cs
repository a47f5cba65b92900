/*
 * Chooses between a preferred string and a fallback, treating null, empty or whitespace-only
 * preferred text as missing.
 */
namespace OneApp.Dratedex.Helpers
{
    public static class StringPicker
    {
        public static string TryGetPrimaryString(string goodString, string alternativeString)
        {
            return (string.IsNullOrWhiteSpace(goodString))
                ? alternativeString
                : goodString;
        }

        /// <summary>
        /// Returns the alternative only when the first string has content; otherwise returns empty.
        /// </summary>
        public static string GetAlternativeString(string goodString, string alternativeString)
        {
            return (string.IsNullOrWhiteSpace(goodString))
                ? string.Empty
                : alternativeString;
        }
    }
}
