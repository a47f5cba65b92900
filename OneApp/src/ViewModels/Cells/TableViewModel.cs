/*
 * Represents one row of a product guide table: an action label and a description wrapped as
 * FormattedText, tagged with a cell type that defaults to Table.
 */
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.ProductGuide;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Cells;

public class TableViewModel : BindableViewModelBase
{
    public TableViewModel(string action, string description, ProductGuideCellTypeEnum cellType = ProductGuideCellTypeEnum.Table)
    {
        Action = action;
        // Wrapped once here, so the view binds a FormattedText rather than the raw string.
        Description = new FormattedText(description);
        CellType = cellType;
    }

    public ProductGuideCellTypeEnum CellType { get; }

    public string Action { get; }

    public FormattedText Description { get; }
}
