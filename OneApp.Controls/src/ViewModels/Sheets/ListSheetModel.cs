/*
 * List sheet of action cells with an optional button container and an optional formatted meta
 * description. CloseSheet raises OnShouldClose so that the view can close the sheet.
 */
using System;
using System.Collections.Generic;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.ViewModels.Sheets;

public class ListSheetModel : ListSheetModelBase
{
    public ListSheetModel(string title, string description = "",
        List<ActionCellBaseViewModel> listOfCellViewModels = null,
        BaseButtonContainerViewModel baseButtonContainerViewModel = null, string metaDescription = "",
        FormattedText formatedMetaDescription = null)
        : base(title, description, metaDescription)
    {
        // Items and ButtonsContainerViewModel stay null when they are not passed, and
        // PortableStereoPairSheetModel passes null for both.
        Items = listOfCellViewModels;
        ButtonsContainerViewModel = baseButtonContainerViewModel;
        FormattedMetaDescription = formatedMetaDescription;
    }

    public event EventHandler OnShouldClose;

    public List<ActionCellBaseViewModel> Items { get; }
    public BaseButtonContainerViewModel ButtonsContainerViewModel { get; }

    public FormattedText FormattedMetaDescription { get; }

    public void CloseSheet()
    {
        // With no subscriber, the call does nothing.
        OnShouldClose?.Invoke(this, EventArgs.Empty);
    }
}
