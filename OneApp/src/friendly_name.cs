/*
 * Shows the active device's friendly name and lets the user send a new one, reporting success or
 * failure in a status label. The device name and window position come from `g`, and the new name
 * goes through `rtgom_c`, so both must be assigned before the form is shown or used. Each time the
 * form becomes visible it reloads from `g`. Closing by the user only hides the form, so one
 * instance is reused.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Resco.UIElements;
using System.Windows.Forms.DataVisualization.Charting;
using Resco.UIElements.Controls;

namespace OneApp
{
    public class friendly_name : Form
    {
        private core_class core_c;

        /// <summary>
        /// Must be set before Set is clicked; the text returned by `setfriendlyname` decides which
        /// message is shown.
        /// </summary>
        public NORRADOR_Interface rtgom_c { set; get; }
        /// <summary>
        /// Read on every visibility change, including hiding, so it must be set before the form is
        /// first shown.
        /// </summary>
        public globals_class g { set; get; }

        public friendly_name()
        {
            InitializeComponent();
            core_c = new core_class();

        }

        /// <summary>
        /// Hides instead of closing, keeping this instance and its assigned properties for the next
        /// show.
        /// </summary>
        private void back_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {
            this.Hide();
        }

        private void friendly_name_button_Click(object sender, Resco.UIElements.UIMouseEventArgs e)
        {

            // The text box limits input to 30 characters.
            string rslt = rtgom_c.setfriendlyname(friendly_name_tb.Text);

            // Any result containing "Error" (case-sensitive) counts as failure; every other
            // string, including an empty one, is reported as success. The name label is not
            // updated here and shows the new name only after the form is shown again.
            if(rslt.Contains("Error") )
            {
                friendly_name_error_label.Text = "Error setting friendly name.";
                friendly_name_error_label.Visible = true;
                friendly_name_label.Refresh();
            }
            else
            {
                friendly_name_error_label.Text = "Friendly name successfully set.";
                friendly_name_error_label.Visible = true;
                friendly_name_label.Refresh();
            }
        }

        /// <summary>
        /// The status label is hidden so a message from an earlier visit does not linger.
        /// </summary>
        private void load_friendly_name_form_info()
        {
            friendly_name_label.Text = g.get_active_device_friendly_name();
            friendly_name_label.Refresh();
            friendly_name_tb.Text = g.get_active_device_friendly_name();
            friendly_name_tb.Refresh();
            friendly_name_error_label.Visible = false;

        }

        private void friendly_name_VisibleChanged(object sender, EventArgs e)
        {
            // Position is reapplied when the form hides as well as when it shows.
            this.Top = g.get_settings_top();
            this.Left = g.get_settings_left();

            if (this.Visible)
            {
                load_friendly_name_form_info();
            }
        }

        private void chart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes become hides; other close reasons let the form close and
            // be disposed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(friendly_name));
            this.uiElementPanelControl1 = new Resco.UIElements.Controls.UIElementPanelControl();
            this.back_button = new Resco.UIElements.UIButton();
            this.friendly_name_tb_label = new Resco.UIElements.UILabel();
            this.friendly_name_help_label = new Resco.UIElements.UILabel();
            this.friendly_name_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Resco.UIElements.UITextBoxButton();
            this.friendly_name_button = new Resco.UIElements.UIButton();
            this.friendly_name_error_label = new Resco.UIElements.UILabel();
            this.button_Del = new Resco.UIElements.UIButton();
            this.friendly_name_label = new Resco.UIElements.UILabel();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl1
            // 
            this.uiElementPanelControl1.BackColor = System.Drawing.SystemColors.Control;
            this.uiElementPanelControl1.Children.Add(this.back_button);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_tb_label);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_help_label);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_tb);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_button);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_error_label);
            this.uiElementPanelControl1.Children.Add(this.button_Del);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_label);
            this.uiElementPanelControl1.Location = new System.Drawing.Point(0, -4);
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new System.Drawing.Size(282, 580);
            this.uiElementPanelControl1.TabIndex = 1;
            // 
            // back_button
            // 
            this.back_button.BackColor = System.Drawing.Color.White;
            this.back_button.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.back_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.back_button.ForeColor = System.Drawing.Color.Blue;
            this.back_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 0, 6, 0, 0, 282, 44);
            this.back_button.Name = "back_button";
            this.back_button.TabIndex = 1;
            this.back_button.Text = "Close";
            this.back_button.Click += new Resco.UIElements.UIMouseEventHandler(this.back_button_Click);
            // 
            // friendly_name_tb_label
            // 
            this.friendly_name_tb_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_tb_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 95, 0, 0, 85, 15);
            this.friendly_name_tb_label.Name = "friendly_name_tb_label";
            this.friendly_name_tb_label.TabIndex = 3;
            this.friendly_name_tb_label.Text = "Friendly Name";
            // 
            // friendly_name_help_label
            // 
            this.friendly_name_help_label.AutoSize = false;
            this.friendly_name_help_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_help_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 159, 0, 0, 256, 125);
            this.friendly_name_help_label.Name = "friendly_name_help_label";
            this.friendly_name_help_label.TabIndex = 4;
            this.friendly_name_help_label.Text = resources.GetString("friendly_name_help_label.Text");
            // 
            // friendly_name_tb
            // 
            this.friendly_name_tb.Buttons.Add(this.uiTextBoxButton1);
            this.friendly_name_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 110, 0, 0, 200, 33);
            this.friendly_name_tb.MaxLength = 30;
            this.friendly_name_tb.Name = "friendly_name_tb";
            this.friendly_name_tb.RoundedCornerRadius = 3;
            this.friendly_name_tb.TabIndex = 16;
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Resco.UIElements.TextBoxAction.ClearText;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Resco.UIElements.StateIcon.CancelEntry;
            this.uiTextBoxButton1.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhenNonEmpty;
            // 
            // friendly_name_button
            // 
            this.friendly_name_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 214, 110, 0, 0, 61, 33);
            this.friendly_name_button.Name = "friendly_name_button";
            this.friendly_name_button.RoundedCornerRadius = 3;
            this.friendly_name_button.TabIndex = 21;
            this.friendly_name_button.Text = "Set";
            this.friendly_name_button.Click += new Resco.UIElements.UIMouseEventHandler(this.friendly_name_button_Click);
            // 
            // friendly_name_error_label
            // 
            this.friendly_name_error_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_error_label.ForeColor = System.Drawing.Color.Blue;
            this.friendly_name_error_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 289, 0, 0, 40, 15);
            this.friendly_name_error_label.Name = "friendly_name_error_label";
            this.friendly_name_error_label.TabIndex = 24;
            this.friendly_name_error_label.Text = "Error...";
            this.friendly_name_error_label.Visible = false;
            // 
            // button_Del
            // 
            this.button_Del.BackColor = System.Drawing.Color.Transparent;
            this.button_Del.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.button_Del.BorderThickness = 0;
            this.button_Del.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 179, 508, 0, 0, 96, 45);
            this.button_Del.Name = "button_Del";
            this.button_Del.TabIndex = 25;
            // 
            // friendly_name_label
            // 
            this.friendly_name_label.AutoSize = false;
            this.friendly_name_label.BackColor = System.Drawing.SystemColors.ControlDark;
            this.friendly_name_label.BorderThickness = 1;
            this.friendly_name_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_label.ForeColor = System.Drawing.Color.Navy;
            this.friendly_name_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 2, 51, 0, 0, 280, 27);
            this.friendly_name_label.Name = "friendly_name_label";
            this.friendly_name_label.TabIndex = 26;
            this.friendly_name_label.Text = "Friendly Name of Device";
            this.friendly_name_label.TextAlignment = Resco.Drawing.Alignment.MiddleCenter;
            // 
            // friendly_name
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 561);
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "friendly_name";
            this.Text = "Friendly Name";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.chart_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.friendly_name_VisibleChanged);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Resco.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
        private Resco.UIElements.UIButton back_button;
        private Resco.UIElements.UILabel friendly_name_tb_label;
        private Resco.UIElements.UILabel friendly_name_help_label;
        private Resco.UIElements.UITextBox friendly_name_tb;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton1;
        private Resco.UIElements.UIButton friendly_name_button;
        private Resco.UIElements.UILabel friendly_name_error_label;
        private Resco.UIElements.UIButton button_Del;
        private Resco.UIElements.UILabel friendly_name_label;
    }
}
