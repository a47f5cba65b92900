/*
 * The form edits the y-axis label and chooses between manual and automatic scaling with minimum
 * and maximum bounds. Each accepted choice is stored in the shared g object and flagged through
 * set_y_axis_changed. Showing the form raises VisibleChanged, which positions it from g's settings
 * coordinates and refills the pickers and text boxes from g. The two pickers save as soon as their
 * selection changes, while a bound is saved only by its Set button, after parsing and a check
 * against the other stored bound. One label, error_label, reports both failures and confirmations.
 */
namespace OneApp
{
    using Resco.UIElements;
    using Resco.UIElements.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Settings window for the y-axis label and scaling. Closing it only hides it, so one instance
    /// is reused and reloaded from g each time it is shown.
    /// </summary>
    public class y_axis_settings : Form
    {
        private core_class core_c;
        /// <summary>
        /// Set back to false at the end of load_y_axis_form_info and set to true nowhere else, so
        /// later reloads run the picker handlers normally.
        /// </summary>
        private bool display_change_only;
        private IContainer components;
        private UIButton back_button;
        private UIButton button_Del;
        private UILabel error_label;
        /// <summary>
        /// Must be assigned before the form is first shown, because VisibleChanged reads it without
        /// a null check, unlike the picker handlers.
        /// </summary>
        public globals_class g { get; set; }
        private UILabel label1;
        private UILabel label2;
        private UILabel label3;
        private UILabel label4;
        private UILabel label5;
        private UILabel label6;
        private UITextBox minimum_textbox;
        private UITextBox maximum_textbox;
        private UIElementPanelControl panel;
        private UIPanel panel19;
        private UIPanel panel21;
        private UIButton set_maximum_button;
        private UIButton set_minimum_button;
        private UITextBoxButton uiTextBoxButton1;
        private UITextBoxButton uiTextBoxButton3;
        private UIRollerPicker y_axis_label_rp;
        private UIRollerPicker y_axis_scale_type_rp;

        public y_axis_settings()
        {
            // Stays true until the first load has finished, so picker changes made by
            // InitializeComponent and by the load are not written back to g or flagged as changes.
            this.display_change_only = true;
            this.InitializeComponent();
            // Used here only to format the stored bounds for display.
            this.core_c = new core_class();
        }

        private void back_button_Click(object sender, UIMouseEventArgs e)
        {
            // Hides the form, as a user close does, so this instance can be shown again.
            base.Hide();
        }

        private void load_y_axis_form_info()
        {
            // Clears any message left from the previous visit; the text argument is ignored when
            // hiding.
            this.update_error_message(false, "Error...");
            this.y_axis_label_rp.Text = this.g.get_y_axis_label_light_level();
            // Index 0 is Manual and index 1 is Automatic, following the order of StringData set in
            // InitializeComponent.
            if (this.g.get_y_axis_scale_manual())
            {
                this.y_axis_scale_type_rp.SelectedIndex = 0;
            }
            else
            {
                this.y_axis_scale_type_rp.SelectedIndex = 1;
            }
            this.minimum_textbox.Text = this.core_c.get_formated_number(this.g.get_y_axis_minimum(), this.g.get_use_scientific_notation(), this.g.get_sig_figs());
            this.maximum_textbox.Text = this.core_c.get_formated_number(this.g.get_y_axis_maximum(), this.g.get_use_scientific_notation(), this.g.get_sig_figs());
            // Write-back is enabled only after every control has been filled.
            this.display_change_only = false;
        }

