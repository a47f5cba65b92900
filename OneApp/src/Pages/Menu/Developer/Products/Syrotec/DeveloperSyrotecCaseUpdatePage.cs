/*
 * Builds a developer page for updating a case's software. A root grid holds a scroll view, and
 * inside it sits one stack of labels, an input and buttons. The order is case info, connection
 * label, connect button, available version, look-up button, progress label and start-update
 * button. Debug builds also add a disconnect button, a target-version input and a local-file
 * update button. The build type is checked only while the constructor runs, so the set of controls
 * stays fixed for the page's lifetime. The background tint follows IsConnectedAndReady in green or
 * red at 30% alpha.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.Products.Syrotec;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.Products.Syrotec;

public class DeveloperSyrotecCaseUpdatePage : BasePage
{
    /// <summary>
    /// The grid receives the safe-area margin, and the scroll view fills its single cell.
    /// </summary>
    private readonly Grid _rootGrid;
    
    public DeveloperSyrotecCaseUpdatePage(
        DeveloperSyrotecCaseUpdatePageViewModel viewModel) :
        base(viewModel)
    {
        this.SetBinding(BackgroundColorProperty,
            nameof(viewModel.IsConnectedAndReady),
            converter: new BoolToObjectConverter()
            {
                TrueObject = RalvinexColors.SuccessGreen.MultiplyAlpha(0.3f),
                FalseObject = RalvinexColors.IxsavexRed.MultiplyAlpha(0.3f),
            });
        
        _rootGrid = new Grid();
        Content = _rootGrid;
        
        var scrollView = new ScrollView();
        _rootGrid.Add(scrollView);

        var stackLayout = new StackLayout();
        scrollView.Content = stackLayout;
        
        // Case information label
        AddLabel(stackLayout, viewModel.CaseInformationLabelViewModel);
        
        // Available connection case label
        AddLabel(stackLayout, viewModel.ConnectionLabelViewModel);
        
        // Connect to case button
        AddButton(stackLayout, viewModel.ConnectionCaseButton);
        
        // In other build types the disconnect button is never added, although the page model still
        // exposes its view model.
        if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
        {
            // Disconnect to case button
            AddButton(stackLayout, viewModel.DisconnectCaseButton);
        }
        
        if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
        {
            // The target-version input appears only in Debug builds, placed between the connect
            // controls and the available-version label.
            AddInput(stackLayout, viewModel.TargetVersionInputViewModel);
        }
        
        // Available version to update to
        AddLabel(stackLayout, viewModel.AvailableVersionToUpdateToLabelViewModel);
        
        // Look for target version button
        AddButton(stackLayout, viewModel.LookForTargetVersionButton);
        
        //Update progress label
        AddLabel(stackLayout, viewModel.UpdateProgressLabel);
       
        // Start software update button
        AddButton(stackLayout, viewModel.StartSoftwareUpdateButtonViewModel);

        // Start Update button with local file
        if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
        {
            // The local-file update button goes last, below the regular start-update button, and
            // exists only in Debug builds.
            AddButton(stackLayout, viewModel.LocalFileSoftwareUpdateButtonViewModel);
        }
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        
        // The top margin adds the inset to the navigation bar height, so a 47 inset and a 44 bar
        // give 91; the sides and bottom get no margin.
        _rootGrid.Margin = new Thickness(
            left: 0,
            top: safeAreaInsets.Top + navigationBarHeight,
            right: 0,
            bottom: 0
        );
    }
    
    /// <summary>
    /// FormFieldView gets the view model as its BindingContext directly, while labels and buttons
    /// here are wired through AttachViewModel.
    /// </summary>
    private void AddInput(StackLayout container, FormFieldViewModel formFieldVM)
    {
        var view = new FormFieldView
        {
            BindingContext = formFieldVM,
        };
        container.Children.Add(view);
    }
    
    private void AddLabel(StackLayout container, LabelViewModel labelVM)
    {
        var label = new B21Label
        {
            MaxLines = 0,
            Margin = new Thickness(horizontalSize: 16, verticalSize: 8)
        };
        
        label.AttachViewModel(labelVM);
        container.Children.Add(label);
    }
    
    private void AddButton(StackLayout container, ButtonViewModel buttonVM)
    {
        var button = new PrimaryButton();
        button.AttachViewModel(buttonVM);
        container.Children.Add(button);
    }
}
