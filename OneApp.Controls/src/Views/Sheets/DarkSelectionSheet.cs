/*
 * Shows a dark-mode swipe sheet holding a single dark button bound to the model's button view
 * model. The constructor hands the model a RelayCommand, so code on the model side can close the
 * sheet itself. Unlike the basic selection sheet, it reports no result and does nothing on open or
 * close.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.ListItems;

namespace OneApp.Controls.Views.Sheets;

public class DarkSelectionSheet : SwipeSheetBase
{
    private readonly DarkSelectionSheetModel _model;
    private StackLayout _container = new StackLayout();

    public DarkSelectionSheet(DarkSelectionSheetModel model)
    {
        _model = model;
        model.RequestSheetDimissedFromModelCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(DismissRequested);
        SetupSwipeBar(true);
        SetupContainer();
        SetupButtons();
    }

    protected override bool UseDarkMode => true;

    public override void Opened()
    {
    }

    public override void Closed(bool isCancelled)
    {
    }

    private void SetupContainer()
    {
        _container.VerticalOptions = LayoutOptions.End;
        _container.Margin = new Thickness(0, 0, 0, SharedDimens.Spacing8);
        Content = _container;
    }

    private void SetupButtons()
    {
        var buttonContainer = new DarkButton();
        buttonContainer.AttachViewModel(_model.ButtonViewModel);
        _container.Children.Add(buttonContainer);
    }

    /// <summary>
    /// This is async void so that it can be passed as the plain Action that RelayCommand takes.
    /// </summary>
    private async void DismissRequested()
    {
        await RequestDismissFromSheetAsync();
    }
}
