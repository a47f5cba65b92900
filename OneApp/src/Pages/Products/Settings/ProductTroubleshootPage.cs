/*
 * Builds a product's troubleshooting screen with explanatory text, a restart button, a reset
 * section and a send-logs section stacked top to bottom. The constructor assigns the stack to
 * Container before filling it, which works because the page holds that same StackLayout instance.
 * Text and the restart command bind to page-model properties. The reset and send-logs rows each
 * take a child view model as their BindingContext.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings;

internal class ProductTroubleshootPage : ContentArchetype
{
    private readonly ProductTroubleshootPageModel _viewModel;
    private readonly StackLayout _stack = new();
    /// <summary>
    /// Both section headers share this margin: 16 on the left, top and right, and 4 below, which
    /// keeps each header close to the row it introduces. Thickness is a struct, so each assignment
    /// copies it.
    /// </summary>
    private Microsoft.Maui.Thickness headerMargin = new(SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing4);

    public ProductTroubleshootPage(ProductTroubleshootPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        _stack.Spacing = 0;
        Container = _stack;

        SetupBodyText();
        SetupRestartButton();
        SetupResetButton();
        SetupSupportButton();
    }

    private void SetupBodyText()
    {
        var bodyText = new BodyTextView();
        bodyText.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        _stack.Children.Add(bodyText);

        var description = new DescriptionView();
        description.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
        _stack.Children.Add(description);
    }

    private void SetupRestartButton()
    {
        // The margin of 16 above and 24 below separates the button from the text above it and from
        // the reset header below it.
        var restartButton = new SmallPrimaryButton
        {
            Margin = new Microsoft.Maui.Thickness(0, SharedDimens.Spacing16, 0, SharedDimens.Spacing24)
        };
        restartButton.SetBinding(Button.TextProperty, nameof(_viewModel.RestartButtonText));
        // Tapping the button runs whatever command RestartButtonCommand currently holds on the
        // page model.
        restartButton.SetBinding(Button.CommandProperty, nameof(_viewModel.RestartButtonCommand));
        _stack.Children.Add(restartButton);
    }

    private void SetupResetButton()
    {
        var resetHeader = new InputTitleView
        {
            Margin = headerMargin
        };
        resetHeader.SetBinding(Label.TextProperty, nameof(_viewModel.ResetHeader));
        _stack.Children.Add(resetHeader);

        var resetCell = new CommandActionCell
        {
            BindingContext = _viewModel.ResetCellVM
        };
        _stack.Children.Add(resetCell);
    }

    private void SetupSupportButton()
    {
        var sendLogsHeader = new InputTitleView
        {
            Margin = headerMargin
        };
        sendLogsHeader.SetBinding(Label.TextProperty, nameof(_viewModel.SupportHeader));
        // Only the header is tied to SupportsSendLogs here; the send-logs cell below gets no
        // visibility binding from this page.
        sendLogsHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.SupportsSendLogs));
        _stack.Children.Add(sendLogsHeader);

        var sendLogsCell = new CommandActionCell
        {
            BindingContext = _viewModel.SendLogsCellVM
        };
        _stack.Children.Add(sendLogsCell);
    }
}
