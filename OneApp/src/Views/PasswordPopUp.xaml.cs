using OneApp.Resources;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    /// <summary>
    /// Asks for the password again when the session can no longer be renewed; the server's own
    /// text is shown when it gave one, else the session-expired message.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordPopUp : ContentPage
    {
        public PasswordPopUp(PasswordPopUpViewModel viewModel, string errorMessage)
        {
            BindingContext = viewModel;
            InitializeComponent();
            lblMessage.Text = string.IsNullOrEmpty(errorMessage) ? GlobalResource.YourSessionExpiredReEnterPasswordMsg : errorMessage;
        }

        protected override bool OnBackButtonPressed()
        {
            // The waiting request resumes only after the password is verified.
            return true;
        }
    }
}
