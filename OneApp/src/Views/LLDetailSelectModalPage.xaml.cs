/*
 * A modal page that hands its behaviour to the view model given to it: each time it appears it
 * logs a tracking event, and it sends the hardware back button and list taps to that view model's
 * commands.
 */
using OneApp.Common;
using OneApp.Extensions;
using OneApp.Resources;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LLDetailSelectModalPage : ContentPage
    {
        private LLDetailSelectViewModal viewModal;

        public LLDetailSelectModalPage(LLDetailSelectViewModal llDetailSelectViewModal)
        {
            InitializeComponent();
            viewModal = llDetailSelectViewModal;
            BindingContext = llDetailSelectViewModal;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Logger.TrackEvent("MP:LaborLevelDetailSelection");
        }

        protected override bool OnBackButtonPressed()
        {
            viewModal.BackCommand.Execute(null);
            // Returning true stops the platform's default back navigation, so only BackCommand
            // decides what happens.
            return true;
        }

        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item in e is not passed on, and the command runs with a null parameter.
            viewModal.ItemTappedCommand.Execute(null);
        }
    }
}
