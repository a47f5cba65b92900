/*
 * Holds a software update error, with its code, the update state it occurred in and optional text;
 * ToString joins all three on one line.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Types;

namespace OneApp.Dratedex.Api.Notification.Notifications
{
    public class Error
    {
        public SoftwareUpdateErrorCode Code { get; set; }
        public SoftwareUpdateState State { get; set; }

        public string? Text { get; set; }

        public override string ToString()
        {
            return $"Code: {Code}, State: {State}, Message: {Text}";
        }
    }
}
