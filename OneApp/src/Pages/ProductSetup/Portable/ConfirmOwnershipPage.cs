/*
 * Stacks a warning notification view above body text with no spacing between them. Each view is
 * attached to its own child view model of the page model.
 */
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SingleOwner;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Portable;

public class ConfirmOwnershipPage : ImageContentArchetype
{
    private readonly BodyTextView _body;
    private readonly MelteFenDialogView _warningNotificationView;

    public ConfirmOwnershipPage(ConfirmOwnershipPageViewModel viewModel) : base(viewModel, true)
    {
        var vsl = new StackLayout
        {
            Spacing = 0
        };

        Container = vsl;

        _warningNotificationView = new MelteFenDialogView();
        _warningNotificationView.AttachViewModel(viewModel.FailedNotificationVM);
        // Gives 8 units of horizontal margin on both sides and none vertically.
        _warningNotificationView.Margin = new Thickness(8, 0);
        vsl.Children.Add(_warningNotificationView);

        _body = new BodyTextView(viewModel.TextVM);
        vsl.Children.Add(_body);

        // Called last, after both children are in the stack.
        SetUseTempMarginFix();
    }
}
