using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OneApp;
using Resco.UIElements;
using Xunit;

namespace Norrador.Tests
{
    /// <summary>The settings forms' jobs against the meter stand-in.</summary>
    [Collection("meter")]
    public class DeviceSettingsTests
    {
        readonly globals_class g = MeterFixture.NewGlobals();
        readonly Multi_Device md;
        readonly NORRADOR_Interface rtgom;

        public DeviceSettingsTests()
        {
            rtgom = MeterFixture.Connect(g, out md);
        }

        [Fact]
        public void Calibration_factor_is_programmed_used_and_cleared()
        {
            cal_factors form = new cal_factors();
            form.rtgom_c = rtgom;
            form.g = g;
            form.Show();
            MeterFixture.Field<UIRollerPicker>(form, "factor_number_rp").SelectedIndex = 4; // #5
            MeterFixture.Field<UITextBox>(form, "factor_description_tb").Text = "Bench lamp";
            MeterFixture.Field<UITextBox>(form, "custom_units_tb").Text = "mW/cm2";
            MeterFixture.Field<UITextBox>(form, "sensitivity_factor_tb").Text = "2.5e-3";
            MeterFixture.Click(form, "sensitivity_factor_button_Click");
            Assert.Equal("Successfully programmed new factor #5", MeterFixture.Field<UILabel>(form, "calibration_error_label").Text);
            Assert.Equal("Bench-lamp:mW/cm2 2.500e-03", rtgom.getcalfactor(5).Trim());

            g.set_factor_index(4);
            Assert.Equal("0\r", new core_class().usecalfactortemp(rtgom, g));
            Assert.Equal("mW/cm2", g.get_factor_units());
            double current = 0, light = 0;
            rtgom.getcurrent(ref current);
            rtgom.getlightlevel(ref light);
            Assert.InRange(light, current / 2.5e-3 * 0.9, current / 2.5e-3 * 1.1);

            MeterFixture.Click(form, "factor_delete_button_Click");
            Assert.Equal("-502\r", rtgom.getcalfactor(5));
            form.Close();
        }

        [Fact]
        public void Factor_saved_in_a_slot_without_units_after_a_slot_with_units_gets_no_units()
        {
            cal_factors form = new cal_factors();
            form.rtgom_c = rtgom;
            form.g = g;
            form.Show();
            UIRollerPicker factor_number = MeterFixture.Field<UIRollerPicker>(form, "factor_number_rp");
            factor_number.SelectedIndex = 4; // #5, empty
            factor_number.SelectedIndex = 0; // #1, in W/cm2
            factor_number.SelectedIndex = 4;
            MeterFixture.Field<UITextBox>(form, "factor_description_tb").Text = "Bench lamp";
            MeterFixture.Field<UITextBox>(form, "sensitivity_factor_tb").Text = "2.5e-3";
            MeterFixture.Click(form, "sensitivity_factor_button_Click");
            Assert.Equal("Bench-lamp 2.500e-03", rtgom.getcalfactor(5).Trim());

            MeterFixture.Click(form, "factor_delete_button_Click");
            form.Close();
        }

        [Fact]
        public void Friendly_name_is_set_and_names_the_device()
        {
            friendly_name form = new friendly_name();
            form.rtgom_c = rtgom;
            form.g = g;
            form.Show();
            MeterFixture.Field<UITextBox>(form, "friendly_name_tb").Text = "Bench-A";
            MeterFixture.Click(form, "friendly_name_button_Click");
            Assert.Equal("Friendly name successfully set.", MeterFixture.Field<UILabel>(form, "friendly_name_error_label").Text);

            List<string> names = new List<string>();
            md.get_friendly_names((int)friendly_name_type_class.type_friendly, ref names);
            Assert.Equal("Bench-A\r", names.Single());
            rtgom.setfriendlyname("NORRADOR-1");
            form.Close();
        }

        [Fact]
        public void Date_and_time_are_set_in_the_meter()
        {
            set_date_time form = new set_date_time();
            form.rtgom_c = rtgom;
            form.md_c = md;
            form.g = g;
            form.Show();
            MeterFixture.Field<UIDateTimeRoller>(form, "date_roller").Value = new DateTime(2030, 1, 2);
            MeterFixture.Field<UIDateTimeRoller>(form, "time_roller").Value = new DateTime(2016, 8, 25, 3, 4, 5);
            MeterFixture.Click(form, "date_time_set_button_Click");
            Assert.StartsWith("1/2/2030 3:4:", rtgom.getdatetime());
            Assert.False(form.Visible);
        }

        [Fact]
        public void Address_list_is_loaded_and_tested()
        {
            network_address form = new network_address();
            form.g = g;
            form.Show();
            DataGridView grid = MeterFixture.Field<DataGridView>(form, "network_connectivity_dgv");
            Assert.Equal("127.0.0.1", grid.Rows[0].Cells[(int)col_class.col_network_address].Value);
            Assert.Equal("2001", grid.Rows[0].Cells[(int)col_class.col_udp_port].Value);

            MeterFixture.Click(form, "network_connectivity_dgv_CellContentClick", new DataGridViewCellEventArgs((int)col_class.col_test_ip, 0));
            Assert.True(int.TryParse((string)grid.Rows[0].Cells[(int)col_class.col_ping_results].Value, out _));
            Assert.Equal("v2.10\r\n", grid.Rows[0].Cells[(int)col_class.col_fw_version_results].Value);

            form.Close(); // a user close saves the list
            List<string> ips = new List<string>(), ports = new List<string>();
            Assert.Equal(0, new core_class().read_network_address_file(g, ref ips, ref ports));
            Assert.Equal(new[] { "127.0.0.1" }, ips);
            Assert.Equal(new[] { "2001" }, ports);
        }

        [Fact]
        public void Sample_time_of_a_second_or_more_is_set_in_a_german_culture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("0\r", rtgom.setsampletimetemp(1500));
                Assert.Equal("1500", rtgom.getsampletime().Trim());
                g.set_sample_time_ms(2000);
                new core_class().setsampletimetemp(md, g);
                Assert.Equal("2000", rtgom.getsampletime().Trim());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Settings_are_saved_and_read_back()
        {
            g.set_sample_time_ms(1500);
            g.set_factor_index(1);
            g.set_y_axis_label_light_level("lux");
            config saved = new config { g = g };
            Assert.Equal(0, saved.write_software_configuration());

            globals_class read = MeterFixture.NewGlobals();
            config loaded = new config { g = read };
            Assert.Equal(0, loaded.read_software_configuration());
            Assert.Equal(1500, read.get_sample_time_ms());
            Assert.Equal(1, read.get_factor_index());
            Assert.Equal("lux", read.get_y_axis_label_light_level());
            Assert.Equal((int)transport_type_class.transport_network, loaded.get_transport_type());
        }

        [Fact]
        public void Settings_are_saved_and_read_back_in_a_german_culture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                g.set_sample_time_ms(1500);
                g.set_chart_datapoint_ms(2000);
                g.set_y_axis_minimum(5.5);
                Assert.Equal(0, new config { g = g }.write_software_configuration());

                globals_class read = MeterFixture.NewGlobals();
                Assert.Equal(0, new config { g = read }.read_software_configuration());
                Assert.Equal(1500, read.get_sample_time_ms());
                Assert.Equal(2000, read.get_chart_datapoint_ms());
                Assert.Equal(5.5, read.get_y_axis_minimum());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
