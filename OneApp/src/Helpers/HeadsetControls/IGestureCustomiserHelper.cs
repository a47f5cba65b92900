/*
 * Contract for editing a product's gesture mappings. Init supplies the gesture config manager and
 * the mappings, sheet options are built per component, gesture and context, and SetGestureAsync
 * applies one mapping.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Helpers.HeadsetControls;

public interface IGestureCustomiserHelper {

    List<GestureMapping> Mappings { get; }

    RadioGroupViewModel GetSheetOptionModel(GestureComponent component, GestureType gesture, GestureContext context, List<GestureAction> actions);

    void Init(IProductGestureConfigManager manager, List<GestureMapping> mappings);

    Task<bool> SetGestureAsync(GestureMapping mapping);
}
