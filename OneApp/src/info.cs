using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.UIElements;
using Resco.UIElements.Controls;

namespace OneApp
{
    /// <summary>
    /// What the active meter reports (model, firmware, serial number, dates, range, sample time,
    /// temperatures, factor) and the tool's version, beside Home. It asks the meter again when
    /// shown after the active device changed (update_info) or when Refresh is pressed.
    /// </summary>
    public class info : Form
    {
        public NORRADOR_Interface rtgom_c { get; set; }
        public Multi_Device md_c { get; set; }
        public globals_class g { get; set; }

        private bool loaded;

        private IContainer components;
        private UIElementPanelControl panel;
        private UILabel info_label;
        private UIButton refresh_button;
        private UIButton back_button;

        public info()
        {
            InitializeComponent();
            loaded = false;
        }

        private static string reply_text(string reply)
        {
            return (reply == null) ? "Error" : reply.Trim();
        }

        private string temperature_text(int status, double value)
        {
            return (status != 0) ? "Error" : String.Format("{0:0.0} C", value);
        }

        private void load_info_form_info()
        {
            info_label.Text = "Reading device...";
            info_label.Refresh();

            double temp = 0;
            double ambient_temp = 0;
            int temp_status = rtgom_c.gettemp(ref temp);
            int ambient_temp_status = rtgom_c.getambienttemp(ref ambient_temp);

            info_label.Text =
                "Device: " + g.get_active_device_friendly_name() + "\r\n" +
                "Model: " + reply_text(rtgom_c.getmodelname()) + "\r\n" +
                "Firmware: " + reply_text(rtgom_c.getfwversion()) + "\r\n" +
                "Friendly Name: " + reply_text(rtgom_c.getfriendlyname()) + "\r\n" +
                "Aux Serial No: " + reply_text(rtgom_c.getauxserialno()) + "\r\n" +
                "Date/Time: " + reply_text(rtgom_c.getdatetime()) + "\r\n" +
                "E-Cal Date: " + reply_text(rtgom_c.getecaldate()) + "\r\n" +
                "Ambient Level: " + reply_text(rtgom_c.getambientlevel()) + "\r\n" +
                "Feedback Resistor: " + reply_text(rtgom_c.getfeedbackres()) + "\r\n" +
                "Sample Time: " + reply_text(rtgom_c.getsampletime()) + "\r\n" +
                "Temperature: " + temperature_text(temp_status, temp) + "\r\n" +
                "Ambient Temperature: " + temperature_text(ambient_temp_status, ambient_temp) + "\r\n" +
                "Factor: #" + String.Format("{0:0#}", g.get_factor_index() + 1) + " " + g.get_factor_description() + "\r\n" +
                "Factor Units: " + g.get_factor_units() + "\r\n" +
                "Sensitivity: " + g.get_factor_sensitivity() + "\r\n" +
                "\r\n" +
                "OneApp version " + g.get_app_ver_string();
            info_label.Refresh();

            loaded = true;
            g.set_update_info(false);
        }

        private void refresh_button_Click(object sender, UIMouseEventArgs e)
        {
            load_info_form_info();
        }

        private void back_button_Click(object sender, UIMouseEventArgs e)
        {
            Hide();
        }

        private void info_VisibleChanged(object sender, EventArgs e)
        {
            if (g == null)
            {
                return;
            }
            Top = g.get_home_top();
            Left = g.get_home_left() + g.get_home_width();
            if (Visible && (!loaded || g.get_update_info()))
            {
                load_info_form_info();
            }
        }

        private void info_FormClosing(object sender, FormClosingEventArgs e)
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

        private void InitializeComponent()
        {
            panel = new UIElementPanelControl();
            info_label = new UILabel();
            refresh_button = new UIButton();
            back_button = new UIButton();
            panel.SuspendElementLayout();
            SuspendLayout();
            panel.BackColor = SystemColors.Control;
            panel.Children.Add(info_label);
            panel.Children.Add(refresh_button);
            panel.Children.Add(back_button);
            panel.Dock = DockStyle.Fill;
            panel.Name = "info_panel";
            info_label.Font = new Font("Tahoma", 9.75f);
            info_label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 8, 0, 0, 320, 390);
            info_label.Name = "info_label";
            info_label.TextAlignment = Resco.Drawing.Alignment.TopLeft;
            refresh_button.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            refresh_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 404, 0, 0, 155, 40);
            refresh_button.Name = "refresh_button";
            refresh_button.Text = "Refresh";
            refresh_button.Click += new UIMouseEventHandler(refresh_button_Click);
            back_button.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            back_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 171, 404, 0, 0, 155, 40);
            back_button.Name = "back_button";
            back_button.Text = "Close";
            back_button.Click += new UIMouseEventHandler(back_button_Click);
            ClientSize = new Size(332, 452);
            Controls.Add(panel);
            Name = "info";
            StartPosition = FormStartPosition.Manual;
            Text = "Info";
            FormClosing += new FormClosingEventHandler(info_FormClosing);
            VisibleChanged += new EventHandler(info_VisibleChanged);
            panel.ResumeElementLayout(false);
            ResumeLayout(false);
        }
    }
}
