using Android.Widget;
using OneApp.Interfaces.Platform;

namespace OneApp.Droid.Platform;

/// <summary>
/// Shows a message as an Android toast: a short one when asked for, a long one otherwise.
/// </summary>
public class ToastMessage : IToast
{
    public void ShowMessage(string message, bool isShort = false)
    {
        Toast.MakeText(global::Android.App.Application.Context, message, isShort ? ToastLength.Short : ToastLength.Long).Show();
    }
}
