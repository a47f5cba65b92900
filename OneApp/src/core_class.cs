/*
 * Turns readings from the measuring device into display strings, and drives the main screen's
 * buttons, recording and settings from the shared state in globals_class. get_display_value is the
 * polling path: it reads the value that matches the current display type, maps the device's
 * negative sentinel replies (-500, -502) to text, and then applies the display mode. That mode can
 * be instant, peak, integrate, min or max, and display hold decides whether the shown string
 * changes. The process_*_button handlers change the mode and other globals state, enable or
 * disable and recolour buttons, and retune the polling timer, so the next poll picks up the new
 * mode. Settings go to a single device through NORRADOR_Interface or to every device through
 * Multi_Device. The Multi_Device path rebuilds the single device's "0\r" success reply so callers
 * can check both the same way.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Resco.UIElements;
using Resco.Drawing;
using Resco.UIElements.Controls;


namespace OneApp
{
    class core_class
    {
        public core_class()
        {
        }

        /// <summary>
        /// Formats value as mantissa "e" exponent, with a two-digit exponent (format "0#") and
        /// sig_figs decimals in the mantissa (0 to 3). Example: 2500 with sig_figs 3 gives exponent
        /// floor(log10 2500) = 3 and mantissa 2.5, so the result is "2.500e03". A value of 0.00042
        /// gives exponent -4 and shows as "4.200e-04".
        /// </summary>
        public string get_scientific_notation(double value, int sig_figs)
        {
            string s = null;
            int exponent = 0;
            double manissa;
            // calc exponent of value assuming scientific notation
            if (value > 0.0)
            {
                // Floor, not truncation, so values below 1 get a negative exponent: log10(0.5) is
                // about -0.30, which floors to -1 and gives mantissa 5.
                exponent = (int)(Math.Floor(Math.Log10(value) / 1) * 1);

                // The power of ten passes through float before the multiply, so the mantissa
                // carries float-level rounding; the display formats hide this at 3 decimals or
                // fewer.
                manissa = value * (float)Math.Pow(10.0, -exponent);
                if (manissa >= 1000.0)
                {

                    manissa = manissa / 1000.0;
                    exponent++;

                }
            }
            else
            {
                // Negative values also land here, so any value at or below zero shows as a zero
                // mantissa with exponent 00.
                manissa = 0.0;

            }
            // Any sig_figs outside 0..3 matches no case, so s stays null for a nonzero value.
            switch (sig_figs)
            {
                case 0:
                    s = string.Format("{0:0}e{1:0#}", manissa, exponent);
                    break;
                case 1:
                    s = string.Format("{0:0.0}e{1:0#}", manissa, exponent);
                    break;
                case 2:
                    // "0.#0" and "0.##0" still always print 2 and 3 decimals, because the trailing
                    // 0 forces every digit position before it.
                    s = string.Format("{0:0.#0}e{1:0#}", manissa, exponent);
                    break;
                case 3:
                    s = string.Format("{0:0.##0}e{1:0#}", manissa, exponent);
                    break;
            }


            // Overrides the switch result for exactly zero, whatever sig_figs is, so zero always
            // shows with three decimals.
            if (value == 0.0)
            {
                s = "0.000e00";
            }
            return (s);
        }

        /// <summary>
        /// Fixed-point counterpart of get_scientific_notation, with the same 0..3 decimal formats:
        /// 3.14159 with sig_figs 2 gives "3.14". Any other sig_figs returns an empty string.
        /// </summary>
        public string get_number(double value, int sig_figs)
        {
            string s = "";
            switch (sig_figs)
            {
                case 0:
                    
                    s = string.Format("{0:0}", value);
                    break;
                case 1:
                    s = string.Format("{0:0.0}", value);
                    break;
                case 2:
                    s = string.Format("{0:0.#0}", value);
                    break;
                case 3:
                    s = string.Format("{0:0.##0}", value);
                    break; 
            }
            return (s);
        }

        /// <summary>
        /// Chooses between the two formatters using the user's scientific-notation setting.
        /// </summary>
        public string get_formated_number(double value, bool use_scientific, int sig_figs)
        {
            if (use_scientific)
            {
               return(get_scientific_notation(value, sig_figs));
            }
            else
            {
                return (get_number(value, sig_figs));
            }
        }

        // returns string of norrador data
        public string getcurrent(NORRADOR_Interface norrador, int sig_figs, ref double value)
        {
            double data = 0;
            string s = "None";
            int status = norrador.getcurrent(ref data);

            if (status != 0)
            {
                s = "Error";
            }
            else
            {

                value = data;
                if (value == -500)
                {
                    s = "Saturated";
                }
                else
                {
                    s = get_scientific_notation(value, sig_figs);
                }
                
            }

            return (s);
        }

        /// <summary>
        /// In PEAK_MODE the light level comes from the device's peak reading rather than the live
        /// one, so one display type serves both modes.
        /// </summary>
        public string getlightlevel(NORRADOR_Interface norrador, int display_mode, int sig_figs, bool use_scientific_notation, ref double value)
        {
            double data = 0;
            string s = "None"; 


            int status;
            if (display_mode == globals_class.PEAK_MODE)
            {
                status = norrador.getpeak(ref data);
            }
            else
            {
                status = norrador.getlightlevel(ref data);
            }

            if (status != 0)
            {
                return ("Error");
            }

            // value takes the raw reading even when it is a sentinel, so callers such as the
            // min/max tracking in get_display_value also receive -500 or -502.
            value = data;

            // Light level has two sentinels: -500 shows "Set Factor" and -502 shows "Saturated".
            // Only real readings go to the formatter the caller chose.
            if (value == -500 || value == -502)
            {

                if (value == -500)
                {
                    s = "Set Factor";
                }

                if (value == -502)
                {
                    s = "Saturated";
                }
            }
            else
            {

                if (use_scientific_notation)
                {
                    s = get_scientific_notation(value, sig_figs);
                }
                else
                {
                    s = get_number(value, sig_figs);
                }
            }

            return (s);
        }

        /// <summary>
        /// Reads optical density. A reply of -500 shows "Set 100%!" and any other reading shows in
        /// fixed-point form; value receives the raw reading either way.
        /// </summary>
        public string getod(NORRADOR_Interface norrador, int sig_figs, ref double value)
        {
            double data = 0;
            string s = "None";

            int status = norrador.getod(ref data);
            if (status != 0)
            {
                return ("Error");
            }

            value = data;
            if (value == -500)
            {
                if (value == -500)
                {
                    s = "Set 100%!";
                }
            }
            else
            {

                s = get_number(value, sig_figs);


            }
            return (s);
        }


        /// <summary>
        /// Unlike getod, value is written only for a real reading, so after a -500 reply ("Set
        /// 100%!") the caller's value stays unchanged.
        /// </summary>
        public string gettrans(NORRADOR_Interface norrador, int sig_figs, ref double value)
        {
            double data = 0;
            string s = "None"; 

            int status = norrador.gettrans(ref data);
            if (status != 0)
            {
                return ("Error");
            }

            if (data == -500)
            {
                if (data == -500)
                {
                    s = "Set 100%!";
                }
            }
            else
            {

                value = data;

                s = get_number(value, sig_figs);
            }
            return (s);
        }

        /// <summary>
        /// Peak reading with the same sentinel texts as getlightlevel. Real readings always go
        /// through get_number, and value is written only for them.
        /// </summary>
        public string getpeak(NORRADOR_Interface norrador, int sig_figs, bool use_scientific_notation, ref double value)
        {
            double data = 0;
            string s = "None"; 

            int status = norrador.getpeak(ref data);
            if (status != 0)
            {
                return ("Error");
            }
            if (data == -500 || data == -502)
            {
                if (data == -500)
                {
                    s = "Set Factor";
                }

                if (data == -502)
                {
                    s = "Saturated";
                }
            }

            else
            {

                value = data;


                s = get_number(value, sig_figs);
            }
            return (s);
        }

        /// <summary>
        /// Called on each poll. It reads the value for the current display type, then applies the
        /// display mode and returns the string to show. The mode-specific text is stored in globals
        /// as the last display string, so hold can keep returning it.
        /// </summary>
        public string get_display_value(NORRADOR_Interface norrador, globals_class glb)
        {
            int display_mode = glb.get_display_mode();
            int display_type = glb.get_display_type();
            int sig_figs = glb.get_sig_figs();
            bool use_scientific_notation = glb.get_use_scientific_notation();
            string s = "";
            double value = 0;


            // The type checks are separate ifs, not else-ifs. With an unknown display type, s
            // stays "" and value stays 0, and that 0 still goes to the mode handling below.
            if (display_type == globals_class.OD_TYPE)
            {
                s = getod(norrador, sig_figs, ref value);
            }

            if (display_type == globals_class.CURRENT_TYPE)
            {
                s = getcurrent(norrador, sig_figs, ref value);
            }


            if (display_type == globals_class.LIGHT_LEVEL_TYPE)
            {
                s = getlightlevel(norrador, display_mode, sig_figs, use_scientific_notation, ref value);
            }

            if (display_type == globals_class.TRANS_TYPE)
            {
                s = gettrans(norrador, sig_figs, ref value);
            }

             // Any reader that got a nonzero device status returns exactly "Error". That is the
             // only place the shared comm-error flag is raised.
             if (s == "Error")
            {
                glb.set_comm_error(true);

            }


            // The numeric last value updates even while hold is on; only the shown string freezes.
            // Recording reads that numeric value, so it keeps capturing live data during hold.
            if (display_mode == globals_class.INSTANT_MODE || display_mode == globals_class.PEAK_MODE)
            {
                glb.set_last_display_value(value);
                if (!glb.get_display_hold())
                {
                    glb.set_last_display_string(s);
                }
               
                return glb.get_last_display_string();
                 
            }

            if (display_mode == globals_class.INTEGRATE_MODE)
            {
                // The per-poll reading is added to the running integral kept in globals. Since
                // get_display_update_time polls every 1000 ms in INTEGRATE_MODE, each add covers
                // about one second, which fits the " * sec" label.
                glb.increment_integral(value);
                glb.set_last_display_value(glb.get_integral());
                string s2 = get_formated_number(glb.get_integral(),use_scientific_notation, sig_figs);
                if (!glb.get_display_hold())
                {
                    glb.set_last_display_string(s2);
                }
                return glb.get_last_display_string();
                 
            }

            if (display_mode == globals_class.MIN_MODE)
            {
                // The min/max shown is the tracked extreme, formatted again to match the display
                // type's usual style. A display type that matches none of these checks leaves s2
                // null.
                glb.check_for_min(value);
                glb.set_last_display_value(glb.get_min_value());
                string s2 = null;

                if (display_type == globals_class.LIGHT_LEVEL_TYPE)
                {
                    s2 = get_formated_number(glb.get_min_value(), use_scientific_notation, sig_figs);
                }
                if (display_type == globals_class.CURRENT_TYPE)
                {
                    s2 = get_scientific_notation(glb.get_min_value(), sig_figs);
                }
                if (display_type == globals_class.TRANS_TYPE || display_type == globals_class.OD_TYPE)
                {
                    s2 = get_number(glb.get_min_value(), sig_figs);
                }

                if (!glb.get_display_hold())
                {
                    glb.set_last_display_string(s2);
                }
                return glb.get_last_display_string();
                 
            }

            if (display_mode == globals_class.MAX_MODE)
            {
                glb.check_for_max(value);
                glb.set_last_display_value(glb.get_max_value());
                string s2 = null;
                if (display_type == globals_class.LIGHT_LEVEL_TYPE)
                {
                    s2 = get_formated_number(glb.get_max_value(), use_scientific_notation, sig_figs);
                }
                if (display_type == globals_class.CURRENT_TYPE)
                {
                    s2 = get_scientific_notation(glb.get_max_value(), sig_figs);
                }
                if (display_type == globals_class.TRANS_TYPE || display_type == globals_class.OD_TYPE)
                {
                    s2 = get_number(glb.get_max_value(), sig_figs);
                }
                if (!glb.get_display_hold())
                {
                    glb.set_last_display_string(s2);
                }
                return glb.get_last_display_string();
                 
            }
            // Reached only for a display mode none of the branches handles. The comm-error flag is
            // not raised here.
            return ("Error");
        }

        /// <summary>
        /// Single-device overload: returns the device's own reply to the sample-time command.
        /// </summary>
        public string setsampletimetemp(NORRADOR_Interface norrador, globals_class glb)
        {
            return (norrador.setsampletimetemp(glb.get_sample_time_ms()));
        }

        /// <summary>
        /// Sends "setsampletimetemp &lt;ms&gt;" to every device at once. Success is reported as
        /// "0\r", the same text a single device returns, so callers can test either overload
        /// against one value.
        /// </summary>
        public string setsampletimetemp(Multi_Device md, globals_class glb)
        {
            List<double> vals = new List<double>();
            string cmd;

            cmd = "setsampletimetemp " + string.Format("{0}", glb.get_sample_time_ms());

            int status_err = md.get_all_vals(cmd, ref vals);

            string ret_str = "0" + '\r';
            if (status_err != 0)
            {
                ret_str = "Error";


            }
            return (ret_str);
            

            
        }

        /// <summary>
        /// Sends the feedback resistor number from globals, the same number get_range_text turns
        /// into a range label.
        /// </summary>
        public string usefeedbackrestemp(NORRADOR_Interface norrador, globals_class glb)
        {
            return (norrador.usefeedbackrestemp(glb.get_feedback_res_number()));
        }

        public string usefeedbackrestemp(Multi_Device md, globals_class glb)
        {
            List<double> vals = new List<double>();
            string cmd;

            // N0 adds group separators only from 1000 up, so the resistor numbers 0..4 go out as
            // plain digits.
            cmd = "usefeedbackrestemp " + string.Format("{0:N0}", glb.get_feedback_res_number());

            int status_err = md.get_all_vals(cmd, ref vals);

            string ret_str = "0" + '\r';
            if (status_err != 0)
            {
                ret_str = "Error";


            }
            return (ret_str);
        }

        /// <summary>
        /// Selects a calibration factor on the device and, if it accepts, copies that factor's
        /// details into globals. globals keeps a 0-based factor index, while the device numbers its
        /// factors from 1, hence the + 1.
        /// </summary>
        public string usecalfactortemp(NORRADOR_Interface norrador, globals_class glb)
        {
            string s;
           

            s = norrador.usecalfactortemp(glb.get_factor_index() + 1);

            // if the factor worked return factor details as well
            if (s == ("0" + '\r'))
            {
                try
                {
                    // The reply holds the description and the sensitivity separated by a space.
                    // The description may hold description:units. Example: a reply of "abc:W 2.5"
                    // stores description "abc", units "W" and sensitivity "2.500e00".
                    string q = norrador.getcalfactor(glb.get_factor_index() + 1);
                    
                    string[] parts = q.Split(' ');
                   
                    glb.set_factor_description(parts[0]);

                    double d = Convert.ToDouble(parts[1]); // this is the sensitivity
                    
                    glb.set_factor_sensitivity(get_scientific_notation(d, 3));
                    glb.set_factor_units("N/A");

                    string[] desc_parts = parts[0].Split(':');
                    if (desc_parts.Length > 1)
                    {
                        glb.set_factor_description(desc_parts[0]);
                        glb.set_factor_units(desc_parts[1]);
                    }
                }
                catch
                {
                    glb.set_factor_description("N/A");
                    glb.set_factor_sensitivity("N/A");
                    glb.set_factor_units("N/A");
                }
            }
            return (s);
        }

        /// <summary>
        /// Returns 0 if the details parse and 1 on any failure. The ref strings start as "N/A", so
        /// on failure they hold those defaults, or whatever was set before the failing step.
        /// </summary>
        public int getcalfactor_details(NORRADOR_Interface norrador, int factor_no, ref string desc, ref string units, ref string sensitivity)
        {
            desc = "N/A";
            units = "N/A";
            sensitivity="N/A";
            string q;
            try
            {
                q = norrador.getcalfactor(factor_no);
                
                // An empty-slot reply "-502\r" has no space, so parts[0] is the whole reply, with
                // its carriage return, and the compare below matches it.
                string[] parts = q.Split(' ');
                
                desc = parts[0];

                if (desc == "-502" + '\r')
                {
                    // device replies with -502 if the slot is empty
                    // so we translate this into 'Not-Defined'
                    desc = "Not-Defined";
                }

                // For an empty slot parts[1] does not exist, so this throws. The method then
                // returns 1 with desc "Not-Defined" and units and sensitivity still "N/A".
                double d = Convert.ToDouble(parts[1]); // this is the sensitivity
                sensitivity = get_scientific_notation(d, 3);

                string[] desc_parts = parts[0].Split(':');
                if (desc_parts.Length > 1)
                {
                    desc = desc_parts[0];
                    units = desc_parts[1];
                }
            }
            catch
            {

                return (1);
            }
            return (0);

        }

        // returns free factor number but will not return a factor that is lower than the number in "min_factor"
        public int get_first_free_factor(NORRADOR_Interface norrador, int min_factor)
        {
            // Walks factor numbers upward from min_factor and stops at the first one the device
            // reports as empty ("-502\r").
            int factor_counter;
            string temp;

            factor_counter = min_factor;

            while (factor_counter <= 20)
            {
                temp = norrador.getcalfactor(factor_counter);
                if (temp == ("-502" + '\r'))
                {
                    break;
                }

                // When every slot from min_factor to 20 is in use, the loop ends with
                // factor_counter at 21, and that is returned. If min_factor is already above 20,
                // no query is made and min_factor comes back unchanged.
                factor_counter++;
            }

            return (factor_counter);
        
        }

        /// <summary>
        /// The bias command is chosen from the five-volt flag in globals; the single-device
        /// overload returns the device's reply.
        /// </summary>
        public string set_bias(NORRADOR_Interface norrador, globals_class glb)
        {
            if (glb.get_five_volt_bias_on())
            {
                return (norrador.set5vbias());
          
            }
            else
            {
                return (norrador.set0vbias());
                 
            }


        }

        /// <summary>
        /// Multi-device overload: success needs a zero status and also no device returning -500.
        /// One -500 among the values turns the whole result into "Error".
        /// </summary>
        public string set_bias(Multi_Device md, globals_class glb)
        {

            string cmd;
            if (glb.get_five_volt_bias_on())
            {
              
                cmd = "set5vbias";
            }
            else
            {
                cmd = "set0vbias";
             
            }

            List<double> vals = new List<double>();

            int status_err = md.get_all_vals(cmd, ref vals);

            string ret_str = "0" + '\r';
            if (status_err != 0)
            {
                ret_str = "Error";
              
            }
            else
            {
                foreach(double value in vals)
                {
                    if (value == -500)
                    {
                        ret_str = "Error";

                    }
                }
                
            }
            return (ret_str);
            

        }

        /// <summary>
        /// Returns the poll interval in ms. It is 1000 in INTEGRATE_MODE, which the integral
        /// depends on, 500 when the sample time is 0, and otherwise the sample time. Callers must
        /// set the display mode before calling, because the result depends on it.
        /// </summary>
        public int get_display_update_time(globals_class glb)
        {
            int show_time = 500;
            if (glb.get_display_mode() == globals_class.INTEGRATE_MODE)
            {
                return (1000);
            }

            int st = glb.get_sample_time_ms();

            if (st == 0)
            {
                show_time = 500;
            }
            else
            {
                show_time = st;
            }

            return (show_time);


        }

        /// <summary>
        /// Takes the unit label for the current display type. Light level is relabelled with the
        /// active factor's units when they are known, and gets " * sec" while integrating. Example:
        /// units "W" in INTEGRATE_MODE give "W * sec".
        /// </summary>
        private string get_data_display_label_text(globals_class glb)
        {
            string data_display_label_text = glb.get_display_label_text();


            if (data_display_label_text == globals_class.LIGHT_LEVEL_LABEL_TEXT)
            {
                if (glb.get_factor_units() != "N/A")
                {
                    data_display_label_text = glb.get_factor_units();

                }
                if (glb.get_display_mode() == globals_class.INTEGRATE_MODE)
                {
                    data_display_label_text += " * sec";
                }

            }
            return (data_display_label_text);


        }
        public void update_data_display_label(globals_class glb, UITextBox data_display_label)
        {


            data_display_label.Text = get_data_display_label_text(glb);
            


        }

        

        /// <summary>
        /// Switches to the next display type, only in INSTANT_MODE, so a min/max, peak or integral
        /// in progress never mixes units. The chart is flagged for reset because its existing
        /// points belong to the previous type.
        /// </summary>
        public void process_data_display_button(globals_class glb, UITextBox data_display_label, UIButton integrate_button, System.Windows.Forms.Timer norrador_timer)
        {
            // The ignore-click flag returns early here and in the other handlers. While it is set,
            // taps change no state.
            if (glb.get_ignore_click())
            {
                return;
            }

            int display_mode = glb.get_display_mode();

            if (display_mode != globals_class.INSTANT_MODE)
            {
                return;
            }

            glb.rotate_display_type();
            
            glb.set_reset_chart(true);


            data_display_label.Text = get_data_display_label_text(glb);
           
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);

        }

        public void process_more_sig_figs_button(globals_class glb, UITextBox data_display_tb)
        {
            if (glb.get_ignore_click())
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);
            glb.increase_sig_figs();
            double value;
            
            // Text that is not a number, such as "Saturated" or "Error", throws here. The empty
            // catch then leaves the display as it is; the new sig-figs setting still applies from
            // the next poll.
            try
            {
                value = Convert.ToDouble(data_display_tb.Text);
                
              
                
                switch (glb.get_display_type())
                {
                    case globals_class.LIGHT_LEVEL_TYPE:
                    case globals_class.CURRENT_TYPE:

                        data_display_tb.Text = get_scientific_notation(value, glb.get_sig_figs());
                        break;

                    case globals_class.TRANS_TYPE:
                    case globals_class.OD_TYPE:

                        data_display_tb.Text = get_number(value, glb.get_sig_figs());
                        break;


                }

            }
            catch
            {
            }


        }

        /// <summary>
        /// Mirror of process_more_sig_figs_button: lowers sig figs and reformats the value on
        /// screen in the same way.
        /// </summary>
        public void process_less_sig_figs_button(globals_class glb, UITextBox data_display_tb)
        {
            if (glb.get_ignore_click())
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);
            glb.decrease_sig_figs();
            double value;

            try
            {
                value = Convert.ToDouble(data_display_tb.Text);



                switch (glb.get_display_type())
                {
                    case globals_class.LIGHT_LEVEL_TYPE:
                    case globals_class.CURRENT_TYPE:

                        data_display_tb.Text = get_scientific_notation(value, glb.get_sig_figs());
                        break;

                    case globals_class.TRANS_TYPE:
                    case globals_class.OD_TYPE:

                        data_display_tb.Text = get_number(value, glb.get_sig_figs());
                        break;


                }

            }
            catch
            {
            }


        }

     

        /// <summary>
        /// Toggles display hold. While hold is on, get_display_value keeps returning the frozen
        /// string, and the red gradient on the button marks that state.
        /// </summary>
        public void process_hold_button(globals_class glb, UITextBox data_display_label, 
                                        UIButton hold_button)
        {
            if (glb.get_ignore_click())
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);
            if (glb.get_display_hold())
            {

                glb.set_display_hold(false);

                turn_button_control_dark(hold_button);

            }
            else
            {
                glb.set_display_hold(true);

                turn_button_gradient_red(hold_button);
            }

            data_display_label.Text = get_data_display_label_text(glb);
        }

        /// <summary>
        /// Re-zeroes the ambient level, only in INSTANT_MODE. These calls run on the UI thread, so
        /// each text change is followed by Refresh, which paints it before the thread blocks.
        /// </summary>
        public void process_zero_button(NORRADOR_Interface norrador, globals_class glb, UITextBox data_display_tb,
                                        UIButton zero_button)
        {
            if(glb.get_ignore_click())
            {
                return;
            }
            if (glb.get_display_mode() != globals_class.INSTANT_MODE)
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);

           
            data_display_tb.Text = "Setting";
            data_display_tb.Refresh();

            string retstatus;

            string status = norrador.clearambientlevel();

            if (status == "Error")
            {
                retstatus = "Error";
            }
            else
            {
                // The clear and set steps are separated by a one-second wait before the new
                // ambient level is taken. If the clear reports "Error", the set step is skipped.
                Thread.Sleep(1000);
                status = norrador.setambientlevel();
                if (status == "Error")
                {
                    retstatus = "Error";
                }
                else
                {
                    retstatus = "Zero Set!";
                }
            }

            data_display_tb.Text = retstatus;
            data_display_tb.Refresh();

          
            // Keeps "Zero Set!" or "Error" on screen for about a second before the next poll can
            // replace it.
            Thread.Sleep(1000);

        }

        /// <summary>
        /// Sets the 100% reference, only in INSTANT_MODE, and blocks the UI thread about a second
        /// so the result message stays readable.
        /// </summary>
        public void process_100perc_button(NORRADOR_Interface norrador, globals_class glb, UITextBox data_display_tb)
        {
            if (glb.get_ignore_click())
            {
                return;
            }
            if (glb.get_display_mode() != globals_class.INSTANT_MODE)
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);

            string retstatus;
            string status = norrador.set100perc();
            if (status == "Error")
            {
                retstatus = "Error";
            }
            else
            {
                retstatus = "100% Set!";


            }
            data_display_tb.Text = retstatus;
            data_display_tb.Refresh();


            Thread.Sleep(1000);

        }

        /// <summary>
        /// Starts or stops integration. It is ignored in MIN, MAX and PEAK modes and works only on
        /// light level. In per-second mode the poll loop accumulates the integral. In flash mode
        /// the device integrates by itself while polling is paused, and the total is read once when
        /// integration stops.
        /// </summary>
        public void process_integrate_button(NORRADOR_Interface norrador, globals_class glb, UITextBox data_display_label, UITextBox data_display_tb, UIButton min_max_button,
                                             UIButton integrate_button, UIButton display_units_button, UIButton set_100_button, UIButton zero_button, UIButton hold_button, System.Windows.Forms.Timer norrador_timer)
        {
            if (glb.get_ignore_click())
            {
                return;
            }

            if (glb.get_display_mode() == globals_class.MIN_MODE || glb.get_display_mode() == globals_class.MAX_MODE || glb.get_display_mode() == globals_class.PEAK_MODE)
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);
   
  
            // On another display type the hint "Light Level" shows for a second, telling the user
            // which type to pick. The mode does not change.
            if (glb.get_display_type() != globals_class.LIGHT_LEVEL_TYPE)
            {
                data_display_tb.Text = "Light Level";

                data_display_tb.Refresh();
                Thread.Sleep(1000);
                return;


            }
              

            if ((glb.get_display_mode() != globals_class.INTEGRATE_MODE) && (glb.get_display_mode() != globals_class.FW_PEAK_MODE))
            {

                // The mode is set before the timer interval is computed below, so
                // get_display_update_time returns the 1000 ms integration interval.
                glb.set_display_mode(globals_class.INTEGRATE_MODE);
                glb.set_reset_chart_integral(true);



                // Min/max, units, 100% and zero are disabled while integrating, so none of them
                // can change mode or reference mid-run. The 100% and zero buttons can be absent
                // (null), so they are checked.
                min_max_button.Enabled = false;

                display_units_button.Enabled = false;

                if(set_100_button != null)
                {
                    set_100_button.Enabled = false;
                }
                if(zero_button != null)
                {
                    zero_button.Enabled = false;
                }

                turn_button_gradient_red(integrate_button);
                turn_button_control_dark(min_max_button);
 

                if (glb.get_integrate_mode() == globals_class.FLASH_INTEGRATE)
                {
                    // Flash mode stops the poll timer so no per-poll readings run during the
                    // device's own integration; the timer is enabled again on stop.
                    norrador_timer.Enabled = false;

                    norrador.startintegrate();  

                    glb.set_flash_integrate_active(true);
                    data_display_tb.Text = "Integrate";
                }
                else
                {
                    norrador_timer.Interval = get_display_update_time(glb);

                    // The integral resets to 0 at start, so increment_integral in
                    // get_display_value counts only from this point.
                    glb.set_integral(0);
                    data_display_tb.Text = get_formated_number(0.0, glb.get_use_scientific_notation(), glb.get_sig_figs());

                }
                data_display_tb.Refresh();
                // Hold is cleared on start, so the running integral shows live.
                glb.set_display_hold(false);
                if (hold_button != null)
                {
                    turn_button_control_dark(hold_button);
                }
                
                data_display_label.Text = get_data_display_label_text(glb);
                return;
               

            }

            // The stop branch is also entered from FW_PEAK_MODE and resets it to INSTANT_MODE the
            // same way.
            if ((glb.get_display_mode() == globals_class.INTEGRATE_MODE) || (glb.get_display_mode() == globals_class.FW_PEAK_MODE))
            {
                if (glb.get_integrate_mode() == globals_class.FLASH_INTEGRATE)
                {
                    norrador.stopintegrate();
                    glb.set_flash_integrate_active(false);
                    double value = 0;

                    // A reply of -500 shows "Saturation"; otherwise the flash total shows. Hold is
                    // then switched on, so the polls that restart with the timer leave the total
                    // on screen until the user releases hold.
                    norrador.getintegrate(ref value);

                    if (value == -500)
                    {
                        data_display_tb.Text = "Saturation";
                    }
                    else
                    {
                        data_display_tb.Text = get_formated_number(value, glb.get_use_scientific_notation(), glb.get_sig_figs());
                    }
                    glb.set_display_hold(true);
                    if (hold_button != null)
                    {
                        turn_button_gradient_red(hold_button);
                    }
                    norrador_timer.Enabled = true;

                }

                glb.set_display_mode(globals_class.INSTANT_MODE);


                min_max_button.Enabled = true;

                 display_units_button.Enabled = true;
                 if(set_100_button != null)
                 {
                     set_100_button.Enabled = true;
                 }
                 if (zero_button != null)
                 {
                     zero_button.Enabled = true;
                 }


                turn_button_control_dark(integrate_button);


                // Computed after returning to INSTANT_MODE, so the interval goes back from 1000 ms
                // to the sample time, or to 500 ms when the sample time is 0.
                norrador_timer.Interval = get_display_update_time(glb);

                // Only per-second integration added " * sec" to the label, so only that mode needs
                // the label refreshed on stop.
                if (glb.get_integrate_mode() == globals_class.PER_SEC_INTEGRATE)
                {
                    data_display_label.Text = get_data_display_label_text(glb);
                }

                return;

            }
           

            
        }

        /// <summary>
        /// In MIN_MAX_TYPE each press moves INSTANT or PEAK to MIN, MIN to MAX, and MAX to INSTANT.
        /// Otherwise the button toggles device-side peak capture on light level. It does nothing
        /// during integration.
        /// </summary>
        public void process_min_max_button(Multi_Device md, NORRADOR_Interface norrador, globals_class glb,
            UITextBox data_display_label, UITextBox data_display_tb,
            UIButton min_max_button, UIButton integrate_button,
            UIButton display_units_button, UIButton set_100_button, UIButton zero_button, UIButton hold_button, System.Windows.Forms.Timer norrador_timer)
        {
            if (glb.get_ignore_click())
            {
                return;
            }
            int display_mode = glb.get_display_mode();

            if (display_mode == globals_class.INTEGRATE_MODE)
            {
                return;
            }
            glb.set_last_user_activity_timestamp(DateTime.Now.Ticks);

            if (glb.get_min_max_mode() == globals_class.MIN_MAX_TYPE)
            {

                // The branch tests use the display_mode read at entry, not the new mode in
                // globals, so one press moves exactly one step. For example MIN sets MAX and does
                // not also fall into the MAX branch below. The && binds before ||, so PEAK_MODE
                // also enters here.
                if ((display_mode != globals_class.MIN_MODE) && (display_mode != globals_class.MAX_MODE) || (display_mode==globals_class.PEAK_MODE))
                {

                    glb.set_display_mode(globals_class.MIN_MODE);

                    integrate_button.Enabled = false;

                    display_units_button.Enabled = false;
                    if (set_100_button != null)
                    {
                        set_100_button.Enabled = false;
                    }
                    if (zero_button != null)
                    {
                        zero_button.Enabled = false;
                    }

                    turn_button_control_dark(integrate_button);
                    turn_button_gradient_red(min_max_button);
           

                    min_max_button.Text = globals_class.MIN_MODE_LABEL_TEXT;
 

                    norrador_timer.Interval = get_display_update_time(glb);
                    // The minimum starts at positive infinity, so the first reading always becomes
                    // the minimum.
                    glb.set_min_value(Double.PositiveInfinity);
                    glb.set_display_hold(false);
                    if (hold_button != null)
                    {
                        turn_button_control_dark(hold_button);
                    }
                   
                }

                if (display_mode == globals_class.MIN_MODE)
                {
                    glb.set_display_mode(globals_class.MAX_MODE);

                    turn_button_control_dark(integrate_button);
                    turn_button_gradient_red(min_max_button);
                

                    min_max_button.Text = globals_class.MAX_MODE_LABEL_TEXT;
                  

                    norrador_timer.Interval = get_display_update_time(glb);
                    // The maximum starts at 0, so readings at or below zero never raise it.
                    glb.set_max_value(0);
                    glb.set_display_hold(false);
                    if (hold_button != null)
                    {
                        turn_button_control_dark(hold_button);
                    }
                    
                }

                if (display_mode == globals_class.MAX_MODE)
                {
                    glb.set_display_mode(globals_class.INSTANT_MODE);
                    integrate_button.Enabled = true;

                    display_units_button.Enabled = true;
                    if (set_100_button != null)
                    {
                        set_100_button.Enabled = true;
                    }
                    if (zero_button != null)
                    {
                        zero_button.Enabled = true;
                    }

                    turn_button_control_dark(min_max_button);

                    min_max_button.Text = globals_class.MIN_MAX_LABEL_TEXT;
                   
                }
            }
            else
            {
                
                
                // Peak capture needs the light level display type; on any other type the "Light
                // Level" hint shows for a second and nothing changes.
                if (glb.get_display_type() != globals_class.LIGHT_LEVEL_TYPE)
                {
                    data_display_tb.Text = "Light Level";

                    data_display_tb.Refresh();     
                    Thread.Sleep(1000);
                    return;
                }

                
                if (display_mode != globals_class.PEAK_MODE)
                {

                    

                    glb.set_display_mode(globals_class.PEAK_MODE);

                    integrate_button.Enabled = false;

                    display_units_button.Enabled = false;
                    if (set_100_button != null)
                    {
                        set_100_button.Enabled = false;
                    }
                    if (zero_button != null)
                    {
                        zero_button.Enabled = false;
                    }

                    turn_button_control_dark(integrate_button);
                    turn_button_gradient_red(min_max_button);


                    min_max_button.Text = globals_class.FW_PEAK_MODE_LABEL_TEXT;



                    norrador_timer.Interval = get_display_update_time(glb);

                    glb.set_display_hold(false);
                    if (hold_button != null)
                    {
                        turn_button_control_dark(hold_button);
                    }


                    List<double> vals = new List<double>();
                    
                    // "startpeak" goes to all devices through Multi_Device, and the replies
                    // collected in vals are not checked.
                    md.get_all_vals("startpeak", ref vals);

                }

                else
                {
                    glb.set_display_mode(globals_class.INSTANT_MODE);
                    integrate_button.Enabled = true;

                    display_units_button.Enabled = true;
                    if (set_100_button != null)
                    {
                        set_100_button.Enabled = true;
                    }
                    if (zero_button != null)
                    {
                        zero_button.Enabled = true;
                    }

                    turn_button_control_dark(min_max_button);

                    // The button text stays the same in both peak states; the red gradient is the
                    // only sign that capture is on.
                    min_max_button.Text = globals_class.FW_PEAK_MODE_LABEL_TEXT;

                    

                    List<double> vals = new List<double>();

                    md.get_all_vals("stoppeak", ref vals);

                }

            
            }
            // Reached on every path except the early returns, so the unit label always matches the
            // mode just chosen.
            data_display_label.Text = get_data_display_label_text(glb);
           
        }

        /// <summary>
        /// Marks a button as active: a solid red back colour plus a red-to-salmon gradient from
        /// left to right.
        /// </summary>
        public void turn_button_gradient_red(UIButton button)
        {
            button.BackColor = System.Drawing.Color.Red;
            button.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Red, System.Drawing.Color.Red, System.Drawing.Color.FromArgb(192, 0, 0), System.Drawing.Color.Salmon, 100, 0, Resco.Drawing.FillDirection.FillLeftToRight);
        }

        /// <summary>
        /// Returns a button to its inactive look: the ControlDark back colour and a fully
        /// transparent gradient, so that colour shows through.
        /// </summary>
        public void turn_button_control_dark(UIButton button)
        {
            button.BackColor = System.Drawing.SystemColors.ControlDark;
            button.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 100, 0, Resco.Drawing.FillDirection.FillLeftToRight);
        }

        /// <summary>
        /// Writes one data point right away: the current unit label and the last numeric display
        /// value, which keeps updating even while hold is on.
        /// </summary>
        public void process_record_once_button(globals_class glb, UITextBox data_display_label_tb)
        {
            if (glb.get_ignore_click())
            {
                return;
            }

            // Each call makes a new recording instance and attaches globals through its g field
            // before use; the instance keeps nothing between calls.
            recording recorder = new recording();
            recorder.g = glb;

            recorder.save_capture_data_point(data_display_label_tb.Text, glb.get_last_display_value());
        }


        
        /// <summary>
        /// Toggles continuous recording. Start clears the summary statistics, picks a new
        /// timestamped file under Reports and writes a header naming the current unit label. Stop
        /// only clears the flag and restores the button.
        /// </summary>
        public void process_record_button(globals_class glb, UIButton record_button, UITextBox data_display_tb, UITextBox data_display_label_tb)
        {
            

           recording recorder = new recording();
            recorder.g = glb;

            if (glb.get_recording())
            {
                record_button.Text = globals_class.RECORD_LABEL_TEXT;
                turn_button_control_dark(record_button);
                glb.set_recording(false);
              
            }
            else
            {
                try
                {
                    record_button.Text = globals_class.STOP_RECORD_LABEL_TEXT;
                    turn_button_gradient_red(record_button);
                    glb.set_recording(true);
                    
                    glb.clear_file_data();
                  
                    string file_name = get_file_name(glb, "Reports", "TALDERIX " ,"csv", true);

                    glb.set_recording_file_name(file_name);

                                
                    
                    recorder.write_file_header(data_display_label_tb.Text);


                    // The last-record time is set to now, so the first periodic record is written
                    // one full interval after start, not on the next poll.
                    glb.set_last_record_timestamp(DateTime.Now.Ticks);
                }
                catch
                {
                    data_display_tb.Text = "File Error!";
                    
                    Thread.Sleep(1000);
                  
                }


            }


        }
       
        /// <summary>
        /// Rebuilds button texts, colours and enabled states from the mode and flags kept in
        /// globals, so the buttons match that state after the screen loads. Hold, 100%, zero and
        /// record may be null, so they are checked.
        /// </summary>
        public void update_buttons_upon_load(globals_class glb, UIButton min_max_button, UIButton integrate_button,
           UIButton display_units_button, UIButton set_100_button, UIButton zero_button, UIButton hold_button, UIButton record_button)
        {
    
            if (glb.get_display_hold())
            {
                if (hold_button != null)
                {
                    turn_button_gradient_red(hold_button);
                }
               

            }


            int display_mode = glb.get_display_mode();
            
            if (display_mode == globals_class.INSTANT_MODE)
            {
                if (glb.get_min_max_mode() == globals_class.MIN_MAX_TYPE)
                {
                    min_max_button.Text = globals_class.MIN_MAX_LABEL_TEXT;
                    
                }
                else
                {
                    min_max_button.Text = globals_class.FW_PEAK_MODE_LABEL_TEXT;
                    

                }


                if (glb.get_integrate_mode() == globals_class.PER_SEC_INTEGRATE)
                {
                    integrate_button.Text = "Integrate\r\n(1/s)";
                    

                }
                else
                {
                    integrate_button.Text = "Integrate\r\n(Flash)";
                    
                }


            }

            // Relies on the order of the mode constants: any mode whose value is above
            // INSTANT_MODE's locks the units, 100% and zero buttons, as the mode-entry handlers
            // do.
            if (display_mode > globals_class.INSTANT_MODE)
            {
               
                    display_units_button.Enabled = false;
                    if (set_100_button != null)
                    {
                        set_100_button.Enabled = false;
                    }
                    if(zero_button != null)
                    {
                        zero_button.Enabled = false;
                    }
               
            }

            if (display_mode == globals_class.INTEGRATE_MODE)
            {
                
                    min_max_button.Enabled = false;

                    turn_button_gradient_red(integrate_button);
                


            }

            if (display_mode == globals_class.MIN_MODE)
            {
                
                    integrate_button.Enabled = false;

                    turn_button_gradient_red(min_max_button);
       

                
                    min_max_button.Text = globals_class.MIN_MODE_LABEL_TEXT;
                   
                
            }

            if (display_mode == globals_class.MAX_MODE)
            {
                
                    integrate_button.Enabled = false;

                    turn_button_gradient_red(min_max_button);

                
                    min_max_button.Text = globals_class.MAX_MODE_LABEL_TEXT;
                   
                
            }
            if (display_mode == globals_class.FW_PEAK_MODE)
            {
                
                    min_max_button.Enabled = false;

                    turn_button_gradient_red(integrate_button);
       
            }
            if (display_mode == globals_class.PEAK_MODE)
            {
                    integrate_button.Enabled = false;

                    turn_button_gradient_red(min_max_button);


                    min_max_button.Text = globals_class.FW_PEAK_MODE_LABEL_TEXT;
            }

            if (glb.get_recording())
            {
                if (record_button != null)
                {
                    turn_button_gradient_red(record_button);
                    record_button.Text = globals_class.STOP_RECORD_LABEL_TEXT;

                }

            }



        }

        /// <summary>
        /// Returns whether enough time has passed since the last record. DateTime ticks are 100 ns,
        /// so dividing by 10000 gives ms. With an interval of 60 s the threshold is 60000 ms. With
        /// interval 0 the threshold is the sample time minus 50 ms, and a sample time of 0 gives
        /// -50, so every call returns true. The caller must update the timestamp itself.
        /// </summary>
        public bool record_period_elapsed(globals_class glb, DateTime dt)
        {
            long now = dt.Ticks;

            long elapsed_ms = (now - glb.get_last_record_timestamp()) / 10000;
            int record_interval_secs = glb.get_record_interval_secs();
            long record_interval_ms = (record_interval_secs == 0) ? ((long)glb.get_sample_time_ms() - 50) : record_interval_secs * 1000;
            
            if (elapsed_ms >= record_interval_ms)
            {
                return true;
            }
            return false;

        }

      
        /// <summary>
        /// Summary recording: glb.update_file_data runs on every call. When the record period has
        /// passed, one line is written with the last value and globals' file min, max and average,
        /// and those statistics are cleared so the next line covers only the next period.
        /// </summary>
        public void record_datapoint_if_needed(globals_class glb)
        {
            if (glb.get_recording())
            {
            if(glb.get_recording_mode() == globals_class.SUMMARY_RECORDING)
                {
                    glb.update_file_data();

                    DateTime dt = DateTime.Now;
                    if (record_period_elapsed(glb, dt))
                    {
                        glb.set_last_record_timestamp(dt.Ticks);
                        
                        recording recorder = new recording();
                       
                        recorder.g = glb;
                        recorder.save_next_record_data_point(glb.get_last_display_value(), glb.get_file_dp_min(), glb.get_file_dp_max(), glb.get_file_dp_avg());

                        glb.clear_file_data();

                    }

                }
             
            }

           
           

        }

        /// <summary>
        /// All-values recording: when the period has passed, the whole list passed in is written as
        /// one record. Between records no statistics are kept, so readings taken in between are not
        /// written.
        /// </summary>
        public void record_all_datapoints_if_needed(globals_class glb, List<double> values)
        {
            if (glb.get_recording())
            {
                if (glb.get_recording_mode() == globals_class.ALL_RECORDING)
                {
                   

                    DateTime dt = DateTime.Now;
                    if (record_period_elapsed(glb, dt))
                    {
                        glb.set_last_record_timestamp(dt.Ticks);

                        recording recorder = new recording();
                        recorder.g = glb;

                        recorder.save_next_record_data_list(values);
                    }
                }

            }


            
            return;

        }

        /// <summary>
        /// Checks the light stack threshold settings, given as strings. Type 0 needs no levels and
        /// always passes. Text that does not parse fails. Type 1 needs error below warning, and
        /// types 2 and 3 need error above warning. Type 3 also needs the target to parse, but the
        /// target takes no part in the comparisons. Any other type that parses passes.
        /// </summary>
        public bool good_light_stack_levels(int ls_type, string ls_target_str, string ls_warning_str, string ls_error_str)
        {
            if (ls_type == 0)
            {
                return (true);
            }

            bool ret_val = true;

            double warn_level = 0;
            double error_level = 0;
            double target_level = 0;

            try
            {
                if (ls_type == 3)
                {
                    target_level = Convert.ToDouble(ls_target_str);

                }

                warn_level = Convert.ToDouble(ls_warning_str);

                error_level = Convert.ToDouble(ls_error_str);

            }
            catch
            {
                return false;
            }


            if (ls_type == 1)
            {
                if (error_level >= warn_level)
                {
                    ret_val = false;
                }

            }
            if (ls_type == 2)
            {
                if (error_level <= warn_level)
                {
                    ret_val = false;
                }

            }
            if (ls_type == 3)
            {
                if (error_level <= warn_level)
                {
                    ret_val = false;
                }


            }

            return (ret_val);
        }


        /// <summary>
        /// Unlike record_period_elapsed, this moves the chart timestamp forward itself when it
        /// returns true, so each call that returns true starts the next chart period.
        /// </summary>
        public bool chart_period_elapsed(globals_class glb)
        {
            long now = DateTime.Now.Ticks;


            long elapsed_ms = (now - glb.get_last_chart_timestamp()) / 10000;

            if (elapsed_ms >=  glb.get_chart_datapoint_ms())
            {
                glb.set_last_chart_timestamp(now);
                return true;
            }

            return false;


        }

        /// <summary>
        /// Resets the user-facing settings to their defaults. The chart type changes, and a chart
        /// reset is requested, only if it is not already 0, so an unchanged chart keeps its data.
        /// </summary>
        private void set_default_values(globals_class glb)
        {
            glb.set_sig_figs(3);
            glb.set_display_type(globals_class.CURRENT_TYPE);
            glb.set_sample_time_ms(0);
            glb.set_feedback_res_number(0);
            glb.set_factor_index(0);
            glb.set_record_interval_secs(60);
            glb.set_five_volt_bias_on(false);
            glb.set_chart_datapoint_ms(1000);

            if (glb.get_chart_type_index() != 0)
            {
                glb.set_chart_type_index(0);
                glb.set_reset_chart(true);
            }
  
            

            glb.set_use_scientific_notation(true);

            glb.set_min_max_mode(globals_class.MIN_MAX_TYPE);

            glb.set_friendly_name_type((int)friendly_name_type_class.type_hardware);

            glb.set_transport_type((int)transport_type_class.transport_serial);

            glb.set_integrate_mode(globals_class.PER_SEC_INTEGRATE);

            glb.set_discovery_type(0);

            glb.set_recording_mode(globals_class.SUMMARY_RECORDING);
           
        }

        /// <summary>
        /// The order matters: defaults go into globals first, then the software configuration is
        /// saved from globals, then the device settings are sent from the same values.
        /// </summary>
        public void process_restore_defaults(Multi_Device md, NORRADOR_Interface norrador, globals_class g)
        {
            
            if (g.get_ignore_click())
            {
                return;
            }

            set_default_values(g);


            config config = new config();
            config.g = g;

            config.write_software_configuration();

            apply_device_settings(md, norrador, g);

        }

        /// <summary>
        /// Adds a non-autosized label with the message to the panel, centred by fixed coordinates
        /// for the portrait and landscape layouts. The label is returned so the caller can remove
        /// it when done.
        /// </summary>
        public UILabel display_centered_message(UIElementPanelControl active_panel, string msg_txt, bool portrait)
        {
            UILabel l = new UILabel();

            active_panel.Children.Add(l);

            ((UIElement)l).AutoSize = false;

            (l).BackColor = System.Drawing.Color.FromArgb(128, 192, 255);

            (l).Text = msg_txt;
            (l).TextAlignment = Alignment.MiddleCenter;
    

            if (portrait)
            {
                (l).Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 77, 210, 0, 0, 116, 48);
            }
            else
            {
                (l).Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 189, 124, 0, 0, 116, 48);
                
            }

            (l).Refresh();

            return (l);
        }

        /// <summary>
        /// Builds Personal folder / home directory / sub_folder / name and creates the folder if it
        /// is missing. Auto names add a "dd-MMM-yyyy HHmmss" timestamp after the prefix and a
        /// space; the prefix passed by process_record_button already ends in a space, so its names
        /// contain two spaces. Any exception returns the text "Error" instead of a path.
        /// </summary>
        public string get_file_name(globals_class glb, string sub_folder, string prefix, string extension, bool auto_file_name)
        {
            try
            {

                string personal_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                string home_folder = Path.Combine(personal_folder, glb.get_home_directory());

                string report_folder = Path.Combine(home_folder, sub_folder);

                if (!Directory.Exists(report_folder))
                {
                    Directory.CreateDirectory(report_folder);
                }

                string report_file_name;

                if (auto_file_name)
                {
                    report_file_name = prefix + " " + DateTime.Now.ToString("dd-MMM-yyyy HHmmss") + "." + extension;
                }
                else
                {
                    report_file_name = prefix + "." + extension;

                }
                return Path.Combine(report_folder, report_file_name);
            }
            catch
            {
                return ("Error");
            }

        }

        /// <summary>
        /// Resets both runtime state and user settings. Runtime state covers mode, hold, integral,
        /// min/max, chart data, recording and other flags. The settings match set_default_values,
        /// except that the chart type index is set to 1 here. The minimum again starts at positive
        /// infinity, so the first reading sets it.
        /// </summary>
        public void set_global_defaults(globals_class g)
        {
            g.set_display_hold(false);
            g.set_display_value(0);

            g.set_integral(0);
            g.set_max_value(0);

            g.set_min_value(Double.PositiveInfinity);


            g.set_display_mode(globals_class.INSTANT_MODE);

            g.set_last_display_string("0.000e+00");
            g.set_last_display_value(0);

            g.clear_chart_data();
            g.set_been_to_settings(false);
            g.set_recording(false);

            g.set_in_recording_app(false);

            g.set_back_from_cal_factors(false);
            g.set_cal_factor_super_user(false);

            g.set_flash_integrate_active(false);

            g.set_rescan_devices(false);

            g.set_update_info(false);

            g.set_cli_open(false);


            g.set_udp_retries(50);

            g.set_y_axis_label_light_level(globals_class.LIGHT_LEVEL_LABEL_TEXT);
            g.set_y_axis_minimum(0);
            g.set_y_axis_maximum(10);
            g.set_y_axis_scale_manual(false);
            g.set_y_axis_changed(true);

            g.set_sig_figs(3);
            g.set_display_type(globals_class.CURRENT_TYPE);
            g.set_sample_time_ms(0);
            g.set_feedback_res_number(0);
            g.set_factor_index(0);
            g.set_record_interval_secs(60);
            g.set_five_volt_bias_on(false);
            g.set_chart_datapoint_ms(1000);


            g.set_chart_type_index(1);
            g.set_use_scientific_notation(true);

            g.set_min_max_mode(globals_class.MIN_MAX_TYPE);

            g.set_friendly_name_type((int)friendly_name_type_class.type_hardware);

            g.set_transport_type((int)transport_type_class.transport_serial);

            g.set_integrate_mode(globals_class.PER_SEC_INTEGRATE);

            g.set_discovery_type(0);

            g.set_recording_mode(globals_class.SUMMARY_RECORDING);
      


        }

        /// <summary>
        /// Pushes the settings in globals to the hardware. The calibration factor goes only through
        /// the single NORRADOR_Interface. Sample time, range and bias go to every device through
        /// Multi_Device.
        /// </summary>
        public void apply_device_settings(Multi_Device md, NORRADOR_Interface norrador, globals_class g)
        {
            string s;

            s = usecalfactortemp(norrador, g);
            // "-502\r" means the selected factor slot is empty. The index falls back to 0, which
            // is device factor 1, and the command is sent again.
            if (s == "-502"+'\r')
            {
                g.set_factor_index(0); // check for saturate and set to 0 if required
                usecalfactortemp(norrador, g);
            }
            setsampletimetemp(md,g);

            usefeedbackrestemp(md, g);

            set_bias(md,g);

        }

        /// <summary>
        /// Reads the wireless device list from Inventory: one "address,port" pair per line. A line
        /// without a comma, or a missing file, makes the method return 1 with the caller's lists
        /// untouched; the ref lists are replaced only after the whole file reads successfully.
        /// </summary>
        public int read_network_address_file(globals_class g, ref List<string> IP_address, ref List<string> udp_port)
        {
            List<string> ipAddresses = new List<string>();
            List<string> udpport = new List<string>();
     
            StreamReader sr;
            string full_path_file_name;
            string new_line;

            string[] parts;
            try
            {
              
                full_path_file_name = get_file_name(g, "Inventory","wireless device list", "csv", false);


                sr = new StreamReader(full_path_file_name);
                while ((new_line = sr.ReadLine()) != null)
                {

                    parts = new_line.Split(',');
                    ipAddresses.Add(parts[0]);
                    udpport.Add(parts[1]);


                }

                sr.Close();
            }
            catch
            {
                return (1);

            }

            IP_address = ipAddresses;
            udp_port = udpport;
            return (0);
        }

        /// <summary>
        /// Overwrites the device list file, pairing entries by index. If udp_port has fewer entries
        /// than IP_address, the indexing throws and 1 is returned, after earlier lines may already
        /// be written.
        /// </summary>
        public int write_network_address_file(globals_class g, List<string> IP_address, List<string> udp_port)
        {
            List<string> ipAddresses = new List<string>();
            List<string> udpport = new List<string>();
            try
            {
                StreamWriter sw;
                string full_path_file_name;
              
                 
                full_path_file_name = get_file_name(g, "Inventory","wireless device list", "csv", false);


                sw = new StreamWriter(full_path_file_name, false);



                for (int ii = 0; ii < IP_address.Count; ii++)
                {
                    sw.WriteLine(IP_address[ii] + "," + udp_port[ii]);
                }

                sw.Close();
            }
            catch
            {
                return (1);
            }

            return (0);
        }

        /// <summary>
        /// Maps the feedback resistor number to its range label: 0 is AUTO, 1 to 4 are fixed
        /// ranges, and any other number gives "Err".
        /// </summary>
        public string get_range_text(globals_class glb)
        {
            if (glb.get_feedback_res_number() == 0)
            {
                return ("AUTO");
            }

            if (glb.get_feedback_res_number() == 1)
            {
                return ("1mA");
            }
            if (glb.get_feedback_res_number() == 2)
            {
                return ("3uA");
            }
            if (glb.get_feedback_res_number() == 3)
            {
                return ("300nA");
            }
            if (glb.get_feedback_res_number() == 4)
            {
                return ("300pA");
            }
            return ("Err");

        }

    }
    
}
