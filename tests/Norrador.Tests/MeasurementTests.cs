using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OneApp;
using Resco.UIElements;
using Xunit;

namespace Norrador.Tests
{
    /// <summary>The Home screen's jobs, through core_class against the meter stand-in.</summary>
    [Collection("meter")]
    public class MeasurementTests
    {
        readonly core_class core_c = new core_class();
        readonly globals_class g = MeterFixture.NewGlobals();
        readonly Multi_Device md;
        readonly NORRADOR_Interface rtgom;
        readonly UITextBox display_tb = new UITextBox();
        readonly UITextBox label_tb = new UITextBox();
        readonly UIButton units = new UIButton(), zero = new UIButton(), hundred = new UIButton(), hold = new UIButton();
        readonly UIButton integrate = new UIButton(), min_max = new UIButton(), record = new UIButton();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public MeasurementTests()
        {
            rtgom = MeterFixture.Connect(g, out md);
        }

        static double number(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void Reads_each_display_type_and_sets_100_percent()
        {
            Assert.Equal(globals_class.CURRENT_TYPE, g.get_display_type());
            Assert.InRange(number(core_c.get_display_value(rtgom, g)), 1e-6, 5e-6);

            core_c.process_data_display_button(g, label_tb, integrate, timer);
            Assert.Equal(globals_class.LIGHT_LEVEL_TYPE, g.get_display_type());
            Assert.Equal("W/cm2", label_tb.Text); // units of factor #1
            Assert.InRange(number(core_c.get_display_value(rtgom, g)), 1e-3, 5e-3);

            core_c.process_100perc_button(rtgom, g, display_tb);
            Assert.Equal("100% Set!", display_tb.Text);
            core_c.process_data_display_button(g, label_tb, integrate, timer);
            Assert.Equal(globals_class.TRANS_TYPE, g.get_display_type());
            Assert.InRange(number(core_c.get_display_value(rtgom, g)), 80, 120);
            core_c.process_data_display_button(g, label_tb, integrate, timer);
            Assert.Equal(globals_class.OD_TYPE, g.get_display_type());
            Assert.InRange(number(core_c.get_display_value(rtgom, g)), -0.1, 0.1);
        }

        [Fact]
        public void Zero_sets_the_ambient_level()
        {
            core_c.process_zero_button(rtgom, g, display_tb, zero);
            Assert.Equal("Zero Set!", display_tb.Text);
            Assert.InRange(Math.Abs(number(core_c.get_display_value(rtgom, g))), 0, 2e-7);
            rtgom.clearambientlevel();
        }

        [Fact]
        public void Integrates_per_second_and_by_flash()
        {
            g.set_display_type(globals_class.LIGHT_LEVEL_TYPE);
            core_c.process_integrate_button(rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.INTEGRATE_MODE, g.get_display_mode());
            Assert.EndsWith(" * sec", label_tb.Text);
            double first = number(core_c.get_display_value(rtgom, g));
            double second = number(core_c.get_display_value(rtgom, g));
            Assert.InRange(second, first * 1.5, first * 2.5);
            core_c.process_integrate_button(rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.INSTANT_MODE, g.get_display_mode());

            g.set_integrate_mode(globals_class.FLASH_INTEGRATE);
            core_c.process_integrate_button(rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal("Integrate", display_tb.Text);
            System.Threading.Thread.Sleep(500);
            core_c.process_integrate_button(rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.InRange(number(display_tb.Text), 0.5e-3, 3e-3); // about 2.5e-3 W/cm2 for 0.5 s
            Assert.True(g.get_display_hold());
        }

        [Fact]
        public void Min_max_and_peak_follow_the_readings()
        {
            core_c.process_min_max_button(md, rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.MIN_MODE_LABEL_TEXT, min_max.Text);
            double min = number(core_c.get_display_value(rtgom, g));
            Assert.Equal(min, g.get_min_value());
            Assert.True(number(core_c.get_display_value(rtgom, g)) <= min);

            core_c.process_min_max_button(md, rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.MAX_MODE_LABEL_TEXT, min_max.Text);
            double max = number(core_c.get_display_value(rtgom, g));
            Assert.True(max > 0 && number(core_c.get_display_value(rtgom, g)) >= max);

            core_c.process_min_max_button(md, rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.INSTANT_MODE, g.get_display_mode());

            g.set_min_max_mode(globals_class.PEAK_TYPE);
            g.set_display_type(globals_class.LIGHT_LEVEL_TYPE);
            core_c.process_min_max_button(md, rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.PEAK_MODE, g.get_display_mode());
            System.Threading.Thread.Sleep(200);
            double peak = number(core_c.get_display_value(rtgom, g));
            double light = 0;
            rtgom.getlightlevel(ref light);
            Assert.True(peak >= light * 0.98);
            core_c.process_min_max_button(md, rtgom, g, label_tb, display_tb, min_max, integrate, units, hundred, zero, hold, timer);
            Assert.Equal(globals_class.INSTANT_MODE, g.get_display_mode());
        }

        [Fact]
        public void Records_summary_rows_and_captures_to_csv()
        {
            label_tb.Text = g.get_display_label_text();
            g.set_record_interval_secs(0);
            core_c.process_record_button(g, record, display_tb, label_tb);
            Assert.Equal(globals_class.STOP_RECORD_LABEL_TEXT, record.Text);
            string file = g.get_recording_file_name();
            for (int i = 0; i < 3; i++)
            {
                core_c.get_display_value(rtgom, g);
                core_c.record_datapoint_if_needed(g);
            }
            core_c.process_record_button(g, record, display_tb, label_tb);
            Assert.False(g.get_recording());

            string[] lines = File.ReadAllLines(file);
            Assert.Equal("Time Stamp,Current (Amps),Minimum,Maximum,Average", lines[0]);
            Assert.Equal(4, lines.Length);
            double[] row = lines[3].Split(',').Skip(1).Select(number).ToArray();
            Assert.True(row[1] <= row[3] && row[3] <= row[2]); // min <= average <= max

            string capture = Path.Combine(MeterFixture.ReportsFolder, "single_capture_file.csv");
            int before = File.Exists(capture) ? File.ReadAllLines(capture).Length : 0;
            core_c.process_record_once_button(g, label_tb);
            string[] captured = File.ReadAllLines(capture);
            Assert.Equal(before + 1, captured.Length);
            Assert.Equal(g.get_last_display_value(), number(captured.Last().Split(',')[2]), 6);
        }

        [Fact]
        public void Rescan_that_finds_no_device_reads_nothing_while_its_warning_is_open()
        {
            // Home as its first scan left it: the meter active and the other forms made.
            Home home = new Home();
            settings settings_form = new settings();
            info info_form = new info();
            chart chart_form = new chart();
            cli cli_form = new cli();
            Set(home, "g", g);
            Set(home, "md", md);
            Set(home, "rtgom_c", rtgom);
            Set(home, "settings_form", settings_form);
            Set(home, "info_form", info_form);
            Set(home, "chart_form", chart_form);
            Set(home, "cli_form", cli_form);
            Set(home, "initial_scan", false);
            UITextBox display = MeterFixture.Field<UITextBox>(home, "data_display_tb");

            // The rescan asked for in Settings finds no address list, so no device.
            g.set_home_directory(MeterFixture.HOME_DIRECTORY + "-empty");
            g.set_rescan_devices(true);
            string shown_while_warning_open = null;
            System.Windows.Forms.Timer warning_open = new System.Windows.Forms.Timer { Interval = 500 };
            warning_open.Tick += (sender, e) =>
            {
                warning_open.Stop();
                // A sample tick comes while the "No Devices Detected" box is open.
                MeterFixture.Click(home, "timer_RTGOM_Sample_Tick", EventArgs.Empty);
                shown_while_warning_open = display.Text;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                {
                    form.Close();
                }
            };
            warning_open.Start();
            MeterFixture.Click(home, "timer_RTGOM_Sample_Tick", EventArgs.Empty);

            Assert.Equal("Re-Scan!", shown_while_warning_open);
            Assert.Equal("Re-Scan!", display.Text);
            settings_form.Close();
            info_form.Close();
            chart_form.Close();
            cli_form.Close();
            home.Dispose();
        }

        static void Set(object form, string name, object value)
        {
            form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }
    }
}
