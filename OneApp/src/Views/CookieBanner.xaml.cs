/*
 * Shows a page bound to the given view model and, each time it appears, logs a tracking event and
 * sets its background to half-transparent black.
 */
using OneApp.Common;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CookieBanner : ContentPage
    {
        public CookieBanner(CookieBannerViewModel viewModel)
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this view model.
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Logger.TrackEvent("MP:CookieBanner", null);
            this.BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
        }
    }
}
