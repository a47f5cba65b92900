// Host example for the time-clock app: does the phone's part (Xamarin.Forms platform, the
// app's platform services, DependencyService implementations), creates the App, starts it and
// tells what page is on screen.
using System;
using System.Linq;
using System.Text;
using OneApp.Views;
using Xamarin.Forms;

namespace TimeClock.Host
{
    public static class HostRunner
    {
        /// <summary>
        /// Sets the phone's part going and starts the app, as a phone head's LoadApplication does.
        /// </summary>
        public static App StartApp(HostPlatformServices platformServices)
        {
            FormsPlatform.Init();
            PhoneLauncher.Install();
            DependencyService.Register<OneApp.Interfaces.Platform.IToast, ToastMessage>();
            DependencyService.Register<OneApp.Interfaces.Platform.ILocationPermission, LocationPermission>();
            var app = new App(platformServices);
            Application.Current = app;
            // As a phone's platform does: a new main page replaces the old one with the modal
            // pages shown over it, and each page put on screen appears.
            app.PropertyChanged += async (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    while (app.MainPage.Navigation.ModalStack.Count > 0)
                    {
                        await app.MainPage.Navigation.PopModalAsync(false);
                    }
                    ShowCurrentPage(app);
                }
            };
            app.ModalPushed += (sender, e) => FormsPlatform.Show(e.Modal);
            ShowCurrentPage(app);
            app.SendStart();
            return app;
        }

        /// <summary>
        /// The page on screen: the top modal page, else the main page (for a shell, its current
        /// content page).
        /// </summary>
        public static Page CurrentPage(Application app)
        {
            var modal = app.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                return modal;
            }
            if (app.MainPage is Shell shell)
            {
                var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
                return content == null ? shell : ((IShellContentController)content).GetOrCreateContent();
            }
            return app.MainPage;
        }

        /// <summary>Puts the current page on "screen" so it appears.</summary>
        public static Page ShowCurrentPage(Application app)
        {
            var page = CurrentPage(app);
            FormsPlatform.Show(page);
            return page;
        }

        /// <summary>A text picture of a page: its type and the texts of its labels, entries and buttons.</summary>
        public static string Describe(Page page)
        {
            var text = new StringBuilder();
            text.AppendLine($"Page: {page.GetType().Name}" + (string.IsNullOrEmpty(page.Title) ? "" : $" \"{page.Title}\""));
            Describe(page, text, "  ");
            return text.ToString();
        }

        static void Describe(Element element, StringBuilder text, string indent)
        {
            foreach (var child in element.LogicalChildren)
            {
                var line = child switch
                {
                    Label label when label.IsVisible => "Label: " + (label.FormattedText?.ToString() ?? label.Text),
                    Entry entry => $"Entry: [{(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text)}] ({entry.Placeholder})",
                    Button button when button.IsVisible => $"Button: [{button.Text}]",
                    FFImageLoading.Svg.Forms.SvgCachedImage svg when svg.IsVisible && ((View)svg.Parent).IsVisible => $"Punch icon: {((FileImageSource)svg.Source).File}",
                    _ => null
                };
                if (line != null)
                {
                    text.AppendLine(indent + line);
                }
                if (child is not Shell && (child is not VisualElement visual || visual.IsVisible))
                {
                    Describe(child, text, indent);
                }
            }
        }
    }
}
