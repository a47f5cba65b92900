/*
 * Binds the page to the view model it is given, logs a tracking event each time the page appears,
 * and sends the hardware back button to the view model's cancel or back command.
 */
using OneApp.Common;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LLDetailsModalPage : ContentPage
    {
        private LLDetailsViewModel viewModel;

        public LLDetailsModalPage(LLDetailsViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Logger.TrackEvent("MP:LaborLevelDetail", null);
        }

        protected override bool OnBackButtonPressed()
        {
            if (!viewModel.IsReadOnly)
            {
                viewModel.CancelCommand.Execute(null);
            }
            else
            {
                viewModel.BackCommand.Execute(null);
            }
            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page
            // itself and leaves navigation to the command run above.
            return true;
        }
    }
}
