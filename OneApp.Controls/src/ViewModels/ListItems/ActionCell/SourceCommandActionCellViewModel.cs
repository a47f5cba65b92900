/*
 * Command action cell with two plain properties, Category and Index, that raise no change
 * notification. Every constructor argument, including isEnabled with its default of true, is
 * passed unchanged to CommandActionCellViewModel.
 */
using System.Windows.Input;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class SourceCommandActionCellViewModel : CommandActionCellViewModel
{
    public string Category { get; set; }

    public int Index { get; set; }

    public SourceCommandActionCellViewModel(string title, ICommand command, ImageType? rightImage = null, ImageType? leftImage = null, string value = null, object commandParameter = null, bool isNotificationDotVisible = false, FontImageEnum? rightFontImage = null, FontImageEnum? leftFontImage = null, object identificationObject = null, bool? isEnabled = true)
        : base(title, command, rightImage, leftImage, value, commandParameter, isNotificationDotVisible, rightFontImage, leftFontImage, identificationObject, isEnabled)
    {
    }
}
