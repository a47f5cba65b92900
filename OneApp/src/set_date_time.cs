/*
 * A dialog that lets the user pick a date and a time on two rollers and sends them to the rtgom_c
 * device interface as one text string. Set formats the chosen values, passes them on, updates
 * timestamps in the shared globals object g, then closes. Close only hides the form, so the same
 * instance can be shown again. rtgom_c and g must be assigned before the form is shown or clicked.
 */
using System;
using System.Windows.Forms;
using Resco.UIElements;
using Resco.UIElements.Controls;
using System.Resources;

namespace OneApp
{
    public partial class set_date_time : Form
    {
        public NORRADOR_Interface rtgom_c { get; set; }
        public Multi_Device md_c { get; set; }
        public globals_class g { get; set; }
        private core_class core_c;

        public set_date_time()
        {
            InitializeComponent();

            core_c = new core_class();

            DateTime dt = DateTime.Now;
            date_roller.Value = dt;
            time_roller.Value = dt;
        }

        string set_RTGOM_date_time(string dt_str)
        {
            return rtgom_c.setdatetime(dt_str);
        }

        string get_date_time_string(DateTime date, DateTime time)
        {
            string rc;

            // Only the year can exceed 999, so only it has its N0 group separator stripped; 25 Aug
            // 2016, 13:41:05 gives "8/25/2016 13:41:5", with no zero padding.
            rc = 
                String.Format("{0:N0}", date.Month)  + "/" +
                String.Format("{0:N0}", date.Day)    + "/" +
                String.Format("{0:N0}", date.Year).Replace(",", "") + " " +
                String.Format("{0:N0}", time.Hour)   + ":" +
                String.Format("{0:N0}", time.Minute) + ":" +
                String.Format("{0:N0}", time.Second);

            return rc;
        }

        private void date_time_set_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            // Clicks are dropped while the globals say to ignore them.
            if (g.get_ignore_click())
                return;

            DateTime dt_date = date_roller.Value;
            DateTime dt_time = time_roller.Value;

            string date_time_str = get_date_time_string(dt_date, dt_time);

            set_RTGOM_date_time(date_time_str);

            g.set_last_chart_timestamp(DateTime.Now.Ticks);

            if (g.get_recording())
                g.set_last_record_timestamp(DateTime.Now.Ticks);

            this.Close();
        }

        private void back_button_Click(object sender, UIMouseEventArgs e)
        {
            this.Hide();
        }

        private void set_date_time_VisibleChanged(object sender, EventArgs e)
        {
            // Position is reapplied from the globals on every show and hide.
            this.Top  = g.get_settings_top ();
            this.Left = g.get_settings_left();
        }

        private void chart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and turned into a hide, so the instance is kept.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
