/*
 * Shows a sheet describing an active impersonation session: time left, the customer's name and
 * email, and an end-session button. The labels and button take their content from view models on
 * ImpersonationAccessInfoSheetModel, attached in the constructor. Opened starts the model's
 * LoadAsync and Closed starts UnloadAsync, both without waiting. A failure in either is only
 * logged as a warning.
 */
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Sheets;
using OneApp.Strings;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Sheet;
using OneApp.Core.TestAutomation;
using OneApp.Utilities.TestAutomation;

namespace OneApp.Views.Sheet;

public class ImpersonationAccessInfoSheet : SheetBase
{
    private readonly ImpersonationAccessInfoSheetModel _sheetModel;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ImpersonationAccessInfoSheet));

    public ImpersonationAccessInfoSheet(ImpersonationAccessInfoSheetModel sheetModel)
    {
        _sheetModel = sheetModel;

        // Setup Title Label
        TitleLabel = new HeadlineView()
        {
            Text = FeatureResources.ImpersonationOverlayTitle,
        };

        var durationHeadline = new H5Label()
        {
            Text = FeatureResources.ImpersonationOverlayTimeLeft,
        };

        var durationLabel = new H2Label();
        // The value labels get no fixed text; their content comes from the attached view models,
        // which the model fills in LoadAsync.
        durationLabel.AttachViewModel(sheetModel.DurationLabelVM);

        var customerHeadline = new B11Label()
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
            Text = FeatureResources.ImpersonationOverlayCustomerLabel,
        };

        var customerNameLabel = new B12Label();
        customerNameLabel.AttachViewModel(sheetModel.CustomerNameLabelVM);

        var customerEmailHeadline = new B11Label()
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
            Text = FeatureResources.InputTextFieldTypeEmail,
        };

        var customerEmailLabel = new B12Label();
        customerEmailLabel.AttachViewModel(sheetModel.CustomerEmailLabelVM);

        var endSessionButton = new BaseButtonContainer
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
        };
        // The button's behaviour and appearance come entirely from the container view model's
        // bindings.
        endSessionButton.SetBindingsForContainer(sheetModel.ButtonContainerViewModel);

        // Setup Content
        Content = new AppStackLayout(default)
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Children =
            {
                durationHeadline,
                durationLabel,
                customerHeadline,
                customerNameLabel,
                customerEmailHeadline,
                customerEmailLabel,
                endSessionButton,
            },
        };
    }

    public override void Opened()
    {
        // Loading runs without blocking the sheet's opening, so the labels show their initial view
        // model state until the load completes.
        BackgroundTask.RunNonBlocking(
            _sheetModel.LoadAsync(),
            _ => _logger.Warn("Failed to load impersonation info sheet data"));
    }

    public override void Closed(bool isCancelled)
    {
        BackgroundTask.RunNonBlocking(
            _sheetModel.UnloadAsync(),
            _ => _logger.Warn("Failed to unload impersonation info sheet data"));
    }
}
