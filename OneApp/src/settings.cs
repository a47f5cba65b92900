using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.UIElements;
using Resco.UIElements.Controls;

namespace OneApp
{
    /// <summary>
    /// The tool's settings, beside Home. Each picker writes its setting to g; hiding the form
    /// saves the configuration, applies it to the devices and tells Home (been_to_settings). It
    /// opens the calibration factor, friendly name, date/time, Wi-Fi address and Y-axis forms and
    /// asks Home for a rescan.
    /// </summary>
    public class settings : Form
    {
        public NORRADOR_Interface rtgom_c { get; set; }
        public Multi_Device md_c { get; set; }
        public globals_class g { get; set; }

        private core_class core_c;
        private bool display_change_only;

        private cal_factors cal_factors_form;
        private friendly_name friendly_name_form;
        private set_date_time set_date_time_form;
        private network_address network_address_form;
        private y_axis_settings y_axis_settings_form;

        static readonly string[] sample_times = { "0", "10", "50", "100", "250", "500", "1000", "2000", "5000" };
        static readonly string[] record_intervals = { "0", "1", "5", "10", "30", "60", "300", "600", "3600" };
        static readonly string[] chart_datapoints = { "100", "250", "500", "1000", "2000", "5000", "10000" };
        static readonly string[] udp_retries = { "1", "2", "5", "10", "20", "50" };

        private IContainer components;
        private UIElementPanelControl panel;
        private UILabel message_label;
        private UIRollerPicker sig_figs_rp;
        private UIRollerPicker sample_time_rp;
        private UIRollerPicker range_rp;
        private UIRollerPicker factor_number_rp;
        private UIRollerPicker record_interval_rp;
        private UIRollerPicker bias_rp;
        private UIRollerPicker chart_type_rp;
        private UIRollerPicker chart_datapoint_rp;
        private UIRollerPicker notation_rp;
        private UIRollerPicker min_max_mode_rp;
        private UIRollerPicker integrate_mode_rp;
        private UIRollerPicker friendly_name_type_rp;
        private UIRollerPicker discovery_type_rp;
        private UIRollerPicker recording_mode_rp;
        private UIRollerPicker udp_retries_rp;
        private UIButton cal_factors_button;
        private UIButton friendly_name_button;
        private UIButton date_time_button;
        private UIButton network_address_button;
        private UIButton y_axis_button;
        private UIButton rescan_button;
        private UIButton restore_defaults_button;
        private UIButton back_button;

        public settings()
        {
            display_change_only = true;
            InitializeComponent();
            core_c = new core_class();

            cal_factors_form = new cal_factors();
            friendly_name_form = new friendly_name();
            set_date_time_form = new set_date_time();
            network_address_form = new network_address();
            y_axis_settings_form = new y_axis_settings();
        }

        private static int index_of(string[] values, int value)
        {
            int i = Array.IndexOf(values, String.Format("{0}", value));
            return (i < 0) ? 0 : i;
        }

        /// <summary>Picks index i, or the first entry when a saved value is out of range.</summary>
        private static void pick(UIRollerPicker rp, int i)
        {
            rp.SelectedIndex = (i >= 0 && i < rp.StringData.Length) ? i : 0;
        }

        private static int value_of(UIRollerPicker rp)
        {
            return Convert.ToInt32(rp.Text);
        }

        private void load_settings_form_info()
        {
            display_change_only = true;
            pick(sig_figs_rp, g.get_sig_figs());
            pick(sample_time_rp, index_of(sample_times, g.get_sample_time_ms()));
            pick(range_rp, g.get_feedback_res_number());
            pick(factor_number_rp, g.get_factor_index());
            pick(record_interval_rp, index_of(record_intervals, g.get_record_interval_secs()));
            pick(bias_rp, g.get_five_volt_bias_on() ? 1 : 0);
            pick(chart_type_rp, g.get_chart_type_index());
            pick(chart_datapoint_rp, index_of(chart_datapoints, g.get_chart_datapoint_ms()));
            pick(notation_rp, g.get_use_scientific_notation() ? 0 : 1);
            pick(min_max_mode_rp, g.get_min_max_mode());
            pick(integrate_mode_rp, g.get_integrate_mode());
            pick(friendly_name_type_rp, g.get_friendly_name_type());
            pick(discovery_type_rp, g.get_discovery_type());
            pick(recording_mode_rp, g.get_recording_mode());
            pick(udp_retries_rp, index_of(udp_retries, g.get_udp_retries()));
            message_label.Visible = false;
            display_change_only = false;
        }

