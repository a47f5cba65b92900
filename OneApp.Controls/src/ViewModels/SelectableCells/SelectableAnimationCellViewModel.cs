/*
 * Selectable cell that pairs the base title and command with a description and an optional Lottie
 * animation type, both notifying through Set.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Animation;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableAnimationCellViewModel : SelectableCellViewModel
{
    private LottieAnimationTypes? _icon;
    private string _description;

    public SelectableAnimationCellViewModel(string title, string description, ICommand command,
        object commandParameter, LottieAnimationTypes? icon = null) : base(title, command,
        commandParameter)
    {
        _icon = icon;
        _description = description;
    }

    public LottieAnimationTypes? Icon
    {
        get => _icon;
        set => Set(ref _icon, value);
    }

    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    /// <summary>
    /// Plain auto-property with no change notification, and nothing in this class invokes it.
    /// </summary>
    public RelayCommand<string> ParentCommand { get; set; }
}
