/*
 * Holds an initials label view model and a default size, which is 56 unless the constructor is
 * given another.
 */
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Media;

public class InitialsViewModel : ControlViewModelBase
{
    public LabelViewModel InitialsLabelVM { get; }

    public double DefaultSize { get; set; }

    public InitialsViewModel(double defaultSize = 56.0)
    {
        DefaultSize = defaultSize;
        InitialsLabelVM = new LabelViewModel(true);
    }
}
