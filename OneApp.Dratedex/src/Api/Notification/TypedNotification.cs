/*
 * Base for notifications whose payload is parsed into class T. One constructor copies id,
 * timestamp and type from a raw notification, using UtcNow when raw is null, and lets the parser
 * deserialize its data text; the other sets everything directly.
 */
using System;

namespace OneApp.Dratedex.Api.Notification
{
    public abstract class TypedNotification<T> : Notification where T : class
    {
        protected TypedNotification(RawNotification raw, NotificationParser parser)
        {
            Id = raw?.Id;
            Timestamp = raw?.Timestamp ?? DateTime.UtcNow;
            Type = raw?.Type;

            if (parser != null && raw != null)
                Data = parser.ParseNotificationData<T>(raw.DataString);
        }

        protected TypedNotification(long id, T data, NotificationType type)
        {
            Id = id;
            Type = type.Type;
            Data = data;
        }

        public T Data { get; set; }

        public override object GetDataObject()
        {
            return Data;
        }
    }
}
