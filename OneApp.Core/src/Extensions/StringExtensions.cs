using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OneApp.Core.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// The patterns are built and compiled on first use only, so unused helpers cost nothing at
    /// startup.
    /// </summary>
    private static readonly Lazy<Regex> _breakRegex = new Lazy<Regex>(() => new Regex(@"\s*\[break\]\s*", RegexOptions.Compiled));
    private static readonly Lazy<Regex> _quoteRegex = new Lazy<Regex>(() => new Regex(@"\s*\[qout\]\s*", RegexOptions.Compiled));

    public static string PrivacyLinkTag { get; } = "privacylink";
    public static string TermsLinkTag { get; } = "termslink";
    public static string IxnerenTermsLinkTag { get; } = "termslinkixneren";
    public static string ReadMoreLinkTag { get; } = "readmorelink";
    public static string AnnualReportLinkTag { get; } = "reportlink";
    public static string ProductsLinkTag { get; } = "productsLink";
    public static string LearnMoreLinkTag { get; } = "learnmorelink";
    public static string GoToTroubleshootLinkTag { get; } = "gototroubleshootlink";

    public static string ReplaceBreakKeywordsWithNewLines(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        // The pattern also removes whitespace around the keyword, so "a [break] b" becomes "a", a
        // new line, then "b".
        return _breakRegex.Value.Replace(text, Environment.NewLine);
    }

    public static string ReplaceQuotTagWithGivenString(this string text, string replacement)
    {
        // Unlike the break helper, this one has no guard, so a null text throws here.
        return _quoteRegex.Value.Replace(text, replacement);
    }

    public static string ReplaceQuotTagWithQuote(this string text)
    {
        return ReplaceQuotTagWithGivenString(text, "\"");
    }

    public static string FormatDateStringToInvariantCulture(this string date)
    {
        // The date is parsed with the current culture, so an ambiguous date like "03/04/2024" can
        // be read differently per device. Only the output format is fixed.
        if (DateTime.TryParse(date, out var parsedDate))
        {
            return parsedDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        return string.Empty;
    }

    /// <summary>
    /// Strips all opening and closing tags, that are formatted as follows: &lt;tag>text&lt;/tag>
    /// and returns a dictionary that contains the tags name mapped to the start index and end of the removed tags that
    /// were in the provided input string 
    /// </summary>
    /// <param name="input">The input string that should be stripped of tags</param>
    /// <returns>Tuple, with cleaned input, and dictionary of removed tags and indexes where the character index
    /// where the tag was removed in the original input, and length of tagged section</returns>
    /// <exception cref="ArgumentException">Tags are required to be the same. Therefore overlapping tags will cause an error</exception>
    public static (string Input, IDictionary<string, IList<(int startIndex, int length)>> Tags) RemoveTags(string input)
    {
        // The lazy quantifiers make each match stop at the nearest closing tag. With nested tags,
        // the names then differ and the exception below is thrown.
        var regex = new Regex("<([^/]+?)>(.*?)</(.+?)>");
        var dict = new Dictionary<string, IList<(int, int)>>();
        if (string.IsNullOrEmpty(input))
        {
            return (string.Empty, dict);
        }

        var removedCharacters = 0;
        return (
        regex.Replace(input, (match) =>
        {
            var startTag = match.Groups[1].Value;
            var innerText = match.Groups[2].Value;
            var innerTagIndex = match.Groups[2].Index;
            var endTag = match.Groups[3].Value;

            if (startTag != endTag)
            {
                throw new ArgumentException($"Tags cannot be nested. Found start tag {startTag} with end tag {endTag} at position {match.Index}");
            }

            // For "<b>hi</b>", the start tag "<b>" is 1 + 2 = 3 characters long and the end tag
            // "</b>" is 4.
            var startTagLength = startTag.Length + 2;
            var endTagLength = startTagLength + 1;
            // The position is given in the cleaned output, so the length of all earlier removed
            // tags is subtracted. For "<b>x</b><i>y</i>", "y" is at 12 - 3 - 7 = 2.
            var correctedIndex = innerTagIndex - startTagLength - removedCharacters;

            if (dict.ContainsKey(startTag))
            {
                dict[startTag].Add((correctedIndex, innerText.Length));
            }
            else
            {
                dict[startTag] = new List<(int, int)> { (correctedIndex, innerText.Length) };
            }

            // The total must be updated only after this match's position is worked out, or the
            // match would be shifted by its own tags.
            removedCharacters += startTagLength;
            removedCharacters += endTagLength;

            return innerText;
        }), dict);
    }

    public static string SafeFormat(this string parameter, params object[] args)
    {
        try
        {
            if (parameter == null || args == null)
            {
                return string.Empty;
            }

            return string.Format(parameter, args);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public static string ThrowIfParameterIsNullOrWhiteSpace(this string stringToCheck, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(stringToCheck))] string parameterName = null)
    {
        if (string.IsNullOrWhiteSpace(stringToCheck))
        {
            throw new ArgumentOutOfRangeException(parameterName, "Cannot be null or whitespace.");
        }

        return stringToCheck;
    }

    public static string Repeat(this string toRepeat, int count, string seperator = "", string startString = "", string endString = "")
    {
        if (!string.IsNullOrEmpty(toRepeat))
        {
            var builder = new StringBuilder();
            builder.Append(startString);

            // A count of zero or less still returns the start and end strings joined together.
            for (var index = 0; index < count; index++)
            {
                builder.Append(toRepeat);

                // The separator goes only between copies, never after the last one.
                if (index < (count - 1))
                {
                    builder.Append(seperator);
                }
            }

            return builder.Append(endString).ToString();
        }

        return string.Empty;
    }

    public static string RemoveSpecialCharacters(this string stringToTrim)
    {
        // Whitespace is kept so that words stay apart. A null input throws.
        return new string(stringToTrim.ToCharArray().Where(x => char.IsLetterOrDigit(x) || char.IsWhiteSpace(x)).ToArray());
    }

    public static string GetFirstName(this string fullName)
    {
        var dividedNames = GetNames(fullName);
        return dividedNames.Length > 0 ? dividedNames[0] : string.Empty;
    }

    public static string GetLastName(this string fullName)
    {
        var dividedNames = GetNames(fullName);
        if (dividedNames.Length == 0 || dividedNames.Length == 1)
        {
            return string.Empty;
        }

        var lastName = string.Empty;
        for (var i = 1; i < dividedNames.Length; i++)
        {
            var namePart = dividedNames[i];
            // Every part after the first counts as the last name. For "Ann Marie Lee", this gives
            // "Marie Lee".
            lastName = $"{lastName} {namePart}";
        }

        return lastName.Trim();
    }

    public static string MergeFirstNameAndLastName(this string firstName, string lastName)
    {
        // Identical names are not doubled, so "Cher", "Cher" gives "Cher".
        if (string.IsNullOrEmpty(lastName) || firstName == lastName)
        {
            return firstName;
        }

        return $"{firstName} {lastName}".Trim();
    }

    public static string GetInitialsFromName(this string firstName, string lastName)
    {
        if (string.IsNullOrEmpty(lastName))
        {
            // An empty or null first name throws here (the contact form saves only with a first
            // or a last name). With a last name, an empty or null first name adds no initial.
            return firstName.Substring(0, 1);
        }
        else
        {
            return (string.IsNullOrEmpty(firstName) ? null : firstName.Substring(0, 1)) + lastName.Substring(0, 1);
        }
    }

    public static string GetInitialsFromName(this string fullName)
    {
        if (string.IsNullOrWhiteSpace(fullName))
        {
            return string.Empty;
        }

        var parts = fullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Runs of spaces are skipped, so "Ann  Lee" gives "AL". Other whitespace, such as tabs, is
        // not a separator here.
        return new string(parts.Select(p => p[0]).ToArray());
    }

    // Method for determining if supplied argument is a cloud simulation serial number
    public static bool IsSimulationSerialNumber(this string serialNumber)
    {
        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            return false;
        }

        // Any string in GUID format counts as a simulation serial.
        return Guid.TryParse(serialNumber, out _);
    }

    public static bool IsDemoAccountEmail(this string accountEmail)
    {
        return !string.IsNullOrWhiteSpace(accountEmail) &&
            accountEmail.EndsWith("@demo.vendor.example", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns a value indicating whether a specified substring occurs within this string,
    /// using the specified comparison rules.
    /// </summary>
    /// <param name="source">The source string.</param>
    /// <param name="target">The string to seek.</param>
    /// <param name="comparison">The comparison rules.</param>
    /// <returns>true if the target parameter occurs within this source string, or if target is the empty string ("");
    /// otherwise, false.</returns>
    public static bool Contains(this string source, string target, StringComparison comparison)
    {
        // A null source gives a null int?, and comparing that to 0 is false, so this returns false
        // instead of throwing.
        return (source?.IndexOf(target, comparison) >= 0);
    }

    /// <summary>
    /// Returns a string wrapping a provided string in a start tag - if marking up the first instance of that string -
    /// or an end tag - if marking up the second instance of that string - only if the specified substring occurs
    /// within this string, using the specified comparison rules.
    /// </summary>
    /// <param name="source">The source string.</param>
    /// <param name="stringToReplace">The string to seek within the source string.</param>
    /// <param name="startTag">The starting tag</param>
    /// <param name="endTag">The ending tag</param>
    public static string ReplaceMarkupOccurrences(this string source, string stringToReplace, string startTag, string endTag)
    {
        int counter = 0;
        return new Regex(Regex.Escape(stringToReplace)).Replace(source, (m) => counter++ % 2 != 0 ? endTag : startTag).ToString();
    }

    public static string FirstCharToUpper(this string title)
    {
        if (string.IsNullOrEmpty(title))
        {
            return string.Empty;
        }
        else
        {
            // Only the first character is upper-cased, using the current culture. The rest stays
            // as it is.
            return title.First().ToString().ToUpper() + title.Substring(1, title.Length - 1);
        }
    }

    /// <summary>
    /// Whether this <see cref="System.String"/> starts with the specified String argument, using ignore case comparison.
    /// </summary>
    /// <param name="source">The string to compare.</param>
    /// <param name="value">The character or string to seek at the very start of the current source string.</param>
    public static bool DoesStartWith(this string source, string value)
    {
        return source.StartsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns a <see cref="bool" /> indicating whether a <see cref="string"/> is null or an empty string.
    /// </summary>
    /// <param name="value">The object being evaluated.</param>
    /// <returns>True if the value is null or empty, otherwise false.</returns>
    public static bool IsNullOrEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }

    public static string FormatMarkupText(this string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return string.Empty;
        }

        // Bold must be replaced before bullets. Otherwise the "* " in a "** " sequence would
        // become a bullet first.
        return source
            .ReplaceBreakKeywordsWithNewLines()
            .ReplaceMarkupOccurrences("**", "<b>", "</b>")
            .Replace("- ", "• ")
            .Replace("* ", "• ");
    }

    /// <summary>
    /// Gives the <see cref="int" /> number of visible characters in the given <see cref="string" />. 
    /// Some characters take multiple bytes to store in memory, but only represent one visible character.
    /// For example are some of the emojies 4, 7 or 14 bytes in memory, but only consist of one visible character.
    /// </summary>
    /// <param name="source">The input <see cref="string" />.</param>
    public static int TextElementCount(this string source)
    {
        if (source != null && source.Length > 0)
        {
            var stringInfo = new System.Globalization.StringInfo(source);
            return stringInfo.LengthInTextElements;
        }

        return 0;
    }

    /// <summary>
    /// Case insensitive verion of string.Contains
    /// </summary>
    /// <param name="str"> The string to be passed</param>
    /// <param name="value">The value to be evaluated if exists in the passed string</param>
    public static bool ContainsIgnoreCase(this string str, string value)
    {
        // A null string gives false, because a null result is not equal to true.
        return str?.Contains(value, StringComparison.InvariantCultureIgnoreCase) == true;
    }

    public static string WhenNullOrEmpty(this string str, string defaultValue)
    {
        return !string.IsNullOrEmpty(str) ? str : defaultValue;
    }

    private static string[] GetNames(string fullName)
    {
        return string.IsNullOrWhiteSpace(fullName)
             ? new string[0]
             : fullName.Trim().Split();
    }

    /// <summary>
    /// Converts a string into a <see cref="FormattedText"/>.
    /// </summary>
    public static FormattedText ToFormattedText(this string str)
    {
        if (str == null)
        {
            return null;
        }

        // Null is passed through, so callers can tell a missing text apart from an empty one.
        return new FormattedText(str, false);
    }

    public static bool TryParseAsVersion(this string? value, out Version? version) =>
        Version.TryParse(value, out version);

    /// <summary>
    /// Parses like TryParseAsVersion and drops the revision, so "1.2.3.4" gives 1.2.3.
    /// </summary>
    public static bool TryParseAsVersionWithNoRevision(this string? value, out Version? version)
    {
        if (!Version.TryParse(value, out var parsed))
        {
            version = null;
            return false;
        }

        version = parsed.Build < 0 ? parsed : new Version(parsed.Major, parsed.Minor, parsed.Build);
        return true;
    }
}
