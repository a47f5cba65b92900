/*
 * Boolean cell whose right image follows its value: true shows a checkmark and false shows none.
 */
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class BoolActionCellViewModel : ActionCellBaseViewModel
{
    private bool _value;
    private ImageType _rightImage;

    public BoolActionCellViewModel(string title, bool value = false) : base(title)
    {
        // The constructor sets the fields directly, so RightImage matches the initial value.
        _value = value;
        _rightImage = value ? ImageType.Checkmark : ImageType.None;
    }
    
    public bool Value
    {
        get => _value;
        set
        {
            // The image is updated only when Set reports a change, so assigning the same value
            // leaves a manually set RightImage alone.
            if (Set(ref _value, value))
                RightImage = value ? ImageType.Checkmark : ImageType.None;
        }
    }

    public ImageType RightImage
    {
        get => _rightImage;
        set => Set(ref _rightImage, value);
    }
}
