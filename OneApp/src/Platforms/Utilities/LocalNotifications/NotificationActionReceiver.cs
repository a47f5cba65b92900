/*
 * Receives local notification action broadcasts from inside the app only, because the receiver is
 * not exported, and reads the action string from the intent extras.
 */
using Android.Content;

using Application = Android.App.Application;

namespace OneApp.Platforms.Utilities.LocalNotifications;

[BroadcastReceiver(Enabled = true, Exported = false)]
public class NotificationActionReceiver : BroadcastReceiver {

  public override void OnReceive(Context context, Intent intent) {
    string action = intent.GetStringExtra("action");

    Unfinished.LocalNotifications.Text("Add any kinds of actions handlers");
  }

}
