/*
 * Shows live readings from every device in md, one chart series per device, driven by a Windows
 * Forms timer. chart_Load enables the timer and builds the series. Each tick reads the shared
 * settings in g and rebuilds the series or zeroes integrals when g's reset flags ask for it.
 * update_chart then fetches one value per device, can turn it into a running integral, minimum or
 * maximum, appends it to per-device histories and rebinds the chart. g's chart-active flag gates
 * the updates: a failed update clears it and only a chart reset sets it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using System.Windows.Forms.DataVisualization.Charting;

namespace OneApp
{
    public partial class chart : Form
    {
        /// <summary>
        /// Helper used for calibration-factor lookups and for passing each displayed sample on to
        /// recording.
        /// </summary>
        core_class core_c;
        
        /// <summary>
        /// Device group the chart reads from; when it is null, initialize_chart_series does nothing
        /// and update_chart only shows a message.
        /// </summary>
        public Multi_Device md { get; set; }
        /// <summary>
        /// Shared settings and request flags; must be set before the form loads, since every
        /// handler reads it.
        /// </summary>
        public globals_class g { get; set; }
        /// <summary>
        /// One value history per device for the line chart, indexed the same way as the chart
        /// series.
        /// </summary>
        List<double>[] trend_series_data;
        /// <summary>
        /// One list per device holding only the latest value, bound instead of the history when the
        /// chart type is Column.
        /// </summary>
        List<double>[] bar_series_data;

        /// <summary>
        /// Running minimum per device since the last series initialization; starts at positive
        /// infinity so the first sample always replaces it.
        /// </summary>
        List<double> min_values;
        List<double> max_values;

        /// <summary>
        /// Running sum per device for integrate mode, zeroed by initialize_chart_series and
        /// reset_integral.
        /// </summary>
        List<double> integral_values;

        /// <summary>
        /// Trend length limit; because trimming happens before the add, a history settles at 101
        /// points, not 100.
        /// </summary>
        int points_per_series;

        public chart()
        {
            InitializeComponent();
            core_c = new core_class();
            points_per_series = 100;
        }


        /// <summary>
        /// Rebuilds the chart from scratch, with one series, one empty history and fresh running
        /// statistics per device counted by md.rtgom_count(). Returns 1 when md is null, 0
        /// otherwise.
        /// </summary>
        private int initialize_chart_series()
        {
            if (md == null)
                return 1;

            // Removes every series, including the Series1 added by the designer, so series index i
            // lines up with data index i.
            while (multi_chart.Series.Count > 0)
            {
                multi_chart.Series.RemoveAt(0);

            }

            int total_series_count;
            int ms;

            total_series_count = md.rtgom_count();

            trend_series_data = new List<double>[total_series_count];
            bar_series_data = new List<double>[total_series_count];

            min_values = new List<double>(total_series_count);
            max_values = new List<double>(total_series_count);
            integral_values = new List<double>(total_series_count);

            for (ms = 0; ms < total_series_count; ms++)
            {
                trend_series_data[ms] = new List<double>();
                bar_series_data[ms] = new List<double>();

                min_values.Add(Double.PositiveInfinity);
                max_values.Add(Double.NegativeInfinity);

                integral_values.Add(0.0);
            }

            List<string> friendly_name_list = new List<string>();
            // Legend text is taken from this list by series index, so it must hold at least one
            // name per device.
            md.get_friendly_names(g.get_friendly_name_type(), ref friendly_name_list);

            for (int ls = 0; ls < total_series_count; ls++)
            {
                Series series = multi_chart.Series.Add("Series" + String.Format("{0}", ls));

                // Chart type index 0 draws lines over the trend history; any other value draws
                // columns of the latest value, matching the binding choice in update_chart.
                if (g.get_chart_type_index() == 0)
                    series.ChartType = SeriesChartType.Line;
                else
                    series.ChartType = SeriesChartType.Column;

                series.BorderWidth = 2;

                series.LegendText = friendly_name_list[ls];
            }

            // Clears the reset request so the next tick does not rebuild again.
            g.set_reset_chart(false);

            return 0;
        }

        /// <summary>
        /// Appends one CSV line to the file: a timestamp followed by each value. Returns 1 if the
        /// file cannot be opened or written, 0 otherwise.
        /// </summary>
        public int save_next_data_points(String recording_file_name, List<double> record_data)
        {
            StreamWriter sw;

            DateTime dt = DateTime.Now;
            String s_rd = null;
            for (int mk = 0; mk < record_data.Count; mk++)
            {
                // The custom format drops trailing zeros and the leading zero, and gives an empty
                // field for exactly zero: 1.5 gives "1.5", 0.25 gives ".25", 0 gives nothing. With
                // an empty list s_rd stays null and the line is just the timestamp and a comma.
                s_rd += string.Format("{0:#.######}", record_data[mk]);
                if (mk < record_data.Count - 1)
                    s_rd += ",";

            }
            try
            {
                sw = new StreamWriter(recording_file_name, true);
                sw.WriteLine(dt.ToString("dd-MMM-yyyy HH:mm:ss.fff") + "," + s_rd);
                sw.Close();
            }
            catch
            {
                return 1;
            }


            return 0;
        }

        /// <summary>
        /// Folds one sample into the running minimums; the sample needs at least one entry per
        /// device or the index throws, which update_chart catches.
        /// </summary>
        private void update_mins(List<double> last_sample)
        {
            for (int fm = 0; fm < min_values.Count; fm++)
            {
                if (last_sample[fm] < min_values[fm])
                    min_values[fm] = last_sample[fm];
            }
        }

        private void update_maxs(List<double> last_sample)
        {
            for (int fx = 0; fx < max_values.Count; fx++)
            {
                if (last_sample[fx] > max_values[fx])
                    max_values[fx] = last_sample[fx];
            }
        }

        /// <summary>
        /// Adds the sample to each running sum; in integrate mode the tick interval is forced to
        /// 1000 ms, so one sample is added per second.
        /// </summary>
        private void update_integral(List<double> last_sample)
        {
            for (int fm = 0; fm < integral_values.Count; fm++)
            {
                integral_values[fm] += last_sample[fm];
                     
            }
        }

        /// <summary>
        /// Zeroes the running sums and clears the request flag, then pushes a 0 into every history
        /// so the chart shows the reset at once.
        /// </summary>
        private void reset_integral()
        {
            for (int i = 0; i < integral_values.Count; i++)
                integral_values[i] = 0.0;

            g.set_reset_chart_integral(false);

            for (int i = 0; i < trend_series_data.Length; i++)
            {
                if (trend_series_data[i].Count > points_per_series)
                    trend_series_data[i].RemoveAt(0);

                trend_series_data[i].Add(0.0);           
            }
            for (int i = 0; i < bar_series_data.Length; i++)
            {
                if (bar_series_data[i].Count > 0)
                    bar_series_data[i].RemoveAt(0);
                bar_series_data[i].Add(0.0);
            }
        }

        /// <summary>
        /// Finds the y-axis units for cal-factor display by asking core_c for the units of each
        /// device's cal factor, whose index comes from "getcalfactor". factor_indexes[i] is paired
        /// with name i, so both lists must follow the same device order. Returns "Error" if any
        /// lookup fails, any unit is "N/A" or two units differ; otherwise the single shared unit.
        /// </summary>
        private string get_common_cal_factor_units()
        {
            List<double> factor_indexes = new List<double>();

            md.get_all_vals("getcalfactor", ref factor_indexes);

            List<string> all_friendly_names = new List<string>();

            md.get_friendly_names(g.get_friendly_name_type(), ref all_friendly_names);

            List<string> unit_list = new List<string>();
            for (int i = 0; i < all_friendly_names.Count; i++)
            {
                NORRADOR_Interface rh = md.get_rtgom_handle(all_friendly_names[i]);
                string fn = null;
                string un = null;
                string sn = null;
                int rs = core_c.getcalfactor_details(rh, (int)factor_indexes[i], ref fn, ref un, ref sn);
                if ((rs != 0) || (un == "N/A"))
                {
                    return "Error";
                }
                unit_list.Add(un);
            }
            // Comparing neighbours is enough: if every unit equals the one before it, all equal
            // the first; for example A,A,B fails at i = 2.
            for (int i = 1; i < unit_list.Count; i++)
            {
                if (unit_list[i] != unit_list[i - 1])
                    return "Error";
            }

            return unit_list[0];
        }

        /// <summary>
        /// Sets manual or automatic y-axis limits and the axis title from the display type, then
        /// clears the y-axis-changed flag.
        /// </summary>
        private void update_chart_y_axis()
        {
            if (g.get_y_axis_scale_manual())
            {
                multi_chart.ChartAreas[0].AxisY.Minimum = g.get_y_axis_minimum();
                multi_chart.ChartAreas[0].AxisY.Maximum = g.get_y_axis_maximum();
            }
            else
            {
                // NaN makes the chart pick the limits automatically from the data.
                multi_chart.ChartAreas[0].AxisY.Minimum = Double.NaN;
                multi_chart.ChartAreas[0].AxisY.Maximum = Double.NaN;
            }


            string display_units = null;
            // Display types outside 0–3 leave the title null.
            switch (g.get_display_type())
            {
                case 0:
                    display_units = "Current (Amps)";
                    break;
                case 1:
                    display_units = g.get_y_axis_label_light_level();
                    // The label "[Cal Factor]" is a placeholder, replaced by the devices' shared
                    // cal-factor units or "Error".
                    if (display_units == "[Cal Factor]")
                    {
                        display_units = get_common_cal_factor_units();
                    }
                    break;
                case 2:
                    display_units = "% Transmission";
                    break;
                case 3:
                    display_units = "Optical Density";
                    break;
            }

            multi_chart.ChartAreas[0].AxisY.Title = display_units;
            g.set_y_axis_changed(false);

        }

        /// <summary>
        /// One sampling step. It picks a device command from the display type and mode, reads one
        /// value per device and applies the integrate, minimum or maximum mode. It then updates the
        /// histories, rebinds each series and hands the displayed values to core_c for recording.
        /// </summary>
        private void update_chart()
        {
            if (md == null)
            {
                MessageBox.Show("No devices scanned.  Select 'Scan for Devices'");
                return;
            }


            //used to update Y-Axis
            if (g.get_y_axis_changed())
                update_chart_y_axis();

            string get_all_command = null;

            int disp = g.get_display_type();
            int mode = g.get_display_mode();

            

            // Command selection: display 0 gives "gc", display 1 with mode 0–3 gives "gi", display
            // 1 with mode 5 gives "getpeak", display 2 gives "gettrans", display 3 gives "getod";
            // any other combination leaves the command null.
            if (disp == 0)   //Current
                get_all_command = "gc";

            if (disp == 1)  //Light
            {
                if (mode >= 0 && mode <= 3)
                    get_all_command = "gi";
                if (mode == 5)
                    get_all_command = "getpeak";
            }

            if (disp == 2)  //% Transmission
                get_all_command = "gettrans";

            if (disp == 3)  //OD
                get_all_command = "getod";


            List<double> received_values = new List<double>();

            md.get_all_vals(get_all_command, ref received_values);


            try
            {
            //If user selected integrate mode, then update the integrals and integral display values
            if (mode == 1)
            {
                update_integral(received_values);

                // From here received_values refers to the running list itself, so the histories
                // and the recording get the accumulated values, not the raw sample.
                received_values = integral_values;
            }

            //If user selected min-max mode and a minimum, then update the minimums and minimum display values
            if (mode == 2)
            {
                update_mins(received_values);
                received_values = min_values;
            }

            //If user selected min-max mode and a maximum, then update the maximums and maximum display values
            if (mode == 3)
            {
                update_maxs(received_values);
                received_values = max_values;
            }

                // Trimming before adding keeps each history at most points_per_series + 1 long; at
                // 101 points the oldest is dropped and the newest added, so it stays at 101.
                for (int i = 0; i < trend_series_data.Length; i++)
                {
                    if (trend_series_data[i].Count > points_per_series)
                        trend_series_data[i].RemoveAt(0);

                    trend_series_data[i].Add(received_values[i]);
                }
                for (int i = 0; i < bar_series_data.Length; i++)
                {
                    // The bar list always ends with exactly one element: the latest value.
                    if (bar_series_data[i].Count > 0)
                        bar_series_data[i].RemoveAt(0);

                    bar_series_data[i].Add(received_values[i]);
                }

            }
            catch
            {
                // A failure, such as fewer values than devices, clears the active flag, so ticks
                // skip update_chart until a chart reset sets it again. The binding and recording
                // below still run once with whatever data is present.
                g.set_chart_active(false);
                MessageBox.Show("Error updating chart!\r\n" + "Disabling chart and file updates.\r\n" + "You will need to select Settings->Re-Scan Devices.");
            }

            //Trend chart
            if (g.get_chart_type_index() == 0)   
            {
                for (int i = 0; i < multi_chart.Series.Count; i++)
                {
                    // Series i is bound to data list i, which relies on initialize_chart_series
                    // having made one series per list.
                    multi_chart.Series[i].Points.DataBindY(trend_series_data[i]);
                }
            }
            else   //Bar Chart
            {
                for (int i = 0; i < multi_chart.Series.Count; i++)
                {
                    multi_chart.Series[i].Points.DataBindY(bar_series_data[i]);
                }
            }

            multi_chart.Update();

            core_c.record_all_datapoints_if_needed(g, received_values);
        }

        /// <summary>
        /// Enables sampling, marks the chart active, clears pending reset requests and builds the
        /// series; the first tick runs only after this handler returns, so the data lists exist by
        /// then.
        /// </summary>
        private void chart_Load(object sender, EventArgs e)
        {
            chart_update_timer.Enabled = true;

            g.set_chart_active(true);
            g.set_reset_chart(false);
            g.set_reset_chart_integral(false);

            initialize_chart_series();
        }

        private void chart_update_timer_Tick(object sender, EventArgs e)
        {
            // The interval is reread from settings on every tick, so a change takes effect from
            // the next tick; before the first tick the timer runs at its default interval.
            chart_update_timer.Interval = g.get_chart_datapoint_ms();

            if (g.get_display_mode() == globals_class.INTEGRATE_MODE)  //Integrate Mode
                chart_update_timer.Interval = 1000;

            // Both kinds of reset are handled before sampling, so update_chart below works on
            // zeroed or rebuilt data.
            if (g.get_reset_chart_integral())
                reset_integral();      

            // A full reset rebuilds the series, reapplies the y-axis and reactivates updates; this
            // is how the chart recovers after update_chart has deactivated it.
            if (g.get_reset_chart())
            {
                initialize_chart_series();
                update_chart_y_axis();
                g.set_chart_active(true);
            }


            int mode = g.get_display_mode();
            // Sampling is skipped while the chart is inactive or the display mode is FW_PEAK_MODE.
            if (g.get_chart_active() && (g.get_display_mode() != globals_class.FW_PEAK_MODE))
            {
                update_chart();
            }

        }

        private void chart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes become hides, so the form and its still-enabled timer live on and
            // the window can be shown again; other close reasons such as application exit proceed
            // normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void chart_VisibleChanged(object sender, EventArgs e)
        {
            // Places the window against the right edge of the home window each time it is shown or
            // hidden.
            this.Top = g.get_home_top();
            this.Left = g.get_home_left() + g.get_home_width();

        }

    }
}
