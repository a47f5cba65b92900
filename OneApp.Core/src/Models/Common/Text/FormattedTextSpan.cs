/*
 * One run of text with its own font, decorations, state, line height, command and colour.
 */
using System.Windows.Input;

namespace OneApp.Core.Models.Common.Text;

public class FormattedTextSpan
{
    public FormattedTextSpan() : this(string.Empty)
    {
    }

    public FormattedTextSpan(string text)
    {
        Text = text;
    }

    public FormattedTextSpan(FormattedTextSpan span) : this(span, span.Text)
    {
    }

    /// <summary>
    /// Copies every formatting property from span and takes only the text from the argument;
    /// FormattedText uses this to give each split piece its parent's style.
    /// </summary>
    public FormattedTextSpan(FormattedTextSpan span, string text)
    {
        Text = text;
        FontFamily = span.FontFamily;
        TextDecorations = span.TextDecorations;
        State = span.State;
        LineHeight = span.LineHeight;
        Command = span.Command;
        Color = span.Color;
    }

    public string Text { get; set; }

    public string FontFamily { get; set; }

    public SpanTextDecorations TextDecorations { get; set; }

    public SpanState State { get; set; }

    public double? LineHeight { get; set; }

    public ICommand Command { get; set; }

    public System.Drawing.Color? Color { get; set; }
}
