/*
 * A single asynchronous initialization entry point for push notifications on Android.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IAndroidPushNotificationService
{
    Task InitializeAsync();
}
