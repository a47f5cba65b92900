/*
 * Demo page for snackbar layouts. It builds six AppSnackbarViewModel samples through one factory
 * method, each sample adding a feature to the one before it.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsSnackbarsViewModel : ContentArchetypeViewModel
{
    public FormsSnackbarsViewModel()
    {
        PageTitle = "Snackbars";
        // In order: short header; long header; long header with the invoices icon; the same with a
        // description; the same with a primary button; and the same with both buttons.
        NotificationViewModels = new List<AppSnackbarViewModel>()
        {
            CreateNotificationViewModel(hasLongHeader: false),
            CreateNotificationViewModel(hasLongHeader: true, hasDifferentIcon: false),
            CreateNotificationViewModel(hasLongHeader: true, hasDifferentIcon: true, hasDescriptionText: false),
            CreateNotificationViewModel(hasLongHeader: true, hasDifferentIcon: true, hasDescriptionText: true, hasPrimaryButon: false, hasSecondaryButton: false),
            CreateNotificationViewModel(hasLongHeader: true, hasDifferentIcon: true, hasDescriptionText: true, hasPrimaryButon: true, hasSecondaryButton: false),
            CreateNotificationViewModel(hasLongHeader: true, hasDifferentIcon: true, hasDescriptionText: true, hasPrimaryButon: true, hasSecondaryButton: true)
        };
    }

    public List<AppSnackbarViewModel> NotificationViewModels { get; }
    public string LongText => @"Once Upen a time is an American factasy drama television series that premiered on October 23, 20211, on ABC and something else and something else. end.";
    public string ButtonText => "OK";
    public string HeaderText => "Header";

    public AppSnackbarViewModel CreateNotificationViewModel(bool hasLongHeader = false, bool hasDifferentIcon = false, bool hasDescriptionText = false, bool hasPrimaryButon = false, bool hasSecondaryButton = false)
    {
        // The button area is requested when either button is wanted. For example, primary only
        // gives true, and neither gives false.
        var hasButtonsVisible = hasPrimaryButon || hasSecondaryButton;
        var viewModel = new AppSnackbarViewModel(hasLongHeader ? LongText : HeaderText, hasButtonsVisible);

        if (hasDifferentIcon)
        {
            viewModel.FeatureIcon = ImageType.Invoices;
        }

        if (hasDescriptionText)
        {
            viewModel.DescriptionTextVM.Text = LongText;
        }

        // Visibility is set whether the flag is true or false, so an unrequested button is
        // explicitly hidden. Text and command are assigned only when the button is shown.
        viewModel.PrimaryButtonViewModel.IsVisible = hasPrimaryButon;

        if (hasPrimaryButon)
        {
            viewModel.PrimaryButtonViewModel.Text = ButtonText;
            // A no-op command keeps the button tappable without side effects.
            viewModel.PrimaryButtonViewModel.Command = new RelayCommand(() => { });
        }

        viewModel.SecondaryButtonViewModel.IsVisible = hasSecondaryButton;

        if (hasSecondaryButton)
        {
            viewModel.SecondaryButtonViewModel.Text = ButtonText;
            viewModel.SecondaryButtonViewModel.Command = new RelayCommand(() => { });
        }
        return viewModel;
    }
}
