/*
 * Lays out the page as one vertical stack: product name, version, a what's-new section and a
 * centred area holding an up-to-date label and a loading spinner. Each label or control takes its
 * content from its own child view model of CaseSoftwareViewModel, through AttachViewModel or a
 * constructor argument. The what's-new section's visibility is instead bound to
 * SoftwareUpdateAvailable.
 */
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.Strings;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

/// <summary>
/// Software update page for CASE product.
/// </summary>
public class CaseSoftwarePage : ImageContentArchetype
{
    private readonly CaseSoftwareViewModel _viewModel;

    public CaseSoftwarePage(CaseSoftwareViewModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        SetupUIElements();
    }

    private void SetupUIElements()
    {
        var productLabel = new B12Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };
        productLabel.AttachViewModel(_viewModel.ProductNameVM);

        var softwareVersionView = new VersionLabelView(_viewModel.VersionLabelVM)
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };

        var whatsNewView = CreateWhatsNewView();

        var loadingSpinner = new LoadingSpinnerWithDescription(_viewModel.LoadingVM)
        {
            VerticalOptions = LayoutOptions.Center
        };

        var updatedLabel = new H5Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        updatedLabel.AttachViewModel(_viewModel.UpToDateVM);

        // The up-to-date label and the spinner share the same centred stack; this page does not
        // switch between them.
        var stackLayout = new StackLayout
        {
            Children =
            {
                updatedLabel, loadingSpinner
            },
            Margin = new Thickness(0, SharedDimens.Spacing32),
            VerticalOptions = LayoutOptions.CenterAndExpand
        };

        var mainStackView = new AppStackLayout
        {
            Children =
            {
                productLabel,
                softwareVersionView,
                whatsNewView,
                stackLayout
            }
        };

        Container = mainStackView;
    }

    private View CreateWhatsNewView()
    {
        var title = new H5Label
        {
            Text = FeatureResources.SoftwareWhatIsNew
        };

        // Release notes are rendered as HTML, wrapped by word and aligned to the start.
        var description = new B11Label
        {
            LineBreakMode = LineBreakMode.WordWrap,
            HorizontalTextAlignment = TextAlignment.Start,
            MaxLines = 0,
            TextType = TextType.Html
        };
        description.AttachViewModel(_viewModel.ReleaseNotesVM);

        var whatsNewStackLayout = new AppStackLayout
        {
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing16,
                SharedDimens.Spacing32),
            Children =
            {
                title,
                description
            }
        };

        // Hidden whenever SoftwareUpdateAvailable is false, which hides the title together with
        // the notes.
        whatsNewStackLayout.SetBinding(IsVisibleProperty, nameof(CaseSoftwareViewModel.SoftwareUpdateAvailable));
        
        return whatsNewStackLayout;
    }
    
}
