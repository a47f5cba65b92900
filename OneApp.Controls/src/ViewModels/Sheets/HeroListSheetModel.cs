/*
 * List sheet made of labelled groups of selectable cells, with an optional bottom meta
 * description.
 */
using System.Collections.Generic;
using OneApp.Controls.ViewModels.SelectableCells;

namespace OneApp.Controls.ViewModels.Sheets;

public class HeroListSheetModel : ListSheetModelBase
{
    /// <summary>
    /// bottomMetaDescription defaults to null here rather than to the base class's empty string, so
    /// omitting it gives null.
    /// </summary>
    public HeroListSheetModel(string title, string description = "", string metaDescription = "",
        List<SelectableCellGroupViewModel> cellGroups = null, string bottomMetaDescription = null)
        : base(title, description, metaDescription, bottomMetaDescription)
    {
        CellGroups = cellGroups;
    }

    public List<SelectableCellGroupViewModel> CellGroups { get; }
}
