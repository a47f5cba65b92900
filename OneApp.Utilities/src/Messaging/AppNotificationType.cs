/*
 * The four kinds of notification the app's messaging code distinguishes.
 */
namespace OneApp.Utilities.Messaging;

public enum AppNotificationType
{
	Toast,
	Banner,
	InteractiveAlert,
	Deezer
}
