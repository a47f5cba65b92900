/*
 * Pairs a label view model with an image view model; both are plain settable properties.
 */
using OneApp.Controls.ViewModels.Custom;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Labels;

public class ImageLabelViewModel : ControlBaseViewModel
{
    public LabelViewModel TextVM { get; set; }
    public CustomImageViewModel ImageVM { get; set; }
}
