/*
 * Defines a dialog event whose UTC timestamp is set when the object is created. Its remaining
 * cooldown counts down from that moment over a period that a subclass sets. CanShowDialogResult
 * pairs a cooldown flag with an optional earlier event.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using OneApp.Core.Interfaces.Managers.Dialogs;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;
using OneApp.Strings.Generated;

namespace OneApp.Managers.Dialogs.SyrotecDialogs
{
    public class CanShowDialogResult
    {
        public CanShowDialogResult(bool hasActiveCooldown, DialogEventBase? previousEvent = null)
        {
            HasActiveCooldown = hasActiveCooldown;
            PreviousEvent = previousEvent;
        }
        public bool HasActiveCooldown { get; }
        public DialogEventBase? PreviousEvent { get; }
    }

    public abstract class DialogEventBase
    {
        /// <summary>
        /// The value is captured once at construction, so the cooldown runs from object creation.
        /// </summary>
        public DateTime TimestampUtc { get; } = DateTime.UtcNow;

        protected DialogEventBase(string id)
        {
            Id = id;
        }

        public string Id { get; }


        /// <summary>
        /// The default of zero means no cooldown. Subclasses override this to set one.
        /// </summary>
        public virtual TimeSpan CooldownPeriod => TimeSpan.Zero;

        public virtual bool RemoveMeWhenLeavingTheApp => false;

        ///  Returns true if there is still time remaining on the cooldown.
        public bool HasActiveCooldown => RemainingCooldown > TimeSpan.Zero;

        public TimeSpan RemainingCooldown
        {
            get
            {
                if (TimestampUtc <= DateTime.MinValue)
                {
                    return TimeSpan.Zero; // no timestamp → no active cooldown
                }
                
                if (CooldownPeriod <= TimeSpan.Zero)
                {
                    return TimeSpan.Zero; // no cooldown configured
                }

                // For example, a 10-minute period on an event created 4 minutes ago leaves 6
                // minutes. Once the 10 minutes have passed, the negative result is clamped to
                // zero.
                var remaining = TimestampUtc + CooldownPeriod - DateTime.UtcNow;
                return remaining < TimeSpan.Zero ? TimeSpan.Zero : remaining;
            }
        }
    }
}
