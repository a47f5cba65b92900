/*
 * Turns marked-up text into a list of styled spans. The constructor splits the text into lines
 * with newline spans between them, then turns <b> and <u> tags into styled spans. The public
 * Convert* and SetLink methods handle further tag kinds on the same list and return this so calls
 * can be chained. Each tag kind goes through ConvertTagToSpans, which cuts every span at that
 * tag's markers, copies the parent's formatting to each piece and styles only pieces inside an
 * open tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace OneApp.Core.Models.Common.Text;

public class FormattedText
{
    private readonly string _text = string.Empty;
    private readonly List<FormattedTextSpan> _spans = new List<FormattedTextSpan>();

    /// <summary>
    /// addBoldTagsIfMissing wraps a text that holds no bold tag in one, so all of it is bold.
    /// </summary>
    public FormattedText(string text, bool ignoreTextToSpans = false, bool addBoldTagsIfMissing = false)
    {
        // The pattern matches "<b" followed by whitespace or ">", so text that already holds a
        // bold tag is left alone.
        _text = addBoldTagsIfMissing && text != null && !Regex.IsMatch(text, @"<b[\s>]") ? $"<b>{text}</b>" : text;

        if (ignoreTextToSpans)
        {
            return;
        }

        ConvertTextToSpans();
        ConvertBoldTagsToSpan();
        ConvertUnderscoreTagsToSpan();
    }

    public FormattedText(FormattedText formattedText)
    {
        // The copy shares the same span list, so later changes made through either object show up
        // in both.
        _text = formattedText._text;
        _spans = formattedText._spans;
    }

    public List<FormattedTextSpan> Spans => _spans;

    public string Text => _text;

    public FormattedText SetLink(string tag, ICommand command, System.Drawing.Color? spanColor = null)
    {
        ConvertTagToSpans(tag, (s, t) =>
        {
            s.TextDecorations = SpanTextDecorations.Underline;
            s.FontFamily = "RalvinexSupreme-Bold";
            s.Command = command;
            // A null spanColor keeps whatever colour the span already had.
            s.Color = spanColor ?? s.Color;
        });

        return this;
    }

    public FormattedText FormatBullets()
    {
        foreach (var span in _spans)
        {
            span.LineHeight = 1.5;
            // Every span gets a line height of 1.5, and each en dash followed by a space becomes
            // an indented bullet.
            span.Text = span.Text.Replace("– ", "   •  ");
        }

        return this;
    }

    public FormattedText SetState(SpanState state)
    {
        foreach (var span in _spans)
        {
            span.State = state;
        }

        return this;
    }

    public FormattedText ConvertBoldTagsToSpan()
    {
        ConvertTagToSpans("b", (s, t) =>
        {
            s.FontFamily = "RalvinexSupreme-Bold";
            s.State = SpanState.Black;
        });

        return this;
    }

    public FormattedText ConvertUnderscoreTagsToSpan()
    {
        ConvertTagToSpans("u", (s, t) =>
        {
            s.TextDecorations = SpanTextDecorations.Underline;
        });

        return this;
    }

    public FormattedText ConvertStrikethroughTagsToSpan()
    {
        ConvertTagToSpans("s", (s, t) =>
        {
            s.TextDecorations = SpanTextDecorations.Strikethrough;
        });

        return this;
    }

    public FormattedText ConvertColorTagsToSpan(SpanState defaultState, SpanState secondaryState)
    {
        ConvertTagToSpans("colour", (s, t) =>
        {
            // t is the innermost open tag as written, so "<colour default>" picks defaultState and
            // any other colour tag picks secondaryState.
            s.State = t.Contains("default") ? defaultState : secondaryState;
        });

        return this;
    }

    private void ConvertTextToSpans()
    {
        if (string.IsNullOrEmpty(_text))
        {
            return;
        }

        var lines = _text.Split('\n');

        foreach (var line in lines)
        {
            // No separator goes before the first line, so "a\nb" gives the spans "a", a newline
            // span and "b".
            if (_spans.Any())
            {
                _spans.Add(new FormattedTextSpan(Environment.NewLine));
            }

            _spans.Add(new FormattedTextSpan(line));
        }
    }

    private void ConvertTagToSpans(string tag, Action<FormattedTextSpan, string> action)
    {
        // With no spans yet, as after construction with ignoreTextToSpans, the whole text becomes
        // one span to split.
        if (!Spans.Any())
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            Spans.Add(new FormattedTextSpan(_text));
        }

        // One stack serves all spans, so a tag may open on one line and close on a later one, and
        // the newline spans between them get the style too.
        var tagCount = new Stack<string>();

        // A snapshot is looped over because the loop inserts into and removes from the live list.
        foreach (var span in Spans.ToList())
        {
            // The capturing group keeps the markers in the split output: for tag "b", "a <b>x</b>"
            // splits into "a ", "<b>", "x", "</b>". ConvertPart returns null for markers, and
            // OfType drops them.
            var spans = Regex.Split(span.Text, $@"(<{tag}[\s\S]*?>|</{tag}>)")
                .Where(p => !string.IsNullOrEmpty(p))
                .Select(p => ConvertPart(p, span, tag, tagCount, action))
                .OfType<FormattedTextSpan>();

            Spans.InsertRange(Spans.IndexOf(span), spans);
            Spans.Remove(span);
        }

        // Any tag still open after the last span makes the whole call throw.
        if (tagCount.TryPop(out var tagCountValue))
        {
            throw new FormatException($"Unbalanced tag '{tagCountValue}'");
        }
    }

    private FormattedTextSpan ConvertPart(
        string p,
        FormattedTextSpan span,
        string tag,
        Stack<string> tagCount,
        Action<FormattedTextSpan, string> action)
    {
        if (p.StartsWith("<" + tag))
        {
            tagCount.Push(p);
            return null;
        }

        if (p == $"</{tag}>")
        {
            if (!tagCount.TryPop(out _))
            {
                throw new FormatException($"Unexpected end tag '{p}'");
            }

            return null;
        }

        var output = new FormattedTextSpan(span, p);
        if (tagCount.TryPeek(out var tagText))
        {
            action(output, tagText);
        }

        return output;
    }
}
