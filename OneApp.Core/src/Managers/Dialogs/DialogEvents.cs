using System.Collections.Generic;
using System.Linq;
using OneApp.Managers.Dialogs.SyrotecDialogs;

namespace OneApp.Core.Managers.Dialogs;

/// <summary>
/// The last shown event of each dialog, by Id, so a dialog is not shown again while its cooldown
/// runs. Registering an event with an Id already held replaces the older one.
/// </summary>
public class DialogEvents
{
    private readonly Dictionary<string, DialogEventBase> _events = new();
    private readonly Lock _lock = new();

    public void RegisterEvent(DialogEventBase dialogEvent)
    {
        lock (_lock)
        {
            _events[dialogEvent.Id] = dialogEvent;
        }
    }

    /// <summary>
    /// The result carries the previously registered event of the same Id, if any.
    /// </summary>
    public CanShowDialogResult CanShowDialog(DialogEventBase dialogEvent)
    {
        lock (_lock)
        {
            if (!_events.TryGetValue(dialogEvent.Id, out var previousEvent))
            {
                return new CanShowDialogResult(false);
            }

            return new CanShowDialogResult(previousEvent.HasActiveCooldown, previousEvent);
        }
    }

    /// <summary>
    /// Forgets the events marked RemoveMeWhenLeavingTheApp, so their dialogs may show again at once.
    /// </summary>
    public void ReturningFromBackground()
    {
        lock (_lock)
        {
            foreach (var id in _events.Where(e => e.Value.RemoveMeWhenLeavingTheApp).Select(e => e.Key).ToList())
            {
                _events.Remove(id);
            }
        }
    }
}
