/*
 * Parses enum names ignoring case, returning the given fallback value whenever parsing fails.
 */
namespace OneApp.Utilities
{
    public static class Enum<T> where T : struct
    {
        public static T ParseOrDefault(string input, T defaultValue = default(T))
        {
            if (System.Enum.TryParse(input, true, out T parsedValue))
            {
                return parsedValue;
            }

            return defaultValue;
        }
    }
}
