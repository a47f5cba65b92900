// Stand-in for Android.Bluetooth of the Android host (Mono.Android): the adapter holds the devices the
// host says are connected per profile and hands them out through a profile proxy at once.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Bluetooth
{
    public enum ProfileType
    {
        Headset = 1,
        A2dp = 2,
        Gatt = 7,
        GattServer = 8
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        public BluetoothDevice(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public interface IBluetoothProfile : Android.Runtime.IJavaObject
    {
        IList<BluetoothDevice> ConnectedDevices { get; }
    }

    public interface IBluetoothProfileServiceListener : Android.Runtime.IJavaObject
    {
        void OnServiceConnected(ProfileType profile, IBluetoothProfile proxy);

        void OnServiceDisconnected(ProfileType profile);
    }

    public class BluetoothAdapter : Java.Lang.Object
    {
        private readonly Dictionary<ProfileType, List<BluetoothDevice>> _connected = new();

        public bool IsEnabled { get; set; } = true;

        /// <summary>The devices the host reports connected through the profile.</summary>
        public IList<BluetoothDevice> GetConnectedDevices(ProfileType profile)
        {
            lock (_connected)
            {
                if (!_connected.TryGetValue(profile, out var devices))
                {
                    _connected[profile] = devices = new List<BluetoothDevice>();
                }

                return devices;
            }
        }

        public bool GetProfileProxy(Context context, IBluetoothProfileServiceListener listener, ProfileType profile)
        {
            if (!IsEnabled)
            {
                return false;
            }

            listener.OnServiceConnected(profile, new ProfileProxy(new List<BluetoothDevice>(GetConnectedDevices(profile))));
            return true;
        }

        public void CloseProfileProxy(ProfileType profile, IBluetoothProfile proxy)
        {
        }

        private sealed class ProfileProxy : Java.Lang.Object, IBluetoothProfile
        {
            public ProfileProxy(IList<BluetoothDevice> connectedDevices)
            {
                ConnectedDevices = connectedDevices;
            }

            public IList<BluetoothDevice> ConnectedDevices { get; }
        }
    }

    public class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter { get; } = new BluetoothAdapter();
    }
}
