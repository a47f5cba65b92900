/*
 * Holds the shared Mappings list and turns it into a radio-group model for choosing a gesture's
 * action, leaving Init and device writes to subclasses.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Helpers.HeadsetControls;

public abstract class GestureCustomiserHelperBase : IGestureCustomiserHelper
{
    public List<GestureMapping> Mappings { get; protected set; } = new List<GestureMapping>();

    public abstract void Init(IProductGestureConfigManager manager, List<GestureMapping> mappings);

    public abstract Task<bool> SetGestureAsync(GestureMapping mapping);

    public RadioGroupViewModel GetSheetOptionModel(GestureComponent component, GestureType gesture, GestureContext context, List<GestureAction> actions)
    {
        // This is null when no mapping matches the component, gesture and context, and then no
        // option is selected.
        var currentGestureAction = Mappings.FirstOrDefault(x => x.Component == component && x.Gesture == gesture && x.Context == context)?.Action;
        var model = new RadioGroupViewModel(string.Empty, default(string), default(List<RadioActionCellViewModel>));
        // One option is added for each entry in actions, in the given order, and isSelected marks
        // the one that equals the current action.
        foreach (var action in actions)
        {
            var isSelected = currentGestureAction == action;
            model.Add(new RadioActionCellViewModel(action.ToString(), action.ToText(), isSelected, action));
        }

        return model;
    }
}
