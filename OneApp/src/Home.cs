using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OneApp
{
    public partial class Home : Form
    {

        // BEGIN
        // Global Variables
        Multi_Device md; // Created as a new instance later
        NORRADOR_Interface rtgom_c; // Handle to a particular NORRADOR-OM external device
        globals_class g;
        core_class core_c;
        
        settings settings_form;
        info info_form;
        chart chart_form;
        cli cli_form;

        bool initial_scan;

        // END

        public Home()
        {
            // This code is required for program initialization.
            InitializeComponent();

            // Initialize(some) global variables
            rtgom_c = new NORRADOR_Interface(); // set a generic handel which will be over-written
            g = new globals_class();
            core_c = new core_class();

            initial_scan = true;
  
            // This event will run after the form is fully loaded
            Shown += new System.EventHandler(Initialize_Devices);

        }
        
        private void Initialize_Devices(Object sender, System.EventArgs e)
        {
            // Keep ticks from running while g, the forms and md are still unset; the timer is
            // turned back on only at the end of this method.
            timer_RTGOM_Sample.Enabled = false;
            // Scanning below blocks the UI thread, so paint the form first.
            this.Refresh();

            // Restore software configuration
            config config_c = new config();
            config_c.g = g;
            
            // Version number(s) saved to globals for reporting within Info tab
            g.set_app_ver_string("1.1.1");

            // Pick a proper home directory
            g.set_home_directory("TALDERIX");

            // *** MUST: Set global defaults because they are used within apply_device_settings() below ***
            core_c.set_global_defaults(g);
            
            // Restore values saved upon last exit
            config_c.read_software_configuration();

            // Instantiate state machine variables for configuration forms
            settings_form = new settings();
            // All four forms must exist before scan_devices(), which hands them shared objects and
            // hides them.
            info_form = new info();
            chart_form = new chart();
            cli_form = new cli();

            // Scan for devices
            scan_devices();

            // A few things that are periodically needed after returning from settings
            back_from_settings_actions();

            // This sets how quickly the display updates ('fast mode' for sample times that are too fast)
            timer_RTGOM_Sample.Interval = core_c.get_display_update_time(g);

            // Start up the timer now
            timer_RTGOM_Sample.Enabled = true;
                        
        }

        /// <summary>
        /// Each form holds its own copy of these references, so call this again whenever rtgom_c or
        /// md is replaced, or the forms keep using the old handle.
        /// </summary>
        private void set_form_structures()
        {
            // Intra-form communication
            settings_form.rtgom_c = rtgom_c;
            settings_form.md_c = md;
            settings_form.g = g;

            info_form.rtgom_c = rtgom_c;
            info_form.md_c = md;
            info_form.g = g;


            chart_form.md = md;
            chart_form.g = g;

            cli_form.g = g;
            cli_form.rtgom_c = rtgom_c;
        }

        private void hide_all_forms(bool include_chart)
        {
            settings_form.Hide();
            info_form.Hide();
            if (include_chart) { chart_form.Hide(); }
            cli_form.Hide();
        }

        /// <summary>
        /// The first call builds md from the saved transport, discovery and friendly-name types.
        /// Later calls reuse md and close its devices before scanning again. If nothing is found,
        /// rtgom_c becomes null and the picker keeps its old list.
        /// </summary>
        private void scan_devices()
        {
            config config_c = new config();
            config_c.g = g;
            main_message_label.Text = "Scanning for devices...";
            main_message_label.Visible = true;
            // Force a repaint now, because the scan holds the UI thread until it finishes.
            main_message_label.Refresh();

            if (initial_scan) // build new object
            {
                g.set_transport_type(config_c.get_transport_type());
                g.set_friendly_name_type(config_c.get_friendly_name_type());
                g.set_discovery_type(config_c.get_discovery_type());

                md = new Multi_Device();
                md.g = g;
            }
            else // only need to re-scan...global structures are already created
            {
                md.close_rtgoms();  // force them closed
            }

            // rescan
            md.initialize_rtgoms(g.get_transport_type(), g.get_discovery_type(), g.get_friendly_name_type());

            // build list of friendly names
            List<string> friendly_names = new List<string>();
            md.get_friendly_names(g.get_friendly_name_type(), ref friendly_names);

            if (friendly_names.Count == 0)
            {
                g.set_rescan_devices(false);
                data_display_tb.Text = "Re-Scan!";
                // With no handle, every device button returns at once and the tick skips reading.
                // Cleared before the box, whose message loop keeps running the ticks.
                rtgom_c = null;
                MessageBox.Show("No Devices Detected." +
                                "\r\n\r\n" +
                         "Ensure other programs (other copies of\r\nOneApp, Flash, etc.) are not accessing all\r\n" +
                         "available devices.\r\n\r\n" +
                         "Also verify Discovery Type within Settings\r\nand, for wireless configurations, that this\r\n" +
                         "computer is connected to the same wireless\r\nnetwork as the devices.");
            }
            else
            {
                // The first name found becomes the active device.
                active_device_rp.StringData = friendly_names.ToArray();
                // Point handle to first device
                rtgom_c = md.get_rtgom_handle(friendly_names[0]);

                // Save off active value
                g.set_active_device_friendly_name(friendly_names[0]);

                //Apply saved settings to active device and global stucts
                core_c.apply_device_settings(md, rtgom_c, g);

            }

            main_message_label.Visible = false;

            // Make sure all forms have shared same objects
            set_form_structures();
            
            // Hide all forms initially, including chart
            hide_all_forms(true);

            // Must reset chart too
            g.set_reset_chart(true);

            // scanning is done
            g.set_rescan_devices(false); 

            // invoke settings automatically if not at initial start-up
            if (!initial_scan)
            {
                settings_form.Show();
            }
            // Clear this only after the check above, so Settings opens on a rescan but not at
            // start-up.
            initial_scan = false;
        }

        /// <summary>
        /// A null message closes without a dialog.
        /// </summary>
        private void close_app(string shut_down_message)
        {
            if (shut_down_message != null)
            {
                MessageBox.Show(shut_down_message);
            }
	
            Close();
	    }

        /// <summary>
        /// Settings cannot reach this form directly, so it sets flags in g and each tick acts on
        /// them. The rescan runs first so this tick reads from the new handle.
        /// </summary>
        private void timer_RTGOM_Sample_Tick(object sender, EventArgs e)
        {
            // Check for rescaning flag - this is initiated from within Settings
            if (g.get_rescan_devices()) { scan_devices(); }

            // Check for returning from settings...can store in 'g'
            if (g.get_been_to_settings()) 
            { 
                back_from_settings_actions();
                g.set_been_to_settings(false);
            }

            if (rtgom_c != null) // then at least one device active
            {
                
                // Get string
                string result = core_c.get_display_value(rtgom_c, g);

                // Update global data elements needed for min/max/integration/chart/etc. - whether recording or not
                core_c.record_datapoint_if_needed(g);

                // Now do either a 'fast mode' (to avoid display overloading process when the sample rate is too fast) or regular operation
                if ((g.get_sample_time_ms() < 100) && (g.get_sample_time_ms() != 0) && g.get_recording()) // 0 = operator intervention, < 100 = auto and too fast
                {
                    // Write the text only when it changes, so the box is not repainted on every
                    // tick.
                    if (data_display_tb.Text != "FastMode") 
                    {
                        data_display_tb.Text = "FastMode";
                    }
                }
                else
                {
                    // Hold only freezes the text. Reading and recording still run on every tick.
                    if (!g.get_display_hold())
                    {
                        data_display_tb.Text = result; // make the update
                    }
                }

                // Check for device error (was it unplugged ?)
                if (result == "Error")
                {
                    // Once the device is marked inactive, picking it again goes to the "Error"
                    // branch of the picker handler until the next scan.
                    rtgom_c = null; // sever the connection, device is no longer active
                    // The picker text is used as the device key, so it must match the active
                    // device's friendly name.
                    md.set_device_active(active_device_rp.Text, false); // so md object can keep correct device count
                }
            }

        }

        private void data_display_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_data_display_button(g, data_display_label, integrate_button, timer_RTGOM_Sample);
        }

        /// <summary>
        /// The precision buttons need no device and work while rtgom_c is null.
        /// </summary>
        private void more_sig_figs_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            core_c.process_more_sig_figs_button(g, data_display_tb);
        }

        private void less_sig_figs_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            core_c.process_less_sig_figs_button(g, data_display_tb);
        }

        private void hold_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_hold_button(g, data_display_label, hold_button);
        }

        private void zero_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_zero_button(rtgom_c, g, data_display_tb, zero_button);
        }

        private void one_hundred_perc_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_100perc_button(rtgom_c, g, data_display_tb);
        }

        private void integrate_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_integrate_button(rtgom_c, g, data_display_label, data_display_tb, min_max_button, integrate_button, data_display_button, one_hundred_perc_button, 
                zero_button, hold_button, timer_RTGOM_Sample);
        }

        private void min_max_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_min_max_button(md, rtgom_c, g, data_display_label, data_display_tb, min_max_button, integrate_button, data_display_button, one_hundred_perc_button, 
                zero_button, hold_button, timer_RTGOM_Sample);
        }

        private void record_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            // Recording mode 1 writes chart data, so the chart must be open first.
            if ((g.get_recording_mode() == 1) && !chart_form.Visible)
            {
                MessageBox.Show("Open chart to save chart data, or change Recording Mode within Settings");
                return;
            }
            core_c.process_record_button(g, record_button, data_display_tb, data_display_label);
        }

        private void record_once_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            core_c.process_record_once_button(g, data_display_label);
            record_once_button.Refresh();
            // This blocks the UI thread, and so the timer, for 250 ms after the button is
            // repainted.
            System.Threading.Thread.Sleep(250);
        }

        private void back_from_settings_actions()
        {
            // Settings may have changed the sample time, so recompute the interval.
            timer_RTGOM_Sample.Interval = core_c.get_display_update_time(g);
            // A zero-based index 0 shows "#01", 9 shows "#10", and 99 shows "#100".
            factor_number_label.Text = string.Format("#{0:0#}", g.get_factor_index()+1);
            core_c.update_data_display_label(g, data_display_label);
            core_c.update_buttons_upon_load(g, min_max_button, integrate_button, data_display_button, 
                one_hundred_perc_button, zero_button, hold_button, record_button);
            range_label.Text = core_c.get_range_text(g);
        }

        /// <summary>
        /// Load fires before Shown, so this runs before Initialize_Devices. At this point g holds
        /// only what its constructor set, and the configuration has not been read.
        /// </summary>
        private void Home_Load(object sender, EventArgs e)
        {
            data_display_tb.Text = g.get_last_display_string(); // last used
            data_display_label.Text = g.get_display_label_text();
            g.set_been_to_settings(false);
            // Save off form size, too
            g.set_home_top(this.Top);
            g.set_home_left(this.Left);
            g.set_home_width(this.Width);

            core_c.update_buttons_upon_load(g, min_max_button, integrate_button, data_display_button,
                one_hundred_perc_button, zero_button, hold_button, record_button);
        }

        private void settings_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            // There is no device check, so Settings stays reachable with no device and discovery
            // can be changed before a rescan.
            if (!settings_form.Visible)
            {
                settings_form.Show();
            }
            else
            {
                settings_form.Hide();
            }
        }

        private void info_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            if (!info_form.Visible) { info_form.Show(); } 
            else { info_form.Hide(); }
        }

        /// <summary>
        /// Requires a non-null rtgom_c. A friendly name of "Error" means the device no longer
        /// answers.
        /// </summary>
        private bool device_still_alive()
        {
            if (rtgom_c.getfriendlyname() == "Error") { return false; }
            
            return true;
        }

        private void active_device_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            main_message_label.Text = "Selecting device.";
            main_message_label.Visible = true;
            main_message_label.Refresh();

            // This is false for a device marked inactive after a read error.
            if (md.is_device_active(active_device_rp.Text))
            {
                rtgom_c = md.get_rtgom_handle(active_device_rp.Text);

                if (device_still_alive()) // it wasn't unplugged, etc.
                {
                    // Save off associated name
                    g.set_active_device_friendly_name(active_device_rp.Text);

                    // flag to update info upon next return to info tab...
                    g.set_update_info(true);

                    // Make sure all forms have shared same objects
                    set_form_structures();
                    
                    // Hide all forms initially
                    hide_all_forms(false);

                    //Apply saved settings to active device and global stucts
                    core_c.apply_device_settings(md, rtgom_c, g);
                }
                else
                {
                    rtgom_c = null; // device unplugged, etc.
                    data_display_tb.Text = "Error";                    
                }
            }
            else
            {
                // (1) Device was in error state and 'deactivated'
                // (2) Device was in error state and disconnected ~ now reconnected
                // (3) Device was removed from active list at scan
                rtgom_c = null;
                data_display_tb.Text = "Error";
            }

            main_message_label.Visible = false;
            main_message_label.Refresh();
        }

        private void toggle_chart_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            if (!chart_form.Visible)
            {
                chart_form.Show();
            }
            else
            {
                chart_form.Hide();
            }
        }

        private void cli_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (rtgom_c == null) { return; } // nothing to process
            if (!cli_form.Visible)
            {
                cli_form.Show();
                // g tracks whether the console is open, so other code can read that state.
                g.set_cli_open(true);
            }
            else
            {
                cli_form.Hide();
                g.set_cli_open(false);
            }
        }

        /// <summary>
        /// Keep the saved position and width current so other forms can place themselves relative
        /// to this one.
        /// </summary>
        private void Home_Move(object sender, EventArgs e)
        {
            g.set_home_top(this.Top);
            g.set_home_left(this.Left);
            g.set_home_width(this.Width);
        }
    }
}
