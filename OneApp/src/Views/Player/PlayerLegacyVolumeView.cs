/*
 * Lays out two equal-width buttons side by side, with down on the left and up on the right. The
 * write-only commands are passed straight to those buttons, which exist from construction, so the
 * commands can be set at any time afterwards.
 */
using System.Windows.Input;
using OneApp.Controls.Views.Buttons;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Views.Player;

public class PlayerLegacyVolumeView : Grid
{
    private readonly PrimaryButton _volumeUpButton;
    private readonly PrimaryButton _volumeDownButton;

    public PlayerLegacyVolumeView()
    {
        _volumeUpButton = new PrimaryButton();
        _volumeDownButton = new PrimaryButton();

        ColumnSpacing = 8;
        ColumnDefinitions = [
            new ColumnDefinition() { Width = GridLength.Star },
            new ColumnDefinition() { Width = GridLength.Star }
        ];

        CreateButtons();
    }

    public ICommand VolumeUpCommand
    {
        set => _volumeUpButton.Command = value;
    }

    public ICommand VolumeDownCommand
    {
        set => _volumeDownButton.Command = value;
    }

    private void CreateButtons()
    {
        _volumeUpButton.Text = FeatureResources.GeneralUp;
        // Column index 1 puts the up button on the right; the down button below uses the default
        // column 0.
        this.Add(_volumeUpButton, 1);

        _volumeDownButton.Text = FeatureResources.GeneralDown;
        this.Add(_volumeDownButton);
    }
}
