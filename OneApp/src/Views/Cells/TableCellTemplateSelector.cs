/*
 * Chooses a table row's template from its TableViewModel.CellType. Header and Separator rows get
 * their own templates, and every other value falls back to ContentTemplate.
 */
using OneApp.Core.Models.ProductGuide;
using OneApp.ViewModels.Cells;

namespace OneApp.Views.Cells;

public class TableCellTemplateSelector : DataTemplateSelector
{
    public DataTemplate ContentTemplate { get; set; }
    public DataTemplate HeaderTemplate { get; set; }
    public DataTemplate SeparatorTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // The cast throws InvalidCastException for any item that is not a TableViewModel, so the
        // bound list must hold only TableViewModel items.
        var cell = (TableViewModel)item;

        return cell.CellType switch
        {
            ProductGuideCellTypeEnum.Header => HeaderTemplate,
            ProductGuideCellTypeEnum.Separator => SeparatorTemplate,
            _ => ContentTemplate
        };
    }
}
