/*
 * Holds the bindable state for one brand card: an image, a title label and a description label,
 * each created once in the constructor. The command and its parameter are set through Set so bound
 * views can be notified. Id and DataSource are plain properties without notification.
 */
using System.Windows.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media;

public class BrandCardViewModel : ControlViewModelBase
{
    private ICommand _command;
    private object _commandParameter;

    public string Id { get; set; } = string.Empty;

    public BrandCardViewModel()
    {
        ImageVM = new();
        TitleVM = new LabelViewModel();
        DescriptionVM = new LabelViewModel();
    }

    public MediaImageViewModel ImageVM { get; }

    public LabelViewModel TitleVM { get; }

    public LabelViewModel DescriptionVM { get; }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }

    public object CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }

    public object DataSource { get; set; }
}
