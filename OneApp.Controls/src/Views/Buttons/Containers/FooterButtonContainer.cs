using System.Windows.Input;

namespace OneApp.Controls.Views.Buttons.Containers;

/// <summary>
/// Button container placed after the content, scrolling with it. Its primary and secondary
/// buttons can also be set directly, without a view model.
/// </summary>
public class FooterButtonContainer : BaseButtonContainer
{
    public string PrimaryText
    {
        get => PrimaryButton.Text;
        set => PrimaryButton.Text = value;
    }

    public string SecondaryText
    {
        get => SecondaryButton.Text;
        set => SecondaryButton.Text = value;
    }

    public ICommand PrimaryCommand
    {
        get => PrimaryButton.Command;
        set => PrimaryButton.Command = value;
    }

    public ICommand SecondaryCommand
    {
        get => SecondaryButton.Command;
        set => SecondaryButton.Command = value;
    }
}
