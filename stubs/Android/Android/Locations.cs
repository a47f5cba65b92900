// Stand-in for Android.Locations of the Android host (Mono.Android): the location service as a plain holder.
namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        /// <summary>Whether the phone's location setting is on; the host sets it.</summary>
        public virtual bool IsLocationEnabled { get; set; }
    }
}
