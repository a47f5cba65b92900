using OneApp.Core.Models;

namespace OneApp.Controls.LoadingSpinners;

/// <summary>
/// State of a LoadingSpinnerWithDescription: whether it spins, the text under it, and whether it
/// is a static (not spinning) indicator. A new spinner spins.
/// </summary>
public class LoadingSpinnerWithDescriptionViewModel : ControlViewModelBase
{
    private bool _isLoading = true;
    private bool _isStatic;
    private string _description;

    public bool IsLoading
    {
        get => _isLoading;
        set => Set(ref _isLoading, value);
    }

    public bool IsStatic
    {
        get => _isStatic;
        set => Set(ref _isStatic, value);
    }

    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }
}