        private void setting_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((g == null) || display_change_only)
            {
                return;
            }
            g.set_sig_figs(sig_figs_rp.SelectedIndex);
            g.set_sample_time_ms(value_of(sample_time_rp));
            g.set_feedback_res_number(range_rp.SelectedIndex);
            g.set_factor_index(factor_number_rp.SelectedIndex);
            g.set_record_interval_secs(value_of(record_interval_rp));
            g.set_five_volt_bias_on(bias_rp.SelectedIndex == 1);
            if (g.get_chart_type_index() != chart_type_rp.SelectedIndex)
            {
                g.set_chart_type_index(chart_type_rp.SelectedIndex);
                g.set_reset_chart(true);
            }
            g.set_chart_datapoint_ms(value_of(chart_datapoint_rp));
            g.set_use_scientific_notation(notation_rp.SelectedIndex == 0);
            g.set_min_max_mode(min_max_mode_rp.SelectedIndex);
            g.set_integrate_mode(integrate_mode_rp.SelectedIndex);
            g.set_friendly_name_type(friendly_name_type_rp.SelectedIndex);
            g.set_discovery_type(discovery_type_rp.SelectedIndex);
            // Discovery types 2 and 3 use the Wi-Fi address list; a rescan applies a change.
            g.set_transport_type(discovery_type_rp.SelectedIndex >= 2 ? (int)transport_type_class.transport_network : (int)transport_type_class.transport_serial);
            g.set_recording_mode(recording_mode_rp.SelectedIndex);
            g.set_udp_retries(value_of(udp_retries_rp));
        }

        private bool device_needed()
        {
            if (rtgom_c != null)
            {
                return false;
            }
            message_label.Text = "No active device. Re-Scan first.";
            message_label.Visible = true;
            message_label.Refresh();
            return true;
        }

        private void cal_factors_button_Click(object sender, UIMouseEventArgs e)
        {
            if (device_needed()) { return; }
            cal_factors_form.rtgom_c = rtgom_c;
            cal_factors_form.g = g;
            cal_factors_form.Show();
        }

        private void friendly_name_button_Click(object sender, UIMouseEventArgs e)
        {
            if (device_needed()) { return; }
            friendly_name_form.rtgom_c = rtgom_c;
            friendly_name_form.g = g;
            friendly_name_form.Show();
        }

        private void date_time_button_Click(object sender, UIMouseEventArgs e)
        {
            if (device_needed()) { return; }
            set_date_time_form.rtgom_c = rtgom_c;
            set_date_time_form.md_c = md_c;
            set_date_time_form.g = g;
            set_date_time_form.Show();
        }

        private void network_address_button_Click(object sender, UIMouseEventArgs e)
        {
            network_address_form.g = g;
            network_address_form.Show();
        }

        private void y_axis_button_Click(object sender, UIMouseEventArgs e)
        {
            y_axis_settings_form.g = g;
            y_axis_settings_form.Show();
        }

        private void rescan_button_Click(object sender, UIMouseEventArgs e)
        {
            // Home's timer does the scan and shows this form again afterwards.
            g.set_rescan_devices(true);
            Hide();
        }

        private void restore_defaults_button_Click(object sender, UIMouseEventArgs e)
        {
            if (device_needed()) { return; }
            core_c.process_restore_defaults(md_c, rtgom_c, g);
            load_settings_form_info();
            message_label.Text = "Defaults restored.";
            message_label.Visible = true;
            message_label.Refresh();
        }

        private void back_button_Click(object sender, UIMouseEventArgs e)
        {
            Hide();
        }

        private void settings_Activated(object sender, EventArgs e)
        {
            // The calibration factors may have changed the active factor's description and units.
            if (g != null && g.get_back_from_cal_factors())
            {
                g.set_back_from_cal_factors(false);
                if (rtgom_c != null)
                {
                    core_c.usecalfactortemp(rtgom_c, g);
                }
                g.set_been_to_settings(true);
            }
        }

        private void settings_VisibleChanged(object sender, EventArgs e)
        {
            if (g == null)
            {
                return;
            }
            if (Visible)
            {
                Top = g.get_home_top();
                Left = g.get_home_left() + g.get_home_width();
                g.set_settings_top(Top);
                g.set_settings_left(Left);
                load_settings_form_info();
            }
            else
            {
                config config_c = new config();
                config_c.g = g;
                config_c.write_software_configuration();
                if (rtgom_c != null && md_c != null && !g.get_rescan_devices())
                {
                    core_c.apply_device_settings(md_c, rtgom_c, g);
                }
                g.set_been_to_settings(true);
            }
        }

        private void settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private UIRollerPicker add_setting(string label_text, string[] values, int row)
        {
            UILabel label = new UILabel();
            label.Font = new Font("Tahoma", 9f);
            label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 10 + row * 30, 0, 0, 140, 24);
            label.Text = label_text;
            label.TextAlignment = Resco.Drawing.Alignment.MiddleCenter;
            panel.Children.Add(label);

