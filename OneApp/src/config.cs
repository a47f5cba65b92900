/*
 * Saves the program's settings to a text file of "Key,value" lines and loads them back into the
 * shared settings object g. write_software_configuration writes the current values.
 * read_software_configuration passes each line of the file to interpret_configuration_line, which
 * matches the key and calls the matching setter. read_config_entry and the get_* helpers instead
 * reread the file for one integer entry without changing g. The path comes from
 * core_c.get_file_name, and writer and reader must use identical key strings, since keys are
 * matched exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;

namespace OneApp
{
    class config
    {
        /// <summary>
        /// Used only to work out the configuration file path.
        /// </summary>
        core_class core_c;

        /// <summary>
        /// Settings object that interpret_configuration_line fills and write_software_configuration
        /// reads; it must be set before any file method runs, since the path lookup also receives
        /// it.
        /// </summary>
        public globals_class g { get; set; }

        public config()
        {
            core_c = new core_class();
        }

        /// <summary>
        /// Applies one "Key,value" line to g. The key is compared exactly, so case and spacing
        /// count, and a line with an unknown key is ignored. A missing or unparseable value is
        /// swallowed and the block's default is passed to the setter instead; for example "Display
        /// Type,abc" sets display type 0. Only the text up to the next comma counts as the value.
        /// </summary>
        public void interpret_configuration_line(string cfg_line)
        {
            string[] config_list = cfg_line.Split(',');

            if (config_list[0].Equals("Significant Figures"))
            {
                // Default of 3 significant figures when the value is missing or not a number.
                int sf = 3;
                try
                {
                    sf = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_sig_figs(sf);
            }

            if (config_list[0].Equals("Display Type"))
            {
                int dt = 0;
                try
                {
                    dt = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_display_type(dt);
            }

            if (config_list[0].Equals("Sample Time(ms)"))
            {
                int st = 0;
                try
                {
                    st = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_sample_time_ms(st);
            }

            if (config_list[0].Equals("Feedback Resistor Number"))
            {
                int frn = 0;
                try
                {
                    frn = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_feedback_res_number(frn);
            }

            if (config_list[0].Equals("Home Screen Index"))
            {
                int hsi = 0;
                try
                {
                    hsi = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_home_screen_index(hsi);
            }

            if (config_list[0].Equals("Factor Number"))
            {
                int cfi = 0;
                try
                {
                    cfi = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                // The file stores the factor number 1-based and g holds it 0-based, so "Factor
                // Number,3" gives index 2 and a missing value gives -1;
                // write_software_configuration adds the 1 back.
                g.set_factor_index(cfi - 1);
            }


            // Recognised but discarded, so files that still hold this key load without effect; the
            // same holds for the other keys parsed into unused.
            if (config_list[0].Equals("Smart Detector Factor Number"))
            {
                int unused;   //This was a global variable I didn't want to delete from old files
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }


            if (config_list[0].Equals("Record Interval (secs)"))
            {
                int ri = 0;
                try
                {
                    ri = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_record_interval_secs(ri);
            }

            if (config_list[0].Equals("Five Volt Bias"))
            {
                int five = 0;
                try
                {
                    five = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                // Only the value 1 turns the bias on; any other number or a bad value turns it
                // off.
                g.set_five_volt_bias_on(five == 1);
            }

            if (config_list[0].Equals("Trend Chart Type"))
            {
                int ct = 0;
                try
                {
                    ct = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_chart_type_index(ct);
            }

            if (config_list[0].Equals("Chart Data Point (ms)"))
            {
                int cdp = 0;
                try
                {
                    cdp = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_chart_datapoint_ms(cdp);
            }

            if (config_list[0].Equals("Light Stack Mode"))
            {
                int lsm = 0;
                try
                {
                    lsm = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_light_stack_mode_index(lsm);
            }

            if (config_list[0].Equals("Light Stack Target Level"))
            {
                double lst = 0.0;
                try
                {
                    lst = Convert.ToDouble(config_list[1]);
                }
                catch
                {

                }
                g.set_light_stack_target_level(lst);
            }

            if (config_list[0].Equals("Light Stack Warning Level"))
            {
                double lsw = 0.0;
                try
                {
                    lsw = Convert.ToDouble(config_list[1]);
                }
                catch
                {

                }
                g.set_light_stack_warning_level(lsw);
            }

            if (config_list[0].Equals("Light Stack Error Level"))
            {
                double lse = 0.0;
                try
                {
                    lse = Convert.ToDouble(config_list[1]);
                }
                catch
                {

                }
                g.set_light_stack_error_level(lse);
            }

            if (config_list[0].Equals("Brightness Index"))
            {
                int unused;   //This was a global variable I didn't want to delete from old files
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }

            if (config_list[0].Equals("Power Save Timeout1 (secs)"))
            {
                int unused;   //This was a global variable I didn't want to delete from old files
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }

            if (config_list[0].Equals("Power Save Timeout2 (secs)"))
            {
                int unused;   //This was a global variable I didn't want to delete from old files
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }

            if (config_list[0].Equals("Use Scientific Notation"))
            {
                int ssn = 0;
                try
                {
                    ssn = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                // As with the other on/off keys, only 1 means true.
                g.set_use_scientific_notation(ssn == 1);
            }

            if (config_list[0].Equals("Min-Max Mode"))
            {
                int ul = 0;
                try
                {
                    ul = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_min_max_mode(ul);
            }

            if (config_list[0].Equals("Use Smart Detector"))
            {
                int unused;
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }

            if (config_list[0].Equals("Only Allow Smart Detector"))
            {
                int unused;
                try
                {
                    unused = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
            }

            if (config_list[0].Equals("Integrate Mode"))
            {
                int im = 0;
                try
                {
                    im = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_integrate_mode(im);
            }

            if (config_list[0].Equals("Friendly Name Type"))
            {
                int fnt = 0;
                try
                {
                    fnt = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_friendly_name_type(fnt);
            }

            if (config_list[0].Equals("Discovery Type"))
            {
                int dt = 0;
                try
                {
                    dt = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                // Transport type follows the discovery type: 0 and 1 give transport 0 and 2 gives
                // 2. Any other value, such as 3, leaves the transport type as it was, whereas
                // get_transport_type maps 3 to 2.
                g.set_discovery_type(dt);

                //These are for legacy cfg files
                if (g.get_discovery_type() == 0)  //IP scan (legacy)
                    g.set_transport_type(0);               

                if (g.get_discovery_type() == 1)  //IP lookup file (legacy)
                    g.set_transport_type(0);

                if (g.get_discovery_type() == 2)  //USB scan (legacy)
                    g.set_transport_type(2);
            }

            if (config_list[0].Equals("Recording Mode"))
            {
                int rec = 0;
                try
                {
                    rec = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_recording_mode(rec);
            }

            if (config_list[0].Equals("UDP Retries"))
            {
                int rt = 0;
                try
                {
                    rt = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_udp_retries(rt);
            }

            if (config_list[0].Equals("Y-Axis Label Light Level"))
            {
                string ylabel = null;
                try
                {
                    // The label is kept as raw text; a label containing a comma is cut there, and
                    // a line with no comma passes null to the setter.
                    ylabel = config_list[1];
                }
                catch
                {

                }
                g.set_y_axis_label_light_level(ylabel);
            }

            if (config_list[0].Equals("Y-Axis Manual"))
            {
                int yom = 0;
                try
                {
                    yom = Convert.ToInt32(config_list[1]);
                }
                catch
                {

                }
                g.set_y_axis_scale_manual(yom == 1);
            }

            if (config_list[0].Equals("Y-Axis Minimum"))
            {
                double ymin = 0;
                try
                {
                    // Parsed with the invariant culture to match how write_software_configuration
                    // formats these limits.
                    ymin = Convert.ToDouble(config_list[1], CultureInfo.InvariantCulture);
                }
                catch
                {

                }
                g.set_y_axis_minimum(ymin);
            }

            if (config_list[0].Equals("Y-Axis Maximum"))
            {
                // Default maximum of 10, so a bad value still leaves a range above the default
                // minimum of 0.
                double ymax = 10;
                try
                {
                    ymax = Convert.ToDouble(config_list[1], CultureInfo.InvariantCulture);
                }
                catch
                {

                }
                g.set_y_axis_maximum(ymax);
            }
        }

        /// <summary>
        /// Overwrites the configuration file with the current values from g, one "Key,value" line
        /// each; the reader applies lines one at a time, so their order does not matter. Returns 1
        /// on any exception, 0 on success.
        /// </summary>
        public int write_software_configuration()
        {
            try
            {
                StreamWriter sw;
                string swc = core_c.get_file_name(g, "Inventory", "OneApp_config", "txt", false);

                sw = new StreamWriter(swc, false);

                // The format "{0:N0}" follows the current culture and inserts group separators; in
                // en-US, 1500 becomes "1,500", which Split(',') would cut to "1". For that reason
                // sample time, record interval, chart data point and the Y-axis limits are
                // formatted with the invariant culture and have their commas removed.
                sw.WriteLine("Significant Figures," + String.Format("{0:N0}", g.get_sig_figs()));
                sw.WriteLine("Display Type," + String.Format("{0:N0}", g.get_display_type()));
                // For example 2000 ms formats as "2,000" and is written as "2000".
                string sts = String.Format(CultureInfo.InvariantCulture, "{0:N0}", g.get_sample_time_ms()).Replace(",", "");
                sw.WriteLine("Sample Time(ms)," + sts);

                sw.WriteLine("Feedback Resistor Number," + String.Format("{0:N0}", g.get_feedback_res_number())); //the number that corresponds to this resistor value
                sw.WriteLine("Factor Number," + String.Format("{0:N0}", g.get_factor_index()+1));    //This index works with "getcalfactor,N"
                string sris = String.Format(CultureInfo.InvariantCulture, "{0:N0}", g.get_record_interval_secs()).Replace(",", "");
                sw.WriteLine("Record Interval (secs)," + sris);

                if (g.get_five_volt_bias_on())   //5 Volt Bias
                    sw.WriteLine("Five Volt Bias,1");
                else
                    sw.WriteLine("Five Volt Bias,0");

                sw.WriteLine("Trend Chart Type," + String.Format("{0:N0}", g.get_chart_type_index()));
                string scdp = String.Format(CultureInfo.InvariantCulture, "{0:N0}", g.get_chart_datapoint_ms()).Replace(",", "");
                sw.WriteLine("Chart Data Point (ms)," + scdp);

                if (g.get_use_scientific_notation())   //Scientific Notation
                    sw.WriteLine("Use Scientific Notation,1");
                else
                    sw.WriteLine("Use Scientific Notation,0");

                sw.WriteLine("Min-Max Mode," + String.Format("{0:N0}", g.get_min_max_mode()));

                sw.WriteLine("Integrate Mode," + String.Format("{0:N0}", g.get_integrate_mode()));
                sw.WriteLine("Friendly Name Type," + String.Format("{0:N0}", g.get_friendly_name_type()));
                sw.WriteLine("Discovery Type," + String.Format("{0:N0}", g.get_discovery_type()));
                sw.WriteLine("Recording Mode," + String.Format("{0:N0}", g.get_recording_mode()));

                sw.WriteLine("UDP Retries," + String.Format("{0:N0}", g.get_udp_retries()));

                // Written as raw text, so reading it back gives the whole label only if it
                // contains no comma.
                sw.WriteLine("Y-Axis Label Light Level," + g.get_y_axis_label_light_level());
               
                if (g.get_y_axis_scale_manual())   //Y-Axis Manual Scale
                    sw.WriteLine("Y-Axis Manual,1");
                else
                    sw.WriteLine("Y-Axis Manual,0");

                // Formatted as N6 in the invariant culture with commas stripped: 1234.5 becomes
                // "1,234.500000" and then "1234.500000", which the invariant parse in
                // interpret_configuration_line reads back as 1234.5.
                sw.WriteLine("Y-Axis Minimum," + String.Format(CultureInfo.InvariantCulture, "{0:N6}", g.get_y_axis_minimum()).Replace(",", ""));
                sw.WriteLine("Y-Axis Maximum," + String.Format(CultureInfo.InvariantCulture, "{0:N6}", g.get_y_axis_maximum()).Replace(",", ""));


                sw.Close();


            }
            catch
            {
                return 1;  //error
            }

            return 0;  //no error
        }

        /// <summary>
        /// Loads every line of the configuration file into g through interpret_configuration_line.
        /// Returns 1 if the file cannot be opened or read, for example when it does not exist yet,
        /// and 0 otherwise; lines read before a failure stay applied.
        /// </summary>
        public int read_software_configuration()
        {
            StreamReader sr;
            string line;

            try
            {
                string cfg = core_c.get_file_name(g, "Inventory", "OneApp_config", "txt", false);
                sr = new StreamReader(cfg);

                // Each line is applied on its own, so a later duplicate key overrides an earlier
                // one.
                while ((line = sr.ReadLine()) != null)
                {
                    interpret_configuration_line(line);
                }

                sr.Close();
            }
            catch
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Reads one integer setting straight from the file without changing g. Returns the value
        /// from the first line whose key matches exactly, 0 if that value does not parse, -1 if the
        /// file cannot be read and -2 if no line matches. Stored negative values look the same as
        /// these codes, so callers treat any negative result as absent.
        /// </summary>
        public int read_config_entry(string config_string)
        {
            StreamReader sr;
            string line;
            string[] config_list;

            try
            {
                string fn = core_c.get_file_name(g, "Inventory", "OneApp_config", "txt", false);
                sr = new StreamReader(fn);

                while ((line = sr.ReadLine()) != null)
                {
                    // Same split as interpret_configuration_line; a line without a comma makes
                    // config_list[1] throw, which the inner catch turns into 0.
                    config_list = line.Split(',');

                    if (config_list[0].Equals(config_string))
                    {
                        int cval = 0;
                        try
                        {
                            cval = Convert.ToInt32(config_list[1]);
                        }
                        catch
                        {
                            
                        }
                        // The reader is closed before the early return.
                        sr.Close();
                        return cval;
                    }
                }

                sr.Close();
            }
            catch
            {
                return -1;
            }

            //Failed to find
            return -2;
        }

        /// <summary>
        /// Maps the stored discovery type to a transport type: 0 or 1 give 0 and 2 or 3 give 2. A
        /// missing file, missing key or any other value also gives 0.
        /// </summary>
        public int get_transport_type()
        {
            int cfg_disco = read_config_entry("Discovery Type");
            if (cfg_disco >= 0)
            {
                if (cfg_disco == 0)
                    return 0; //eth
                if (cfg_disco == 1)
                    return 0; //eth
                if (cfg_disco == 2)
                    return 2; //usb
                if (cfg_disco == 3)
                    return 2; //usb
            }
            return 0;   //eth
        }

        /// <summary>
        /// Stored friendly name type, or 0 when the entry cannot be read.
        /// </summary>
        public int get_friendly_name_type()
        {
            int cfg_friendly = read_config_entry("Friendly Name Type");
            if (cfg_friendly >= 0)
                return cfg_friendly;
            return 0;
        }

        /// <summary>
        /// Returns the raw stored value, including values above 3, unlike get_transport_type; only
        /// a read failure or missing key falls back to 0.
        /// </summary>
        public int get_discovery_type()
        {
            int cfg_disco = read_config_entry("Discovery Type");
            if (cfg_disco >= 0)
                return cfg_disco;
            return 0; //default to eth, ip scan
        }
    }
}
