using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using OneApp;
using Xunit;

namespace Norrador.Tests
{
    /// <summary>
    /// Starts the meter stand-in on 127.0.0.1 (commands on 2000, replies to 2001), lists it in the
    /// tool's own Wi-Fi address file and connects to it the way Home does.
    /// </summary>
    public class MeterFixture : IDisposable
    {
        public const string HOME_DIRECTORY = "TALDERIX";

        public NorradorMeter.Meter Meter { get; }

        public MeterFixture()
        {
            Meter = new NorradorMeter.Meter(IPAddress.Loopback, 2001, "NORRADOR-1");
            Meter.Start();

            globals_class g = NewGlobals();
            new core_class().write_network_address_file(g, new List<string> { "127.0.0.1" }, new List<string> { "2001" });
        }

        /// <summary>Globals as Home sets them before a scan, with Wi-Fi discovery.</summary>
        public static globals_class NewGlobals()
        {
            globals_class g = new globals_class();
            g.set_home_directory(HOME_DIRECTORY);
            new core_class().set_global_defaults(g);
            g.set_discovery_type(2);
            g.set_transport_type((int)transport_type_class.transport_network);
            return g;
        }

        /// <summary>Scans the address list and applies the settings, as Home.scan_devices does.</summary>
        public static NORRADOR_Interface Connect(globals_class g, out Multi_Device md)
        {
            md = new Multi_Device();
            md.g = g;
            Assert.Equal(0, md.initialize_rtgoms(g.get_transport_type(), g.get_discovery_type(), g.get_friendly_name_type()));
            List<string> names = new List<string>();
            md.get_friendly_names(g.get_friendly_name_type(), ref names);
            NORRADOR_Interface rtgom = md.get_rtgom_handle(names[0]);
            g.set_active_device_friendly_name(names[0]);
            new core_class().apply_device_settings(md, rtgom, g);
            return rtgom;
        }

        public static string ReportsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), HOME_DIRECTORY, "Reports"); }
        }

        /// <summary>A private control of one of the tool's forms.</summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs a form's click handler, as a click on the button does.</summary>
        public static void Click(object form, string handler, object args = null)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, args });
        }

        public void Dispose()
        {
            Meter.Stop();
        }
    }

    [CollectionDefinition("meter")]
    public class MeterCollection : ICollectionFixture<MeterFixture> { }
}