            UIRollerPicker rp = new UIRollerPicker();
            rp.Font = new Font("Tahoma", 9f);
            rp.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 148, 8 + row * 30, 0, 0, 128, 26);
            rp.StringData = values;
            rp.TabIndex = row;
            rp.SelectedIndexChanged += new EventHandler(setting_rp_SelectedIndexChanged);
            panel.Children.Add(rp);
            return rp;
        }

        private UIButton add_button(string text, int column, int row, UIMouseEventHandler handler)
        {
            UIButton button = new UIButton();
            button.BackColor = SystemColors.ControlLight;
            button.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
            button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6 + column * 137, 490 + row * 34, 0, 0, 133, 30);
            button.RoundedCornerRadius = 5;
            button.Text = text;
            button.Click += handler;
            panel.Children.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            string[] factors = new string[20];
            for (int i = 0; i < factors.Length; i++)
            {
                factors[i] = string.Format("#{0:0#}", i + 1);
            }

            panel = new UIElementPanelControl();
            panel.SuspendElementLayout();
            SuspendLayout();
            panel.BackColor = SystemColors.Control;
            panel.Dock = DockStyle.Fill;
            panel.Name = "settings_panel";
            Controls.Add(panel);
            ClientSize = new Size(282, 660);

            sig_figs_rp = add_setting("Significant Figures", new string[] { "0", "1", "2", "3" }, 0);
            sample_time_rp = add_setting("Sample Time (ms)", sample_times, 1);
            range_rp = add_setting("Range", new string[] { "AUTO", "1mA", "3uA", "300nA", "300pA" }, 2);
            factor_number_rp = add_setting("Factor Number", factors, 3);
            record_interval_rp = add_setting("Record Interval (secs)", record_intervals, 4);
            bias_rp = add_setting("Bias", new string[] { "0 V", "5 V" }, 5);
            chart_type_rp = add_setting("Chart Type", new string[] { "Trend", "Bar" }, 6);
            chart_datapoint_rp = add_setting("Chart Data Point (ms)", chart_datapoints, 7);
            notation_rp = add_setting("Notation", new string[] { "Scientific", "Decimal" }, 8);
            min_max_mode_rp = add_setting("Min/Max Button", new string[] { "Min/Max", "FW Peak" }, 9);
            integrate_mode_rp = add_setting("Integrate Mode", new string[] { "Per Second", "Flash" }, 10);
            friendly_name_type_rp = add_setting("Device Names", new string[] { "Hardware", "Friendly" }, 11);
            discovery_type_rp = add_setting("Discovery Type", new string[] { "USB (all)", "USB (first)", "Wi-Fi (all)", "Wi-Fi (first)" }, 12);
            recording_mode_rp = add_setting("Recording Mode", new string[] { "Summary", "All Values" }, 13);
            udp_retries_rp = add_setting("UDP Retries", udp_retries, 14);

            message_label = new UILabel();
            message_label.ForeColor = Color.Blue;
            message_label.Font = new Font("Tahoma", 9f);
            message_label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 462, 0, 0, 270, 22);
            message_label.Visible = false;
            panel.Children.Add(message_label);

            cal_factors_button = add_button("Cal Factors", 0, 0, new UIMouseEventHandler(cal_factors_button_Click));
            friendly_name_button = add_button("Friendly Name", 1, 0, new UIMouseEventHandler(friendly_name_button_Click));
            date_time_button = add_button("Date/Time", 0, 1, new UIMouseEventHandler(date_time_button_Click));
            network_address_button = add_button("Wi-Fi Addresses", 1, 1, new UIMouseEventHandler(network_address_button_Click));
            y_axis_button = add_button("Y-Axis", 0, 2, new UIMouseEventHandler(y_axis_button_Click));
            rescan_button = add_button("Re-Scan Devices", 1, 2, new UIMouseEventHandler(rescan_button_Click));
            restore_defaults_button = add_button("Restore Defaults", 0, 3, new UIMouseEventHandler(restore_defaults_button_Click));
            back_button = add_button("Close", 1, 3, new UIMouseEventHandler(back_button_Click));

            Name = "settings";
            StartPosition = FormStartPosition.Manual;
            Text = "Settings";
            Activated += new EventHandler(settings_Activated);
            FormClosing += new FormClosingEventHandler(settings_FormClosing);
            VisibleChanged += new EventHandler(settings_VisibleChanged);
            panel.ResumeElementLayout(false);
            ResumeLayout(false);
        }
    }
}
