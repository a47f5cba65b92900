/*
 * Converts product guide models into TableViewModel cells by copying Action, Description and
 * CellType. It works on a single item, on a flat list, or on titled groups whose titles and order
 * are kept. LINQ Select throws on a null list, and an empty list gives an empty result.
 */
using OneApp.Core.Enums;
using OneApp.Core.Models;
using OneApp.ViewModels.Cells;

namespace OneApp.Extensions;
public static class ProductGuideExtensions
{
    public static TableViewModel ToTableViewModel(this ProductGuideModel productGuideModel)
    {
        return new TableViewModel(productGuideModel.Action, productGuideModel.Description, productGuideModel.CellType);
    }

    /// <summary>
    /// Builds cells inline with the same three arguments as ToTableViewModel, so any change to that
    /// constructor call must be made in both places.
    /// </summary>
    public static List<TableViewModel> ToTableViewModelList(this List<ProductGuideModel> productGuideModel)
        => productGuideModel.Select(x => new TableViewModel(x.Action, x.Description, x.CellType)).ToList();

    public static List<(string Title, List<TableViewModel> Items)> ToTableViewModelGroupList(this List<(string Title, List<ProductGuideModel> Items)> groups)
        => groups.Select(x => (x.Title, x.Items.Select(a => a.ToTableViewModel()).ToList())).ToList();
}
