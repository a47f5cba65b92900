/*
 * Chooses list cells: an ActionCellBaseViewModel builds its own cell view, wrapped as a view cell
 * with the shared logger; any other item gets an InfoActionCell.
 */
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;

public class ActionCellDataTemplateSelector : DataTemplateSelector
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ActionCellDataTemplateSelector");

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is ActionCellBaseViewModel viewModel)
        {
            // The template captures this view model, so each call yields a template for that one
            // item.
            return new DataTemplate(() => viewModel.CreateActionCellView().CreateViewCell<ActionCellBase>(_logger));
        }

        return new DataTemplate(() => new InfoActionCell().CreateViewCell<InfoActionCell>(_logger));
    }
}
