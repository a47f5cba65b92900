/*
 * Appends spans to a FormattedText and returns the same instance, so calls chain in reading order,
 * e.g. text.AddBullet("A").AddEmptyLine().
 */
using OneApp.Core.Models.Common.Text;

namespace OneApp.Core.Extensions;

public static class FormattedTextExtension
{
    public const string BulletString =  "   •  ";
    
    /// <summary>
    /// The newline comes first, so each bullet starts its own line after whatever text came before
    /// it.
    /// </summary>
    public static FormattedText AddBullet(this FormattedText formattedText, string text)
    {
        formattedText.Spans.Add(
            new FormattedTextSpan
            {
                Text = Environment.NewLine + BulletString + text
            });

        return formattedText;
    }

    public static FormattedText AddEmptyLine(this FormattedText formattedText)
    {
        formattedText.Spans.Add(
            new FormattedTextSpan
            {
                Text = Environment.NewLine
            });

        return formattedText;
    }


    public static FormattedText AddWarningText(this FormattedText formattedText, string text)
    {
        // Unlike the other methods, this span carries SpanState.Error and adds no newline.
        formattedText.Spans.Add(new FormattedTextSpan
        {
            State = SpanState.Error,
            Text = text
        });

        return formattedText;
    }
}
