/*
 * Picks a cell view for a selectable cell view model by its runtime type, falling back to the
 * plain selectable cell for any other item.
 */
using Microsoft.Maui.Controls;

namespace OneApp.Controls.ViewModels.SelectableCells.DataTemplates;

public class SelectableCellDataTemplateSelector : DataTemplateSelector
{
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // The first matching arm wins, so a view model type deriving from another listed one must
        // appear above it. A new template is built on every call.
        return item switch
        {
            SelectableEqualizerCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SelectableEqualizerCell)),
            SelectableAnimationCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SelectableAnimationCell)),
            SelectableAlarmCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SelectableAlarmCell)),
            SelectableActionCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SelectableActionCell)),
            SwipeableActionCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SwipeableActionCell)),
            SelectableSwitchCellViewModel => new DataTemplate(typeof(Views.SelectableCells.SelectableSwitchCell)),
            _ => new(typeof(Views.SelectableCells.SelectableCell))
        };
    }
}
