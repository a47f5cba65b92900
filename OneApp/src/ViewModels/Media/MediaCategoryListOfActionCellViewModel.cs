/*
 * A media category view model that passes its title, type and optional content id or path to its
 * base and holds a list of action cells.
 */
using System.Collections.Generic;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;

public class MediaCategoryListOfActionCellViewModel(string title, MediaDataTypesEnum identificationObject, string contentIdOrPath = "")
    : MediaCategoryViewModelBase(title, identificationObject, contentIdOrPath)
{
    private List<CommandActionCellViewModel> _items;
    /// <summary>
    /// Set runs only when the whole list is assigned, so adding or removing items inside the
    /// existing list never goes through it.
    /// </summary>
    public List<CommandActionCellViewModel> Items { get => _items; set => Set(ref _items, value, nameof(Items)); }
}
