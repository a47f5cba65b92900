/*
 * Turns a FormattedText model into a MAUI FormattedString while it is being built, adding one Span
 * for each model span in the same order. Each Span gets its text and decorations, then an optional
 * colour, state colour, line height, tap command and font family.
 */
using OneApp.Core.Models.Common.Text;
using OneApp.Styles;

namespace OneApp.Controls.Helpers
{
    public class FormattedStringBuilder : FormattedString
    {
        public FormattedStringBuilder(FormattedText formattedText)
        {
            foreach (var textSpan in formattedText.Spans)
            {
                var span = new Span
                {
                    Text = textSpan.Text,
                    TextDecorations = Convert(textSpan.TextDecorations),
                };

                if (textSpan.Color is { } c)
                {
                    span.TextColor = Color.FromRgba(c.R, c.G, c.B, c.A);
                }

                // This runs after the explicit colour is set, so the Error, Link, Active and
                // Disabled states replace that colour. Any other state keeps the explicit colour,
                // or the default one.
                switch (textSpan.State)
                {
                    case SpanState.Error:
                        span.TextColor = RalvinexColors.ErrorTextColor;
                        break;

                    case SpanState.Link:
                        span.TextColor = RalvinexColors.RalvinexBlack;
                        break;

                    case SpanState.Active:
                        span.TextColor = RalvinexColors.MetaGrey;
                        break;

                    case SpanState.Disabled:
                        span.TextColor = RalvinexColors.HighlightGrey;
                        break;
                }

                if (textSpan.LineHeight is { } height)
                {
                    span.LineHeight = height;
                }

                if (textSpan.Command != null)
                {
                    // Each span gets its own recognizer, so a tap on this span runs only its
                    // command.
                    var tapGesture = new TapGestureRecognizer { Command = textSpan.Command };
                    span.GestureRecognizers.Add(tapGesture);
                }

                if (textSpan.FontFamily is not null)
                {
                    span.FontFamily = textSpan.FontFamily;
                }

                this.Spans.Add(span);
            }
        }

        /// <summary>
        /// Only Underline and Strikethrough are mapped, and any other value becomes None.
        /// </summary>
        TextDecorations Convert(SpanTextDecorations textDecoration)
        {
            return textDecoration switch
            {
                SpanTextDecorations.Underline => TextDecorations.Underline,
                SpanTextDecorations.Strikethrough => TextDecorations.Strikethrough,
                _ => TextDecorations.None,
            };
        }
    }
}
