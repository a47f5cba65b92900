// Stand-in for Android.OS of the Android host (Mono.Android): the version the stand-in reports and plain holders.
using System.Collections.Generic;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        Oreo = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        SV2 = 32,
        Tiramisu = 33,
        UpsideDownCake = 34,
        VanillaIceCream = 35,
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "stand-in";

        public static string Model { get; set; } = "stand-in";

        public static string Brand { get; set; } = "stand-in";

        public static string Device { get; set; } = "stand-in";

        public static string Fingerprint { get; set; } = "stand-in";

        public static string Hardware { get; set; } = "stand-in";

        public static string Product { get; set; } = "stand-in";

        public static class VERSION
        {
            /// <summary>The API level of the stand-in host; settable so a host can choose another.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.VanillaIceCream;

            public static string Release { get; set; } = "15";
        }
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;
    }

    public interface IBinder
    {
    }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }
}
