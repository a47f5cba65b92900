/*
 * List sheet whose content is made of grouped action cells, with an optional button container and
 * an optional formatted meta description beside the plain one. Code holding the model calls
 * CloseSheet to raise OnShouldClose, which asks the view to close the sheet.
 */
using System;
using System.Collections.Generic;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.ViewModels.Sheets;

public class GroupedListSheetModel : ListSheetModelBase
{
    public GroupedListSheetModel(string title, string description = "",
        List<GroupedActionCellsViewModel> listOfGroupViewModels = null,
        BaseButtonContainerViewModel baseButtonContainerViewModel = null,
        string metaDescription = "", FormattedText formatedMetaDescription = null)
        : base(title, description, metaDescription)
    {
        // Groups stays null when no list is passed.
        Groups = listOfGroupViewModels;
        ButtonsContainerViewModel = baseButtonContainerViewModel;
        FormattedMetaDescription = formatedMetaDescription;
    }

    public event EventHandler OnShouldClose;

    public List<GroupedActionCellsViewModel> Groups { get; }
    public BaseButtonContainerViewModel ButtonsContainerViewModel { get; }

    public FormattedText FormattedMetaDescription { get; }

    public void CloseSheet()
    {
        // With no subscriber, the call does nothing.
        OnShouldClose?.Invoke(this, EventArgs.Empty);
    }
}
