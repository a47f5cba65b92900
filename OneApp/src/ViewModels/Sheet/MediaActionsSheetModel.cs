/*
 * Backs a sheet listing caller-supplied action cells for one media item, with a cancel button
 * below them. Closing is signalled through OnShouldClose when CloseSheet is called.
 */
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.ViewModels.Sheet;

public class MediaActionsSheetModel
{
    public MediaActionsSheetModel(MediaItemViewModelBase mediaListItemCellViewModel, List<CommandActionCellViewModel> options)
    {
        MediaItemViewModel = mediaListItemCellViewModel;
        ButtonsContainerViewModel = new BaseButtonContainerViewModel();
        Options = options;
        // The cancel button's own command does nothing here; closing the sheet depends on
        // something calling CloseSheet.
        ButtonsContainerViewModel.UseSecondaryButton(FeatureResources.GeneralCancel, new GuardedRelayCommand(() => { }));
    }

    public event EventHandler OnShouldClose;

    public MediaItemViewModelBase MediaItemViewModel { get; }
    public BaseButtonContainerViewModel ButtonsContainerViewModel { get; }
    public List<CommandActionCellViewModel> Options { get; }

    public void CloseSheet()
    {
        OnShouldClose?.Invoke(this, EventArgs.Empty);
    }
}
