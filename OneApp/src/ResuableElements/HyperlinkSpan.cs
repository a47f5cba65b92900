/*
 * Span that renders as underlined blue text and opens its bindable Url with the system launcher
 * when tapped.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace OneApp.ResuableElements
{
    public class HyperlinkSpan: Span
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url),
            typeof(string),
            typeof(HyperlinkSpan));

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }
        

        public HyperlinkSpan()
        {
            TextDecorations = TextDecorations.Underline;
            TextColor = Color.Blue;

            // The command reads Url at tap time, so a value bound after construction is the one
            // opened.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await Launcher.OpenAsync(Url))
            });
        }
    }
}
