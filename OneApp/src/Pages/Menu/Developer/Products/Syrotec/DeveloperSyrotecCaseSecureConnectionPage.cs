/*
 * Builds a developer page for a case's secure connection as a scroll view over one vertical stack.
 * The stack holds labels and primary buttons, each attached to a view model the page model
 * exposes, and the call order sets their top-to-bottom order. The page background is bound to
 * IsConnectedAndReady and tinted green or red at 30% alpha, so connection state stays visible at a
 * glance.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.PageModels.Menu.Developer.Products.Syrotec;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.Products.Syrotec;

public class DeveloperSyrotecCaseSecureConnectionPage : ContentArchetype
{
    private readonly ScrollView _scrollView;
    
    public DeveloperSyrotecCaseSecureConnectionPage(
        DeveloperSyrotecCaseSecureConnectionPageModel viewModel) :
        base(viewModel)
    {
        // The binding names a path with no source, so it reads IsConnectedAndReady from the page's
        // binding context. BoolToObjectConverter maps true and false to the two tinted colors.
        this.SetBinding(BackgroundColorProperty,
            nameof(viewModel.IsConnectedAndReady),
            converter: new BoolToObjectConverter()
            {
                TrueObject = RalvinexColors.SuccessGreen.MultiplyAlpha(0.3f),
                FalseObject = RalvinexColors.IxsavexRed.MultiplyAlpha(0.3f),
            });
        
        // Kept as a field so the safe-area override can set its margin.
        _scrollView = new ScrollView();
        Content = _scrollView;
        
        var stackLayout = new StackLayout();
        _scrollView.Content = stackLayout;
        
        // Case information label
        AddLabel(stackLayout, viewModel.CaseInformationLabelViewModel);
        
        // Start secure connection case button
        AddButton(stackLayout, viewModel.RequestSecureConnectionCaseButton);

        // Secure connection status label
        AddLabel(stackLayout, viewModel.CaseSecureConnectionStatusLabelViewModel);
        
        // Countdown label
        AddLabel(stackLayout, viewModel.CountdownLabelViewModel);
        
        // Connect to case button
        AddButton(stackLayout, viewModel.ConnectionCaseButton);
        
        // Disconnect to case button
        AddButton(stackLayout, viewModel.DisconnectCaseButton);
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);

        // Only the top inset is applied here and navigationBarHeight is left out, so content
        // begins right below the status area.
        _scrollView.Margin = new Thickness(
            left: 0,
            top: safeAreaInsets.Top,
            right: 0,
            bottom: 0
        );
    }

    private void AddLabel(StackLayout container, LabelViewModel labelVm)
    {
        // Each call creates a fresh label with 16 horizontal and 8 vertical margin and appends it
        // to the end of the stack.
        var label = new B21Label
        {
            MaxLines = 0,
            Margin = new Thickness(horizontalSize: 16, verticalSize: 8)
        };
        
        label.AttachViewModel(labelVm);
        container.Children.Add(label);
    }

    /// <summary>
    /// Appends a new PrimaryButton whose text and command come from the given button view model.
    /// </summary>
    private void AddButton(StackLayout container, ButtonViewModel buttonVm)
    {
        var button = new PrimaryButton();
        button.AttachViewModel(buttonVm);
        container.Children.Add(button);
    }
}
