/*
 * Discovers several meters, keeps them in index-aligned lists with a display name and an active
 * flag, and fans one command out to all of them. initialize_rtgoms must run first, with g already
 * set, because it fills the lists every other method reads. It also calls get_friendly_names to
 * fill the names that lookups by name use. get_all_vals and get_all_strings return one entry per
 * device in device order and switch off a device when it reports an error. Later calls then skip
 * that device until set_device_active turns it back on.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;

namespace OneApp
{
    /// <summary>
    /// Holds every discovered meter. norrador, friendly_names and device_active are parallel lists, so
    /// index i in each refers to the same device.
    /// </summary>
    public class Multi_Device
    {        
        List<NORRADOR_Interface> norrador;
        List<string> friendly_names;
        List<bool> device_active;

        /// <summary>
        /// initialize_rtgoms needs this for the address file and the UDP retry count, so it must be
        /// set before that call.
        /// </summary>
        public globals_class g { get; set; }

        /// <summary>
        /// Returns 1 when no device is found or no network address is listed, otherwise 0. Every
        /// device gets the one transport passed in, and get_all_vals and get_all_strings rely on
        /// that by reading it from norrador[0].
        /// </summary>
        public int initialize_rtgoms(int transport, int discovery_type, int friendly_name_type)
        {
            // i counts the devices kept so far and, for network, also picks the address and port
            // to try next.
            int i=0;
            bool done = false;

            norrador = new List<NORRADOR_Interface>();
            device_active = new List<bool>();

            // Get network address values in case required
            List<string> network_addresses = new List<string>();
            List<string> network_ports = new List<string>();
            if (transport == (int)transport_type_class.transport_network)
            {
                // Collect Network / Wi-Fi IP Addresses if required 
                core_class core_c = new core_class();
                core_c.read_network_address_file(g, ref network_addresses, ref network_ports);
                // A network run with no listed addresses stops here; a serial run never reads the
                // file.
                if (network_addresses.Count == 0) return 1;
            }

            // initialize NORRADOR instances based on discovery type and communication type, prepare for network
            while (!done)
            {
                // The interface is added before it is tried, so a failed attempt has to be removed
                // again to keep norrador and device_active the same length.
                norrador.Add(new NORRADOR_Interface());
                // Serial discovery stops at the first interface that fails to open. In any mode
                // other than discovery_single, that failure is the only way the loop ends.
                if (transport == (int)transport_type_class.transport_serial) // serial
                {
                    if (norrador[i].initialize_interface(transport) != 0) // no norrador found?
                    {
                        norrador.RemoveAt(i);
                        done = true;
                        if (i == 0) return 1;
                    }
                    else
                    {
                        bool active=true;
                        device_active.Add(active);
                        i++;
                        if (discovery_type == (int)discovery_type_class.discovery_single) done = true;
                    }
                }
                if (transport == (int)transport_type_class.transport_network) // network
                {
                    // Address i and port i are tried together, and discovery stops at the first
                    // that does not answer. So with three addresses where the second fails, only
                    // the first is kept and the third is never tried.
                    if (norrador[i].initialize_interface(transport, network_addresses[i], network_ports[i], g.get_udp_retries()) != 0) // no norrador found?
                    {
                        norrador.RemoveAt(i);
                        done = true;
                        if (i == 0) return 1;
                    }
                    else
                    {
                        bool active = true;
                        device_active.Add(active);
                        i++;
                        if (i == network_addresses.Count || discovery_type == (int)discovery_type_class.discovery_single_network) done = true;
                    }
                }
            }
            List<string> value_strings = new List<string>();
            // The error code from the name lookup is not passed on, so 0 is returned once any
            // device is found.
            get_friendly_names(friendly_name_type, ref value_strings);

            return 0;
        }


        /// <summary>
        /// Fills values with one name per device and stores it as friendly_names for name lookups.
        /// The hardware type appends port ids or IP addresses to the caller's list. The friendly
        /// type replaces that list with the meters' replies, where unreachable devices read
        /// "Error". A repeated name gets "-j" appended, j being the index of the earlier match, so
        /// two meters both named "A" end up as "A" and "A-0". Returns get_all_strings' error code,
        /// or 0 for other types.
        /// </summary>
        public int get_friendly_names(int type, ref List<string> values)
        {
            int error;
            error = 0;
            if (type == (int)friendly_name_type_class.type_hardware) // use hardware name
            {
                for (int i = 0; i < norrador.Count; i++)
                    values.Add(norrador[i].get_network_name());
            }
            if (type == (int)friendly_name_type_class.type_friendly) // use friendly name
            {
                List<string> string_values = new List<string>();
                error = get_all_strings("getfriendlyname", ref string_values);
                values = string_values;
                for (int i=0;i<string_values.Count;i++)
                {
                    for (int j=0;j<i;j++)
                    {
                        if (values[i] == string_values[j])
                        {
                            values[i] += "-" + String.Format("{0}", j); // if same, add number to end of string
                        }                            
                    }
                }

            }
            friendly_names = values;

            return error;
        }

        public int rtgom_count()
        {
            return norrador.Count;
        }

        /// <summary>
        /// Returns the first device whose name matches, or null before names exist or when nothing
        /// matches.
        /// </summary>
        public NORRADOR_Interface get_rtgom_handle(string friendly_name)
        {
            if (friendly_names == null) return null;
            if (norrador == null) return null;

            for (int i=0;i <norrador.Count;i++)
            {
                if (friendly_names[i] == friendly_name)
                    return norrador[i];
            }
            
            return null;
        }

        /// <summary>
        /// Unlike get_rtgom_handle there are no null checks here, so initialize_rtgoms must have
        /// run first.
        /// </summary>
        public bool is_device_active(string friendly_name)
        {            
            for (int i = 0; i < norrador.Count;i++ )
            {
                if (friendly_names[i] == friendly_name)
                    return device_active[i];
            }
            return false;
        }

        /// <summary>
        /// Every entry with that name is updated; an unknown name changes nothing.
        /// </summary>
        public void set_device_active(string friendly_name,bool active_level)
        {
            for (int i = 0; i < norrador.Count; i++)
            {
                if (friendly_names[i] == friendly_name)
                device_active[i] = active_level;
            }
        }

        /// <summary>
        /// Closes each port in order; an exception returns 1 and leaves the name and active lists
        /// uncleared. The norrador list itself is kept, so rtgom_count is unchanged even after a
        /// successful close.
        /// </summary>
        public int close_rtgoms()
        {

            if (norrador == null)  return 0;
            if (norrador.Count == 0) return 0;

            try
            {
                for (int i=0;i < norrador.Count;i++)
                {
                    norrador[i].close_rtgom_port();
                }
            }
            catch 
            {
                return 1;
            }
            
            friendly_names.Clear();
            device_active.Clear();
            return 0;
        }

        /// <summary>
        /// Returns 1 without touching values when there are no devices. Otherwise values is
        /// replaced with one number per device, with 0.0 for inactive or failing devices. The
        /// transport is read from the first device only. A reply that is not a number also gives
        /// 0.0 but leaves the device active.
        /// </summary>
        public int get_all_vals(string norrador_cmd,ref List<double> values)
        {
            if (norrador == null) return 1;
            if (norrador.Count == 0) return 1;

            int transport_type = norrador[0].get_transport_type();

            List<double> result_values = new List<double>();

            int i1 = 0;
            int i2 = norrador.Count;

            // if transport_type == 0 its the serial case where we must split the send and receive channel
            if (transport_type == 0) // Serial Transport
            {
                // On serial every command is sent before any reply is read, so all meters have the
                // command before the first reply is awaited.
                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        // send channel
                        int e = norrador[i].send_rtgom_command(norrador_cmd);
                        if (e != 0)
                            device_active[i] = false;
                    }
                }

                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        // receive channel
                        double data_value = 0.0;
                        string r = norrador[i].receive_rtgom_response();
                        // A failed send has already cleared the flag above, so such devices skip
                        // this read and take the else branch.
                        if (r.Contains("Error")) device_active[i] = false;
                        else
                        {
                            try
                            {
                                data_value = Convert.ToDouble(r);
                            }
                            catch { }
                        }
                        result_values.Add(data_value);
                    }
                    else
                    {
                        // Inactive devices still get a 0.0 entry, so the result
                        // index matches the device index.
                        result_values.Add(0.0);
                    }
                }
                
            }
            else // all other transports use combined send and receive channel
            {
                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        // combined send and receive channel
                        string r = norrador[i].send_generic_rtgom_command(norrador_cmd);
                        // Each device gets its own send with retries, and an "Error" reply
                        // switches it off for this call and later ones.
                        if (r.Contains("Error")) device_active[i] = false;
                        if (device_active[i])
                        {
                            double data_value=0.0;
                            try
                            {
                                data_value = Convert.ToDouble(r);
                            }
                            catch { }
                            result_values.Add(data_value);
                        }
                        else
                        {
                            result_values.Add(0.0);
                        }

                    }
                    else
                    {
                        result_values.Add(0.0);
                    }
                }
            }

            values = result_values;
            return 0;

        }

        /// <summary>
        /// Same flow as get_all_vals but keeps the reply text. Inactive devices and devices failing
        /// on network get "Error", while on serial a failing device's own reply text is stored.
        /// </summary>
        public int get_all_strings(string norrador_cmd, ref List<string> string_values)
        {

            if (norrador == null) return 1;
            if (norrador.Count == 0) return 1;

            int transport_type = norrador[0].get_transport_type();

            List<string> result_values = new List<string>();

            int i1 = 0;
            int i2 = norrador.Count;

            if (transport_type == 0) // Serial Transport
            {
                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        int e = norrador[i].send_rtgom_command(norrador_cmd);
                        if (e != 0) device_active[i] = false;
                    }
                }
                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        string r = norrador[i].receive_rtgom_response();
                        if (r.Contains("Error")) device_active[i] = false;
                        result_values.Add(r);

                    }
                    else
                    {
                        result_values.Add("Error");
                    }
                }

            }
            else // all other transports - combined
            {
                for (int i = i1; i < i2; i++)
                {
                    if (device_active[i])
                    {
                        string r = norrador[i].send_generic_rtgom_command(norrador_cmd);
                        if (r.Contains("Error")) device_active[i] = false;
                        if (device_active[i])
                        {
                            result_values.Add(r);
                        }
                        else
                        {
                            result_values.Add("Error");
                        }

                    }
                    else
                    {
                        result_values.Add("Error");
                    }
                }
            }

            string_values = result_values;
            return 0;

        }

    }

}
