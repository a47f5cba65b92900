/*
 * Bindable state for one disc or track entry: a name, a disc id, an optional track id, an active
 * flag and a command. Each property is assigned through Set, so a bound cell is notified whenever
 * any of them is reassigned.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class CDItemCellViewModel : ViewModelBase
{
    /// <summary>
    /// trackId defaults to an empty string, so a disc-level entry can leave it out.
    /// UpdatedFromProduct is not a constructor argument and starts false.
    /// </summary>
    public CDItemCellViewModel(string name, string discId, bool isActive, ICommand command, string trackId = "")
    {
        _name = name;
        _discId = discId;
        _trackId = trackId;
        _isActive = isActive;
        _command = command;
    }

    /// <summary>
    /// Plain auto-property with no Set call, so unlike the other members, assigning it raises no
    /// change notification.
    /// </summary>
    public Command<CDItemCellViewModel> ParentCommand { get; set; }

    private string _name;
    private string _discId;
    private string _trackId;
    private bool _isActive;
    private bool _updatedFromProduct;
    private ICommand _command;

    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    public string DiscId
    {
        get => _discId;
        set => Set(ref _discId, value);
    }

    public string TrackId
    {
        get => _trackId;
        set => Set(ref _trackId, value);
    }

    public bool IsActive
    {
        get => _isActive;
        set => Set(ref _isActive, value);
    }

    public bool UpdatedFromProduct
    {
        get => _updatedFromProduct;
        set => Set(ref _updatedFromProduct, value);
    }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }
}