        private void y_axis_settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A user close is turned into a hide so the form can be shown again; other close
                // reasons are left to proceed.
                e.Cancel = true;
                base.Hide();
            }
        }

        private void y_axis_settings_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on both show and hide, so g must be set before the form first becomes visible.
            base.Top = this.g.get_settings_top();
            base.Left = this.g.get_settings_left();
            // The position is applied before this test, so hiding the form also reads g.
            if (base.Visible)
            {
                this.load_y_axis_form_info();
            }
        }

        private void update_error_message(bool show_error, string msg)
        {
            if (show_error)
            {
                this.error_label.Visible = true;
                this.error_label.Text = msg;
            }
            else
            {
                this.error_label.Visible = false;
            }
            // Repaints at once, so the message appears before the handler returns.
            this.error_label.Refresh();
        }

        private void y_axis_scale_type_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.g != null) && !this.display_change_only)
            {
                int selectedIndex = this.y_axis_scale_type_rp.SelectedIndex;
                // Manual scaling is refused while the stored minimum is not below the stored
                // maximum. Resetting to Automatic raises this handler again with index 1, which
                // saves automatic scaling.
                if ((selectedIndex == 0) && (this.g.get_y_axis_minimum() >= this.g.get_y_axis_maximum()))
                {
                    this.update_error_message(true, "Maximum must be greater than Minimum");
                    // The nested call takes the index-1 branch, which does not touch error_label,
                    // so the error stays visible.
                    this.y_axis_scale_type_rp.SelectedIndex = 1;
                }
                else
                {
                    this.g.set_y_axis_scale_manual(selectedIndex == 0);
                    // Every accepted change raises the flag; nothing in this form clears it.
                    this.g.set_y_axis_changed(true);
                }
            }
        }

        private void y_axis_label_rp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.g != null) && !this.display_change_only)
            {
                // Stores the picker's displayed unit string, not its index.
                this.g.set_y_axis_label_light_level(this.y_axis_label_rp.Text);
                this.g.set_y_axis_changed(true);
            }
        }

        private void set_maximum_button_Click(object sender, UIMouseEventArgs e)
        {
            // Clears the earlier message first, so only the outcome of this press is shown.
            this.update_error_message(false, "");
            double maximum = 0.0;
            try
            {
                // Empty or non-numeric text throws here and is reported without changing the
                // stored maximum.
                maximum = Convert.ToDouble(this.maximum_textbox.Text);
            }
            catch
            {
                this.update_error_message(true, "Error with Maximum value.");
                return;
            }
            // Checked against the stored minimum, not the minimum text box; with a stored minimum
            // of 10, entering 10 is rejected and 10.5 is accepted.
            if (this.g.get_y_axis_minimum() >= maximum)
            {
                this.update_error_message(true, "Maximum must be greater than Minimum");
            }
            else
            {
                this.g.set_y_axis_maximum(maximum);
                this.g.set_y_axis_changed(true);
                // A success goes through the same label with show_error true, so error_label shows
                // confirmations as well as errors.
                this.update_error_message(true, "Maximum value set");
            }
        }

        private void set_minimum_button_Click(object sender, UIMouseEventArgs e)
        {
            this.update_error_message(false, "");
            double minimum = 0.0;
            try
            {
                minimum = Convert.ToDouble(this.minimum_textbox.Text);
            }
            catch
            {
                this.update_error_message(true, "Error with Minimum value.");
                return;
            }
            // The same rule from the other side: the new minimum must stay below the stored
            // maximum.
            if (minimum >= this.g.get_y_axis_maximum())
            {
                this.update_error_message(true, "Maximum must be greater than Minimum");
            }
            else
            {
                // Only the stored bound changes; the scale type picker keeps its current
                // selection.
                this.g.set_y_axis_minimum(minimum);
                this.g.set_y_axis_changed(true);
                this.update_error_message(true, "Minimum value set");
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Because display_change_only is still true here, the picker Text
        /// values set below are not written back to g. uiTextBoxButton1 and uiTextBoxButton3 are
        /// clear buttons, shown only while the minimum and maximum boxes are being edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new UIElementPanelControl();
            this.back_button = new UIButton();
            this.label5 = new UILabel();
            this.error_label = new UILabel();
            this.button_Del = new UIButton();
            this.panel21 = new UIPanel();
            this.label6 = new UILabel();
            this.y_axis_label_rp = new UIRollerPicker();
            this.panel19 = new UIPanel();
            this.label1 = new UILabel();
            this.y_axis_scale_type_rp = new UIRollerPicker();
            this.label2 = new UILabel();
            this.label3 = new UILabel();
            this.label4 = new UILabel();
            this.minimum_textbox = new UITextBox();
            this.maximum_textbox = new UITextBox();
            this.set_minimum_button = new UIButton();
            this.set_maximum_button = new UIButton();
            this.uiTextBoxButton3 = new UITextBoxButton();
            this.uiTextBoxButton1 = new UITextBoxButton();
            this.panel.SuspendElementLayout();
            base.SuspendLayout();
            this.panel.BackColor = SystemColors.Control;
            this.panel.Children.Add(this.back_button);
            this.panel.Children.Add(this.label5);
            this.panel.Children.Add(this.error_label);
            this.panel.Children.Add(this.button_Del);
            this.panel.Children.Add(this.panel21);
            this.panel.Children.Add(this.panel19);
            this.panel.Location = new System.Drawing.Point(0, -7);
            this.panel.Name = "uiElementPanelControl1";
            this.panel.Size = new System.Drawing.Size(0x11a, 580);
            this.panel.TabIndex = 2;
            this.back_button.BackColor = Color.White;
            this.back_button.BackgroundGradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.back_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.back_button.ForeColor = Color.Blue;
            this.back_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 9, 0, 0, 0x11a, 0x2c);
            this.back_button.Name = "back_button";
            this.back_button.TabIndex = 1;
            this.back_button.Text = "Close";
            this.back_button.Click += new UIMouseEventHandler(this.back_button_Click);
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 5, 0x6b, 0, 0, 0x84, 13);
            this.label5.Name = "y_axis_asterisk_label";
            this.label5.TabIndex = 3;
            this.label5.Text = "*Applies only to Light Level";
            this.error_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.error_label.ForeColor = Color.Blue;
            this.error_label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 10, 0x124, 0, 0, 40, 15);
            this.error_label.Name = "error_label";
            this.error_label.TabIndex = 24;
            this.error_label.Text = "Error...";
            this.error_label.Visible = false;
            this.button_Del.BackColor = Color.Transparent;
            this.button_Del.BackgroundGradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.button_Del.BorderThickness = 0;
            this.button_Del.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0xb3, 0x1ff, 0, 0, 0x60, 0x2d);
            this.button_Del.Name = "button_Del";
            this.button_Del.TabIndex = 0x19;
            this.panel21.BackColor = Color.White;
            this.panel21.Children.Add(this.label6);
            this.panel21.Children.Add(this.y_axis_label_rp);
            this.panel21.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 5, 0x42, 0, 0, 270, 40);
            this.panel21.Name = "uiPanel21";
            this.panel21.TabIndex = 10;
            this.label6.Font = new System.Drawing.Font("Tahoma", 11f);
            this.label6.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 8, 11, 0, 0, 0x57, 0x12);
            this.label6.Name = "uiLabel20";
            this.label6.Text = "Y-Axis Label*";
            this.y_axis_label_rp.BackColor = SystemColors.ControlLightLight;
            this.y_axis_label_rp.Font = new System.Drawing.Font("Tahoma", 12f);
            this.y_axis_label_rp.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0x74, 6, 0, 0, 0x93, 0x1c);
            this.y_axis_label_rp.Name = "y_axis_label_rp";
            this.y_axis_label_rp.RoundedCornerRadius = 3;
            this.y_axis_label_rp.StringData = new string[] { "Light Level", "[Cal Factor]", "cd", "cd/m2", "eff-cd", "eff-W/cm2", "fc", "fL", "lm", "lm/cm2", "lm/cm2/sec", "lm/ft2", "lm/m2", "lux", "mol/cm2/sec", "mol/m2/sec", "Mphoton/cm2/s", "nit", "photon/cm2/sec", "umol/m2/sec", "W", "W/cm2", "W/cm2/nm", "W/cm2/nm/sr", "W/cm2/sr", "W/ft2", "W/m2", "W/m2/nm", "W/m2/sec", "W/sr" };
            this.y_axis_label_rp.TabIndex = 1;
            this.y_axis_label_rp.Text = "Light Level";
            this.y_axis_label_rp.TextAlignment = Resco.Drawing.Alignment.Center;
            this.y_axis_label_rp.SelectedIndexChanged += new EventHandler(this.y_axis_label_rp_SelectedIndexChanged);
            this.panel19.BackColor = Color.White;
            this.panel19.Children.Add(this.label1);
            this.panel19.Children.Add(this.y_axis_scale_type_rp);
            this.panel19.Children.Add(this.label2);
            this.panel19.Children.Add(this.label3);
            this.panel19.Children.Add(this.label4);
            this.panel19.Children.Add(this.minimum_textbox);
            this.panel19.Children.Add(this.maximum_textbox);
            this.panel19.Children.Add(this.set_minimum_button);
            this.panel19.Children.Add(this.set_maximum_button);
            this.panel19.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 0x86, 0, 0, 0x10e, 0x86);
            this.panel19.Name = "uiPanel19";
            this.panel19.TabIndex = 6;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11f);
            this.label1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 13, 10, 0, 0, 90, 0x12);
            this.label1.Name = "uiLabel1";
            this.label1.Text = "Y-Axis Scaling";
            this.y_axis_scale_type_rp.BackColor = SystemColors.ControlLightLight;
            this.y_axis_scale_type_rp.Font = new System.Drawing.Font("Tahoma", 12f);
            this.y_axis_scale_type_rp.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0x75, 10, 0, 0, 0x91, 0x1b);
            this.y_axis_scale_type_rp.Name = "y_axis_scale_type_rp";
            this.y_axis_scale_type_rp.RoundedCornerRadius = 3;
            this.y_axis_scale_type_rp.StringData = new string[] { "Manual", "Automatic" };
            this.y_axis_scale_type_rp.TabIndex = 1;
            this.y_axis_scale_type_rp.Text = "Automatic";
            this.y_axis_scale_type_rp.TextAlignment = Resco.Drawing.Alignment.Center;
            this.y_axis_scale_type_rp.SelectedIndexChanged += new EventHandler(this.y_axis_scale_type_rp_SelectedIndexChanged);
            this.label2.Font = new System.Drawing.Font("Tahoma", 11f);
            this.label2.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 13, 0x2f, 0, 0, 0x55, 0x12);
            this.label2.Name = "uiLabel2";
            this.label2.Text = "Manual Scale";
            this.label3.Font = new System.Drawing.Font("Tahoma", 11f);
            this.label3.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0x25, 70, 0, 0, 0x3b, 0x12);
            this.label3.Name = "uiLabel3";
            this.label3.Text = "Minimum";
            this.label4.Font = new System.Drawing.Font("Tahoma", 11f);
            this.label4.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0x25, 0x65, 0, 0, 0x3f, 0x12);
            this.label4.Name = "uiLabel4";
            this.label4.Text = "Maximum";
            this.minimum_textbox.Buttons.Add(this.uiTextBoxButton1);
            this.minimum_textbox.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 117, 65, 0, 0, 100, 26);
            this.minimum_textbox.Name = "manual_scale_minimum_tb";
            this.minimum_textbox.RoundedCornerRadius = 3;
            this.maximum_textbox.Buttons.Add(this.uiTextBoxButton3);
            this.maximum_textbox.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 117, 97, 0, 0, 100, 26);
            this.maximum_textbox.Name = "manual_scale_maximum_tb";
            this.maximum_textbox.RoundedCornerRadius = 3;
            this.set_minimum_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 220, 0x41, 0, 0, 0x30, 0x1a);
            this.set_minimum_button.Name = "set_minimum_button";
            this.set_minimum_button.RoundedCornerRadius = 3;
            this.set_minimum_button.TabIndex = 0x15;
            this.set_minimum_button.Text = "Set";
            this.set_minimum_button.Click += new UIMouseEventHandler(this.set_minimum_button_Click);
            this.set_maximum_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Bottom, 220, 0x61, 0, 0x0b, 0x30, 0x1a);
            this.set_maximum_button.Name = "set_maximum_button";
            this.set_maximum_button.RoundedCornerRadius = 3;
            this.set_maximum_button.TabIndex = 0x15;
            this.set_maximum_button.Text = "Set";
            this.set_maximum_button.Click += new UIMouseEventHandler(this.set_maximum_button_Click);
            this.uiTextBoxButton3.Action = TextBoxAction.Clear;
            this.uiTextBoxButton3.BackColor = Color.Transparent;
            this.uiTextBoxButton3.BackgroundGradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton3.BorderThickness = 0;
            this.uiTextBoxButton3.HorizontalAlignment = HAlignment.Right;
            this.uiTextBoxButton3.Name = "uiTextBoxButton3";
            this.uiTextBoxButton3.PressedBackground.Gradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton3.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton3.StateIcon = StateIcon.Clear;
            this.uiTextBoxButton3.VisibleMode = UITextBoxButtonVisibleMode.WhileEditing;
            this.uiTextBoxButton1.Action = TextBoxAction.Clear;
            this.uiTextBoxButton1.BackColor = Color.Transparent;
            this.uiTextBoxButton1.BackgroundGradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.Gradient = new Resco.Drawing.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = StateIcon.Clear;
            this.uiTextBoxButton1.VisibleMode = UITextBoxButtonVisibleMode.WhileEditing;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x11a, 0x231);
            base.Controls.Add(this.panel);
            base.Name = "y_axis_settings";
            this.Text = "Y-Axis Settings";
            base.FormClosing += new FormClosingEventHandler(this.y_axis_settings_FormClosing);
            base.VisibleChanged += new EventHandler(this.y_axis_settings_VisibleChanged);
            this.panel.ResumeElementLayout(false);
            base.ResumeLayout(false);
        }
    }
}
