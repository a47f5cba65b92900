/*
 * Shows a force sensor reading as a diagnostic tile that switches to Triggered when a positive
 * integer value arrives and holds that trigger for two seconds before going back to NotTriggered.
 */
namespace OneApp.PageModels.Products.Settings.Developer;

public class ForceSensorDiagnosticTileViewModel : DiagnosticsTileViewModelBase
{
    private const int TriggeredDurationInSecs = 2;

    private bool _isTriggered;
    /// <summary>
    /// True while a two-second trigger window is running, so repeated triggers inside the window do
    /// not start another delay.
    /// </summary>
    private bool _currentlyTriggered;

    public ForceSensorDiagnosticTileViewModel()
    {
        State = DiagnosticTileStateEnum.NotTriggered;
    }

    public bool IsTriggered
    {
        get => _isTriggered;
        set
        {
            var oldValue = _isTriggered;
            _isTriggered = value;

            if (_isTriggered != oldValue)
            {
                OnIsTriggeredChanged();
            }
        }
    }

    protected override void OnValueChanged()
    {
        // A null, non-integer, zero or negative value sets NotTriggered straight away, even in the
        // middle of a running window.
        if (Value is int v && v > 0)
        {
            IsTriggered = true;
            State = DiagnosticTileStateEnum.Triggered;
        }
        else
        {
            State = DiagnosticTileStateEnum.NotTriggered;
        }
    }

    private async void OnIsTriggeredChanged()
    {
        if (_currentlyTriggered)
        {
            return;
        }

        State = IsTriggered ? DiagnosticTileStateEnum.Triggered : DiagnosticTileStateEnum.NotTriggered;
        _currentlyTriggered = true;

        // The state is cleared only after this delay, so a brief pulse stays visible on the tile.
        await Task.Delay(TimeSpan.FromSeconds(TriggeredDurationInSecs));

        ResetState();
    }

    private void ResetState()
    {
        _currentlyTriggered = false;
        State = DiagnosticTileStateEnum.NotTriggered;
        IsTriggered = false;
    }
}
