/*
 * Maps notification type strings to typed notification objects through a fixed set of static
 * instances, each registered in a shared static dictionary while the class initializes. Every
 * public static field calls Create, which pairs a type string with a factory delegate and adds the
 * pair to the dictionary. ConstructFromRawNotification later looks up a raw notification's type
 * string there and runs the matching factory, falling back to UnknownNotification. Equality and
 * hashing depend only on the type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using JetBrains.Annotations;

namespace OneApp.Dratedex.Api.Notification
{
    [PublicAPI]
    public class NotificationType : IEquatable<NotificationType>
    {
        /// <summary>
        /// Registry keyed by type string, filled by Create as each static field below initializes.
        /// Static initializers run in textual order, so this must stay declared above those fields;
        /// otherwise it would still be null during Create and the ?. would skip every registration.
        /// </summary>
        private static readonly Dictionary<string, NotificationType> _types = new Dictionary<string, NotificationType>();
        /// <summary>
        /// Builds the concrete Notification subclass from the raw data and the parser; it is
        /// invoked only through Construct.
        /// </summary>
        private readonly Func<RawNotification, NotificationParser, Notification> _creationFunc;

        /// <summary>
        /// Private, so instances come only from Create and each one is added to the registry.
        /// </summary>
        private NotificationType(string type, Func<RawNotification, NotificationParser, Notification> creationFunc)
        {
            _creationFunc = creationFunc;
            Type = type;
        }

        public string Type { get; }

        /// <summary>
        /// Type strings must be unique: Create uses Dictionary.Add, so a repeated string throws
        /// while the class initializes, which surfaces as a TypeInitializationException on first
        /// use of NotificationType.
        /// </summary>
        public static readonly NotificationType Unknown = Create("UNKNOWN", (r, p) => new UnknownNotification(r, p));
        public static readonly NotificationType Volume = Create("VOLUME", (r, p) => new VolumeNotification(r, p));
        public static readonly NotificationType NumberAndName = Create("NUMBER_AND_NAME", (r, p) => new NumberAndNameNotification(r, p));
        public static readonly NotificationType Source = Create("SOURCE", (r, p) => new SourceChangedNotification(r, p));
        public static readonly NotificationType Keyboard = Create("KEYBOARD", (r, p) => new KeyboardNotification(r, p));

        public static readonly NotificationType NowPlayingStoredMusic = Create("NOW_PLAYING_STORED_MUSIC",
            (r, p) => new NowPlayingStoredMusicNotification(r, p));

        public static readonly NotificationType NowPlayingNetRadio = Create("NOW_PLAYING_NET_RADIO",
            (r, p) => new NowPlayingNetRadioNotification(r, p));
        public static readonly NotificationType NowPlayingEnded = Create("NOW_PLAYING_ENDED", (r, p) => new NowPlayingEndedNotification(r, p));

        public static readonly NotificationType ProgressInformation = Create("PROGRESS_INFORMATION",
            (r, p) => new ProgressInformationNotification(r, p));

        public static readonly NotificationType PlayQueueChanged = Create("PLAY_QUEUE_CHANGED", (r, p) => new PlayQueueChangedNotification(r, p));
        public static readonly NotificationType StreamingStatus = Create("STREAMING_STATUS", (r, p) => new StreamingStatusNotification(r, p));

        public static readonly NotificationType SoftwareUpdateState = Create("SOFTWARE_UPDATE_STATE",
            (r, p) => new SoftwareUpdateStateNotification(r, p));
        public static readonly NotificationType Shutdown = Create("SHUTDOWN", (r, p) => new ShutdownNotification(r, p));
        public static readonly NotificationType ResourceChanged = Create("RESOURCE_CHANGED", (r, p) => new ResourceChangedNotification(r, p));

        public static readonly NotificationType SourceListChanged = Create("SOURCE_LIST_CHANGED",
            (r, p) => new SourceListChangedNotification(r, p));

        public static readonly NotificationType SourceExperienceChanged = Create("SOURCE_EXPERIENCE_CHANGED",
            (r, p) => new SourceExperienceChangedNotification(r, p));

        public static readonly NotificationType SystemProductChanged = Create("SYSTEM_PRODUCT_CHANGED",
            (r, p) => new SystemProductChangedNotification(r, p));

        public static readonly NotificationType SystemSettingsChanged = Create("SYSTEM_SETTINGS_CHANGED",
            (r, p) => new SystemSettingsChangedNotification(r, p));

        public static readonly NotificationType NowPlayingLegacy = Create("NOW_PLAYING_LEGACY", (r, p) => new NowPlayingLegacyNotification(r, p));

        public static readonly NotificationType SoundModeChanged = Create("SOUND_ACTIVE_MODE_CHANGED",
            (r, p) => new SoundModeChangedNotification(r, p));

        public static readonly NotificationType ListeningPresetChanged = Create("LISTENING_PRESET_CHANGED",
            (r, p) => new ListeningPresetChangedNotification(r, p));

        public static readonly NotificationType RoomCompensationStateChanged = Create("SOUND_ROOM_COMPENSATION_STATE",
            (r, p) => new RoomCompensationNotification(r, p));

        public static readonly NotificationType RemoteControlPairingChanged = Create("REMOTE_CONTROL_PAIRING_CHANGED",
            (r, p) => new RemoteControlNotification(r, p));

        public static readonly NotificationType InputSignalChanged = Create("INPUT_SIGNAL_CHANGED",
            (r, p) => new InputSignalNotification(r, p));

        /// <summary>
        /// Gets all known notification types.
        /// </summary>
        /// <param name="includeUnknown">Determines if the unknown notification type should be included or not.</param>
        /// <returns>All known notification types.</returns>
        public static IEnumerable<NotificationType> GetAll(bool includeUnknown = true)
        {
            // Lazy query over the registry, so its order follows dictionary enumeration rather
            // than declaration order. With includeUnknown false, only Unknown is dropped, matched
            // by its type string.
            return _types?.Values.Where(nt => includeUnknown || !Equals(nt, Unknown));
        }

        public static Notification ConstructFromRawNotification([CanBeNull] RawNotification rawNotification,
            NotificationParser notificationParser)
        {
            // A type string with no registered entry yields null here. For example, a raw type of
            // "FOO" becomes an UnknownNotification below, while a raw type of "UNKNOWN" reaches
            // the same class through Unknown's own factory.
            var nt = _types?.GetOrDefaultValue(rawNotification?.Type);

            return nt == null ? new UnknownNotification(rawNotification, notificationParser) : nt.Construct(rawNotification, notificationParser);
        }

        public bool Equals(NotificationType other)
        {
            // Compares type strings only; a null other gives null, which never equals Type because
            // Create rejects null type strings.
            return Type == other?.Type;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NotificationType);
        }

        public override int GetHashCode()
        {
            // Consistent with Equals since both use Type, which Create guarantees is non-null.
            return Type.GetHashCode();
        }

        public override string ToString()
        {
            return Type;
        }

        /// <summary>
        /// Runs the factory given to Create; ConstructFromRawNotification calls it after a
        /// successful registry lookup.
        /// </summary>
        internal Notification Construct(RawNotification raw, NotificationParser parser)
        {
            return _creationFunc(raw, parser);
        }

        private static NotificationType Create(string type, Func<RawNotification, NotificationParser, Notification> creationFunc)
        {
            // Both arguments are null-checked before construction, so every registered instance
            // has a type string and a factory.
            NotificationType t = new NotificationType(type.ThrowIfParameterIsNull(nameof(type)),
                creationFunc.ThrowIfParameterIsNull(nameof(creationFunc)));
            _types?.Add(type, t);

            return t;
        }
    }
}
