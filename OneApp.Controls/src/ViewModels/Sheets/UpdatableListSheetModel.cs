/*
 * List sheet with an observable collection of action cells, so adding or removing items is
 * reported to bound views. It also has an optional button container, an optional formatted meta
 * description and a flag for keeping the scroll offset.
 */
using System;
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.ViewModels.Sheets;

public class UpdatableListSheetModel : ListSheetModelBase
{
    public UpdatableListSheetModel(string title, string description = "",
        ObservableCollection<ActionCellBaseViewModel> listOfCellViewModels = null,
        BaseButtonContainerViewModel baseButtonContainerViewModel = null, string metaDescription = "",
        FormattedText formatedMetaDescription = null, bool keepScrollOffset = false)
        : base(title, description, metaDescription)
    {
        // The collection is kept by reference, and a null argument leaves Items null.
        Items = listOfCellViewModels;
        ButtonsContainerViewModel = baseButtonContainerViewModel;
        FormattedMetaDescription = formatedMetaDescription;
        // Defaults to false. The model only stores the flag.
        KeepScrollOffset = keepScrollOffset;
    }

    public event EventHandler OnShouldClose;

    public ObservableCollection<ActionCellBaseViewModel> Items { get; }
    public BaseButtonContainerViewModel ButtonsContainerViewModel { get; }

    public FormattedText FormattedMetaDescription { get; }
    public bool KeepScrollOffset { get; }

    public void CloseSheet()
    {
        // With no subscriber, the call does nothing.
        OnShouldClose?.Invoke(this, EventArgs.Empty);
    }
}
