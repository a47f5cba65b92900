using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Cell with a boolean value shown as a checkmark on the right.
/// </summary>
public class BoolActionCellViewModel : ActionCellBaseViewModel
{
    private bool _value;
    private ImageType _rightImage;

    public BoolActionCellViewModel(string title, bool value = false) : base(title)
    {
        // The constructor sets the field directly, so RightImage stays None even when it starts
        // true; only later changes update it.
        _value = value;
    }
    
    public bool Value
    {
        get => _value;
        set
        {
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
