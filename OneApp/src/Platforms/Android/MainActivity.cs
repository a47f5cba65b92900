/*
 * Launcher activity of the MAUI app. Push notification extras are read on a cold start in OnCreate
 * and, because SingleTask reuses the running instance, again in OnNewIntent. Permission answers go
 * to the permission manager, and destroying the activity quits the MAUI application.
 */
using System.Text.Json;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using Microsoft.Maui;

using OneApp.Application;
using OneApp.Managers.Notification;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android;

[Activity(
    Theme = "@style/Maui.SplashTheme",
    ScreenOrientation = ScreenOrientation.Portrait,
    ResizeableActivity = true,
    MainLauncher = true,
    LaunchMode = LaunchMode.SingleTask,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode |
                           ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density
)]
public class MainActivity : MauiAppCompatActivity {

  #region methods

  protected override void OnCreate(Bundle savedInstanceState) {
    HandleNotifications();

    // Passing null means no saved state is restored, so the activity always starts as on first
    // launch.
    base.OnCreate(null);
  }

  protected override void OnNewIntent(Intent intent) {
    HandlePushNotificationsIfAny(intent);

    base.OnNewIntent(intent);
  }

  public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) {
    // Android answers the app's permission requests here; the permission managers await that answer.
    var result = new AndroidPermissionResultBlock(requestCode);
    // Pairs each permission with the grant result at the same index; anything other than Granted
    // counts as denied.
    result.AddRange(permissions.Select((permission, i) => new AndroidRequestedPermissionResult(permission,
      grantResults[i] == Permission.Granted ? AndroidPermissionStateEnum.PermissionGranted : AndroidPermissionStateEnum.PermissionDenied)));
    ServiceHelper.GetService<IPermissionManager>().AndroidOnly_OnRequestPermissionsResult(result);

    base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
  }

  protected override void OnDestroy() {
    base.OnDestroy();
    // Ends the MAUI application together with the activity.
    Microsoft.Maui.Controls.Application.Current?.Quit();
  }

  private void HandleNotifications() {
    HandlePushNotificationsIfAny(this.Intent);
  }

  /// <summary>
  /// Needs an "action" extra plus a "parameters" JSON string array, e.g. ["a","b"] gives two
  /// entries; nothing happens if either is missing, and malformed JSON throws from Deserialize.
  /// </summary>
  private void HandlePushNotificationsIfAny(Intent intent) {
    // Check if the intent contains push notification data
    if (intent != null) {
      string action = intent?.GetStringExtra("action");
      string param = intent?.GetStringExtra("parameters");

      if (action != null) {
        List<string> parameters = param != null ? JsonSerializer.Deserialize<List<string>>(param) : null;

        if (parameters != null) {
          PushNotificationParser.HandleAction(action, parameters);
        }
      }
    }
  }

  #endregion

}
