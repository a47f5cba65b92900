using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.Dialogs;

/// <summary>
/// Full-screen error: title, subtitle, an optional product or error picture and up to two
/// buttons. A button first dismisses the error (through DismissAction, which the dialog manager
/// sets) and then runs its action; a button without text is hidden.
/// </summary>
public class ErrorMessageModel
{
    public ErrorMessageModel()
    {
        PrimaryButtonViewModel = new ButtonViewModel { Command = new RelayCommand(() => Dismiss(_primaryAction)) };
        SecondaryButtonViewModel = new ButtonViewModel { Command = new RelayCommand(() => Dismiss(_secondaryAction)) };
    }

    private Action? _primaryAction;
    private Action? _secondaryAction;

    public string Title { get; private set; } = string.Empty;

    public string Subtitle { get; private set; } = string.Empty;

    public ProductInfo? ProductInfo { get; private set; }

    public bool AddErrorImage { get; private set; }

    public ButtonViewModel PrimaryButtonViewModel { get; }

    public ButtonViewModel SecondaryButtonViewModel { get; }

    /// <summary>
    /// Removes the error from the screen; set by whoever shows it.
    /// </summary>
    public Action? DismissAction { get; set; }

    /// <summary>
    /// Takes texts, picture and buttons from the block. The block's PrimaryButtonText, when set,
    /// replaces the primary button's title. Returns this model so it can be handed on at once.
    /// </summary>
    public ErrorMessageModel FromMessageBlock(ErrorMessageBlock block)
    {
        Title = block.Title;
        Subtitle = block.Subtitle;
        ProductInfo = block.ProductInfo;
        AddErrorImage = block.AddErrorImage;
        PrimaryButtonViewModel.Text = string.IsNullOrEmpty(block.PrimaryButtonText) ? block.ButtonState.PrimaryButtonTitle : block.PrimaryButtonText;
        SecondaryButtonViewModel.Text = block.ButtonState.SecondaryButtonTitle;
        _primaryAction = block.ButtonState.PrimaryAction;
        _secondaryAction = block.ButtonState.SecondaryAction;
        return this;
    }

    private void Dismiss(Action? action)
    {
        DismissAction?.Invoke();
        action?.Invoke();
    }
}
