/*
 * Shows two labels in a horizontally padded vertical stack. One holds the certification
 * description and the other the Bluetooth pairing result. Each is attached to its own label view
 * model from the typed ViewModel.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Internal;

namespace OneApp.Pages.Products.Internal;

public class DeveloperMfiCertificationPage : ContentArchetype<DeveloperMfiCertificationPageViewModel>
{
    public DeveloperMfiCertificationPage(DeveloperMfiCertificationPageViewModel model) : base(model)
    {
        var mainLayout = new VerticalStackLayout
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0),
        };

        // Container is assigned before any children are added, and the stack is filled afterwards
        // through the same reference.
        Container = mainLayout;

        var mfiCertificationDescriptionLabel = new B21Label { MaxLines = 0 };
        mfiCertificationDescriptionLabel.AttachViewModel(ViewModel.MfiCertificationDescriptionLabelViewModel);
        mainLayout.Children.Add(mfiCertificationDescriptionLabel);

        var mfiPairingResultLabel = new B21Label { MaxLines = 0 };
        mfiPairingResultLabel.AttachViewModel(ViewModel.BluetoothPairingResultLabelViewModel);
        mainLayout.Children.Add(mfiPairingResultLabel);
    }
}
