/*
 * Appends comma-separated lines either to the recording file named in g or to a capture file named
 * through core_c, each stamped with the current time to the millisecond. The data column label
 * gets a suffix naming the display mode, and numbers are written with up to seven significant
 * digits. Every method opens its file for append and returns 1 on any exception instead of
 * throwing.
 */
using System;

using System.IO;
using System.Collections.Generic;

namespace OneApp
{
    class recording
    {
        core_class core_c;

        public globals_class g { get; set; }

        public recording()
        {
            core_c = new core_class();
        }

        /// <summary>
        /// For example, "X" becomes "X [Minimum]" in the minimum rate mode; modes without a case
        /// keep the text unchanged.
        /// </summary>
        string data_label(string data_type)
        {
            switch (g.get_display_mode())
                {
                    case ((int)display_mode_class.mode_integrated):
                        return data_type + " [Integrated]";
                    case ((int)display_mode_class.mode_absorbance_min_rate):
                        return data_type + " [Minimum]";
                    case ((int)display_mode_class.mode_absorbance_max_rate):
                        return data_type + " [Maximum]";
                    case ((int)display_mode_class.mode_absorbance_peak):
                        return data_type + " [FW Peak]";
                    default:
                        return data_type;
                        
                }
        }

        /// <summary>
        /// Append mode means each call adds another header line to an existing file. Its five
        /// columns match the order save_next_record_data_point writes.
        /// </summary>
        public int write_file_header(string data_type)
        {
            try
            {
                StreamWriter str_wr = new StreamWriter(g.get_recording_file_name(), true);
                str_wr.WriteLine("Time Stamp," + data_label(data_type) + ",Minimum,Maximum,Average");
                str_wr.Close();
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        public int save_capture_data_point(string data_type,double value)
        {
            string filename;

            filename = core_c.get_file_name(g, "Reports", "single_capture_file", "csv",false);
            try
            {

                using (StreamWriter str_wr = new StreamWriter(filename, true))
                {
                    // G7 keeps seven significant digits, so 3.14159265 is written as 3.141593.
                    string s_value = string.Format(value.ToString("G7"));
                    // Each capture line carries the label itself, since nothing writes a header to
                    // this file.
                    str_wr.WriteLine(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss.fff") + "," + data_label(data_type) + "," + s_value);
                    str_wr.Close();
                }

            }
            catch
            {
                return 1;
            }
            return 0;
        }

        public int save_next_record_data_point(double value, double min, double max, double avg)
        {
            try
            {
                StreamWriter str_wr = new StreamWriter(g.get_recording_file_name(), true);
                string s_value = string.Format(value.ToString("G7"));
                string s_min = string.Format(min.ToString("G7"));
                string s_max = string.Format(max.ToString("G7"));
                string s_avg = string.Format(avg.ToString("G7"));
                // Fields follow the header order: time, value, minimum, maximum, average.
                str_wr.WriteLine(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss.fff") + "," + s_value + "," + s_min + "," + s_max + "," + s_avg);
                str_wr.Close();
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        public int save_next_record_data_list(List<double> values)
        {            
            try
            {
                using (StreamWriter str_wr = new StreamWriter(g.get_recording_file_name(), true))
                {
                    // The first value uses "G" and the rest use "G7". An empty list makes
                    // values[0] throw, which the catch turns into a return of 1.
                    string s_value = values[0].ToString("G");
                    for (int i= 1;i<values.Count;i++)
                        s_value += "," + values[i].ToString("G7");
                    str_wr.WriteLine(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss.fff") + "," + s_value);
                    str_wr.Close();
                }
            }
            catch
            {
                return 1;
            }
            return 0;
        }

    }
        
}
