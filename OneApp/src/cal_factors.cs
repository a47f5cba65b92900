/*
 * Lets the user view and program numbered calibration factors on a connected device through
 * rtgom_c, with screen position, the device name, the chosen factor index and the super-user flag
 * kept in the shared g object. Each time the form becomes visible, load_cal_factor_form_info
 * resets the buttons and message, restores the factor index from g and calls load_cal_info, which
 * reads the factor's description, units and value through core_c and fills the fields. The three
 * Set buttons all go through send_setcalfactor_command with a type of 0, 1 or 2 that picks how the
 * factor value is derived, then send a setcalfactor command and reload the factor. Closing by the
 * user only hides the form, so the same instance is shown again later. g and rtgom_c must be
 * assigned before the form is first shown, because the visibility handler uses g without a null
 * check.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.NetworkInformation;

namespace OneApp
{
    public partial class cal_factors : Form
    {
        public NORRADOR_Interface rtgom_c { get; set; }
        private core_class core_c;
        /// <summary>
        /// True only while load_cal_info sets the factor picker itself, so
        /// factor_number_rp_SelectedIndexChanged does not reload the same factor a second time.
        /// </summary>
        private bool display_change_only;
        public globals_class g { get; set; }

        public cal_factors()
        {
            InitializeComponent();

           
            core_c = new core_class();
           
            display_change_only = false;


        }

        /// <summary>
        /// Records the return in g and hides rather than closes, so the form and its fields survive
        /// until the next showing.
        /// </summary>
        private void back_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
           
            g.set_back_from_cal_factors(true);
            this.Hide();
        }
        /// <summary>
        /// Acts only when the adjustment box holds exactly the literal below, leading space
        /// included; it then sets the super-user flag in g, clears the box and enables all four
        /// action buttons. Any other text does nothing.
        /// </summary>
        private void button_Del_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            if (factor_adjustment_tb.Text == " 777")
            {
                g.set_cal_factor_super_user(true);
                calibration_error_label.Text = "Super user mode enabled.";
                calibration_error_label.Visible = true;
                calibration_error_label.Refresh();
                factor_adjustment_tb.Text = "";
                factor_adjustment_tb.Refresh();
                factor_delete_button.Enabled = true;
                factor_adjustment_button.Enabled = true;
                sensitivity_factor_button.Enabled = true;
                resulting_light_level_button.Enabled = true;
            }
        }
        private void factor_delete_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            // The picker index is zero-based and factor numbers start at 1, so index 0 is factor
            // 1.
            int factor_no = this.factor_number_rp.SelectedIndex + 1;
            if ((factor_no == 1) && (g.get_cal_factor_super_user() == false))
            {
                calibration_error_label.Text = "Factor #1 reserved and cannot be cleared.";
                calibration_error_label.Visible = true;
                calibration_error_label.Refresh();
                return;
            }
            String response_string;
            response_string = rtgom_c.erasecalfactor(factor_no);
            if (response_string == "Error")
            {
                calibration_error_label.Text = "Error clearing factor.";
                calibration_error_label.Visible = true;
                calibration_error_label.Refresh();
                return;
            }
            // Reloads from the device so the fields show the factor's state after erasing.
            load_cal_info(factor_no);
            calibration_error_label.Text = "Factor #" + String.Format("{0}", factor_no) + " cleared.";
            calibration_error_label.Visible = true;
            calibration_error_label.Refresh();
        }
        /// <summary>
        /// Returns 1 when factor 1 is blocked, 2 when building the command throws, and 0 otherwise,
        /// including when the device rejects the command; that outcome is only shown in the message
        /// label.
        /// </summary>
        private int send_setcalfactor_command(int type)
        {
            String command_string = null;
            String factor_no_str = null;
            int factor_no;
            String description_str = null;
            String units_str = null;
            String factor_str = null;

            int factor_display_no = this.factor_number_rp.SelectedIndex + 1;
            // Without super-user mode, factor 1 can still be set when the device's reply for it is
            // exactly the literal below; any other reply blocks the change.
            if ((factor_display_no == 1) && (g.get_cal_factor_super_user() == false))
            {
                String reply;
                reply = rtgom_c.getcalfactor(1);
                if ((reply != "-502\r"))
                {
                    calibration_error_label.Text = "Factor #1 reserved and cannot be reset.";
                    calibration_error_label.Visible = true;
                    calibration_error_label.Refresh();
                    return 1;
                }
            }
            try
            {
                calibration_error_label.Text = "Configuring new factor...";
                calibration_error_label.Visible = true;

                factor_no = this.factor_number_rp.SelectedIndex + 1;
                factor_no_str = String.Format("{0}", factor_no);
                // Spaces become hyphens because the command is space-separated, e.g. "Lamp A"
                // becomes "Lamp-A"; an empty description is sent as "No-Desc".
                description_str = this.factor_description_tb.Text.Replace(" ", "-");
                if (description_str.Length == 0) description_str = "No-Desc";
                units_str = null;
                // Custom text takes priority; otherwise the picker text is used only past index 2,
                // so Custom and the two sort entries give empty units.
                if (this.custom_units_tb.Text == "")
                {
                    units_str = "";
                    if (this.factor_units_rp.SelectedIndex > 2)
                        units_str = this.factor_units_rp.Text.Replace(" ", "-");
                }
                else
                {
                    units_str = this.custom_units_tb.Text.Replace(" ", "-");
                } 

                // With units the field is "description:units", e.g. "Lamp-A:lux"; without them it
                // is the description alone.
                String conf = description_str;
                if (units_str.Length > 0)
                {
                    conf = description_str + ":" + units_str;
                }

                if(type==0)
                {
                    // Type 0 sends the typed sensitivity value directly, formatted by core_c to
                    // three places.
                    double fatorvalue = System.Convert.ToDouble(sensitivity_factor_tb.Text);
                    factor_str = core_c.get_scientific_notation(fatorvalue, 3);
                    command_string = "setcalfactor " + factor_no_str + " " + conf + " " + factor_str + " 1070";
                }
                if(type==1)
                {
                    // Type 1 averages 100 getcurrent readings and divides by the entered light
                    // level, e.g. an average of 2.0E-6 with 500 entered gives 4.0E-9. Double
                    // division by zero does not throw, so a zero entry does not reach the catch.
                    double resultinglight = System.Convert.ToDouble(resulting_light_level_tb.Text);

                    double resultintotal = 0;
                    for(int i=0;i<100;i++)
                    {
                        double resulting = 0;
                        rtgom_c.getcurrent(ref resulting);
                        resultintotal = resultintotal + resulting;
                    }

                    double finalresult = resultintotal / 100;

                    double calfactor = (double)finalresult / resultinglight;

                    factor_str = core_c.get_scientific_notation(calfactor, 3);
                    command_string = "setcalfactor " + factor_no_str + " " + conf + " " + factor_str + " 1070";
                }
                if(type==2)
                {
                    // Type 2 divides the sensitivity by the adjustment, e.g. 1.2 / 2 gives 0.6.
                    double factor_sensitivity = System.Convert.ToDouble(sensitivity_factor_tb.Text);
                    double factoradjust = System.Convert.ToDouble(factor_adjustment_tb.Text);
                    double factor = (double)factor_sensitivity / factoradjust;

                    factor_str = core_c.get_scientific_notation(factor, 3);
                    command_string = "setcalfactor " + factor_no_str + " " + conf + " " + factor_str + " 1070";
                }
                
                
            }
            catch
            {
                calibration_error_label.Text = "Error setting factor. Check all values.";
                calibration_error_label.Visible = true;
                calibration_error_label.Refresh();
                return 2;
            }

            Boolean error;
            error = false;
            string rtgresponse = rtgom_c.send_generic_rtgom_command(command_string);
            // Only a reply exactly equal to "0\r" counts as success.
            if (rtgresponse != "0\r") error = true;

            if (!error)
            {
                calibration_error_label.Text = "Successfully programmed new factor #" + factor_no_str;
            }
            else
            {
                calibration_error_label.Text = "Error setting factor. Check all values.";
            }
                
            calibration_error_label.Visible = true;
            calibration_error_label.Refresh();
            // Reloads even after a failure, so the fields show what the device now holds rather
            // than what was typed.
            load_cal_info(factor_no);
            return 0;
        }
        private void sensitivity_factor_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            send_setcalfactor_command(0);
           
        }
        private void resulting_light_level_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            send_setcalfactor_command(1);
        }
        private void factor_adjustment_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            send_setcalfactor_command(2);
        }
        

        private void factor_number_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when g is not yet assigned, e.g. if the picker raises this event during
            // designer setup before the caller sets g.
            if (g == null)
            {
                return;
            }
            if (display_change_only == true)
            {
                return;
            }
            int factor_no = this.factor_number_rp.SelectedIndex + 1;
            load_cal_info(factor_no);
        }
        /// <summary>
        /// Fills the fields from the device; the placeholders "Not-Defined" and "N/A" are shown as
        /// empty boxes.
        /// </summary>
        private void load_cal_info(int factor_no)
        {
            String cal_factor_description = null;
            String cal_factor_units = null;
            String cal_factor_factor = null;

            core_c.getcalfactor_details(rtgom_c, factor_no, ref cal_factor_description, ref cal_factor_units, ref cal_factor_factor);
            if (cal_factor_description == "Not-Defined")
            {
                this.factor_description_tb.Text = "";
            }
            else
            {
                this.factor_description_tb.Text = cal_factor_description;
            }
            Boolean found;
            found = false;
            int i;
            // The loop does not stop at a match, so with duplicate entries the last one wins.
            // Units missing from the list select Custom and go into the custom box.
            for(i=0;i<factor_units_rp.StringData.Length;i++)
            {
                if(factor_units_rp.StringData[i]==cal_factor_units)
                {
                    factor_units_rp.SelectedIndex = i;
                    custom_units_tb.Text = "";
                    found = true;
                }
            }
            if (!found)
            {
                factor_units_rp.SelectedIndex = 0;
                if (cal_factor_units == "N/A") this.custom_units_tb.Text = "";
                else this.custom_units_tb.Text = cal_factor_units;
            }

            if (cal_factor_factor == "N/A")
            {
                this.sensitivity_factor_tb.Text = "";
            }
            else
            {
                this.sensitivity_factor_tb.Text = cal_factor_factor;
            }
           
            // The adjustment and light-level boxes are cleared because they are one-off inputs,
            // not stored with the factor.
            this.factor_adjustment_tb.Text = "";
            this.factor_adjustment_tb.Refresh();
            this.resulting_light_level_tb.Text = "";
            this.resulting_light_level_tb.Refresh();
            // The flag keeps this programmatic selection from re-entering load_cal_info through
            // the picker's event.
            display_change_only = true;
            this.factor_number_rp.SelectedIndex = factor_no - 1;
            display_change_only = false;
            factor_units_rp.DropDownHeight = 300;
        }

        private void cal_factors_Load(object sender, EventArgs e)
        {

        }

        private void factor_units_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a listed unit clears custom text, because custom text would otherwise
            // override it when sending.
            if (this.factor_units_rp.SelectedIndex > 2)
            {
                this.custom_units_tb.Text = "";
            }
            // Indices 1 and 2 swap the list between alphabetical and another fixed order; the
            // first three entries keep their positions in both, so the index-greater-than-2 tests
            // elsewhere still hold.
            if (this.factor_units_rp.SelectedIndex == 1)
            {         
                factor_units_rp.StringData = new String[] { "Custom","[Sort Alpha]", "[Sort Common]","cd", "cd/m2", "eff-cd", "eff-W/cm2", "fc", "fL", "lm", "lm/cm2", "lm/cm2/sec", "lm/ft2", "lm/m2", "lux", "mol/cm2/sec", "mol/m2/sec", "Mphoton/cm2/s", "nit", "photon/cm2/sec", "umol/m2/sec", "W", "W/cm2", "W/cm2/nm", "W/cm2/nm/sr", "W/cm2/sr", "W/ft2", "W/m2", "W/m2/nm", "W/m2/sec", "W/sr" };
                factor_units_rp.Refresh();
            }
            if (this.factor_units_rp.SelectedIndex == 2)
            {
                factor_units_rp.StringData = new String[] { "Custom","[Sort Alpha]", "[Sort Common]","W/cm2","lm/ft2","lux","eff-W/cm2","W/m2","fL","W","lm","W/cm2/sr","cd/m2","W/cm2/nm","cd","umol/m2/sec","mol/m2/sec","W/sr","fc","W/m2/nm","eff-cd","nit","W/ft2","photon/cm2/sec","lm/cm2","W/cm2/nm/sr","lm/cm2/sec","Mphoton/cm2/s","lm/m2","W/m2/sec","mol/cm2/sec"};
                factor_units_rp.Refresh();
            }
        }
        private void load_cal_factor_form_info()
        {
            // Resets the form for a new showing: device name, hidden message, all buttons enabled
            // and the factor index restored from g.
            friendly_name_label.Text = g.get_active_device_friendly_name();
            friendly_name_label.Refresh();


            calibration_error_label.Visible = false;
            factor_delete_button.Enabled = true;
            factor_adjustment_button.Enabled = true;
            sensitivity_factor_button.Enabled = true;
            resulting_light_level_button.Enabled = true;
            this.factor_number_rp.SelectedIndex = g.get_factor_index();
            load_cal_info(this.factor_number_rp.SelectedIndex + 1);
        }

        private void cal_factors_VisibleChanged(object sender, EventArgs e)
        {
            // Position is taken from g on every visibility change, hiding included; the fields
            // reload only when the form becomes visible.
            this.Top = g.get_settings_top();
            this.Left = g.get_settings_left();
            if (this.Visible == true)
            {
                load_cal_factor_form_info();
            }
        }

        private void chart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and turned into a hide; other close reasons go ahead and
            // close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
