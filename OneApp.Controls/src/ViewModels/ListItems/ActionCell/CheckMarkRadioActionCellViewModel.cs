using OneApp.Core.Models;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Viewmodel for cell with checkmart to the side of text for states. Left can be other tha default when the checkmark is at left.
/// </summary>
public class CheckMarkRadioActionCellViewModel : RadioActionCellViewModel
{
    public CheckMarkRadioActionCellViewModel(string id, string title, bool selected = false, ImageType? leftImageType = default, object itemData = default)
        : base(id, title, selected, itemData)
    {
        LeftImage = leftImageType;
        // Set once here because the base constructor assigns the selection before this override
        // can update the image.
        UpdateRightImage();
    }

    protected override void OnValueChanged()
    {
        base.OnValueChanged();

        UpdateRightImage();
    }

    /// <summary>
    /// Selected shows the radio checkmark, unselected clears the right image to null.
    /// </summary>
    private void UpdateRightImage()
    {
        RightImage = Value ? ImageType.RadioCheckmark : null;
    }
}
