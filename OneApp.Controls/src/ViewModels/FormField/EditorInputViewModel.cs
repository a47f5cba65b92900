/*
 * A multi-line input whose HeightRequest is 24 plus 24 per line: the default 3 lines give 96.
 */
namespace OneApp.Controls.ViewModels.FormField;

public class EditorInputViewModel : InputBaseViewModel
{
    private int _lines = 3;

    public int Lines
    {
        get => _lines;
        set
        {
            Set(ref _lines, value);
            RaisePropertyChanged(nameof(HeightRequest));
        }
    }

    public int HeightRequest => 24 + _lines * 24;
}
