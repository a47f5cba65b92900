// Host stand-in for the phone's launcher: on a phone, Xamarin.Essentials' platform build opens a
// link in the browser; its netstandard build, which the host runs, has no platform part and throws.
// The host puts its own in place (a Harmony prefix on the platform method): it prints the URL it
// was handed, as it prints the pages, and the app goes on.
using System;
using System.Threading.Tasks;
using HarmonyLib;
using Xamarin.Essentials;

namespace TimeClock.Host
{
    public static class PhoneLauncher
    {
        static bool installed;

        public static void Install()
        {
            if (installed)
            {
                return;
            }
            installed = true;
            var platformOpen = AccessTools.Method(typeof(Launcher), "PlatformOpenAsync", new[] { typeof(Uri) });
            new Harmony("TimeClock.Host.PhoneLauncher").Patch(platformOpen, prefix: new HarmonyMethod(typeof(PhoneLauncher), nameof(Open)));
        }

        static bool Open(Uri uri, ref Task __result)
        {
            Console.WriteLine($"Browser: {uri}");
            __result = Task.CompletedTask;
            return false;
        }
    }
}
