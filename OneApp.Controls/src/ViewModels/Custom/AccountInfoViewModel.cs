/*
 * Holds the initials, name and email shown for an account; each is optional and is set through Set
 * so bound views can update.
 */
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Custom;

public class AccountInfoViewModel : ControlViewModelBase
{
    private string? _initials;
    private string? _name;
    private string? _email;

    public string? Initials
    {
        get => _initials;
        set => Set(ref _initials, value);
    }

    public string? Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    public string? Email
    {
        get => _email;
        set => Set(ref _email, value);
    }

}
