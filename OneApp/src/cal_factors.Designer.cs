namespace OneApp
{
    partial class cal_factors
    {
        private System.ComponentModel.IContainer components = null;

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
            this.uiElementPanelControl1 = new Resco.UIElements.Controls.UIElementPanelControl();
            this.back_button = new Resco.UIElements.UIButton();
            this.factor_number_label = new Resco.UIElements.UILabel();
            this.factor_description_label = new Resco.UIElements.UILabel();
            this.factor_units_label = new Resco.UIElements.UILabel();
            this.custom_units_label = new Resco.UIElements.UILabel();
            this.sensitivity_factor_label = new Resco.UIElements.UILabel();
            this.resulting_light_level_label = new Resco.UIElements.UILabel();
            this.factor_adjustment_label = new Resco.UIElements.UILabel();
            this.factor_number_rp = new Resco.UIElements.UIRollerPicker();
            this.factor_delete_button = new Resco.UIElements.UIButton();
            this.factor_description_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Resco.UIElements.UITextBoxButton();
            this.custom_units_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton2 = new Resco.UIElements.UITextBoxButton();
            this.sensitivity_factor_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton3 = new Resco.UIElements.UITextBoxButton();
            this.resulting_light_level_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton4 = new Resco.UIElements.UITextBoxButton();
            this.factor_adjustment_tb = new Resco.UIElements.UITextBox();
            this.uiTextBoxButton5 = new Resco.UIElements.UITextBoxButton();
            this.sensitivity_factor_button = new Resco.UIElements.UIButton();
            this.resulting_light_level_button = new Resco.UIElements.UIButton();
            this.factor_adjustment_button = new Resco.UIElements.UIButton();
            this.factor_units_rp = new Resco.UIElements.UIRollerPicker();
            this.calibration_error_label = new Resco.UIElements.UILabel();
            this.button_Del = new Resco.UIElements.UIButton();
            this.friendly_name_label = new Resco.UIElements.UILabel();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl1
            // 
            this.uiElementPanelControl1.BackColor = System.Drawing.SystemColors.Control;
            this.uiElementPanelControl1.Children.Add(this.back_button);
            this.uiElementPanelControl1.Children.Add(this.factor_number_label);
            this.uiElementPanelControl1.Children.Add(this.factor_description_label);
            this.uiElementPanelControl1.Children.Add(this.factor_units_label);
            this.uiElementPanelControl1.Children.Add(this.custom_units_label);
            this.uiElementPanelControl1.Children.Add(this.sensitivity_factor_label);
            this.uiElementPanelControl1.Children.Add(this.resulting_light_level_label);
            this.uiElementPanelControl1.Children.Add(this.factor_adjustment_label);
            this.uiElementPanelControl1.Children.Add(this.factor_number_rp);
            this.uiElementPanelControl1.Children.Add(this.factor_delete_button);
            this.uiElementPanelControl1.Children.Add(this.factor_description_tb);
            this.uiElementPanelControl1.Children.Add(this.custom_units_tb);
            this.uiElementPanelControl1.Children.Add(this.sensitivity_factor_tb);
            this.uiElementPanelControl1.Children.Add(this.resulting_light_level_tb);
            this.uiElementPanelControl1.Children.Add(this.factor_adjustment_tb);
            this.uiElementPanelControl1.Children.Add(this.sensitivity_factor_button);
            this.uiElementPanelControl1.Children.Add(this.resulting_light_level_button);
            this.uiElementPanelControl1.Children.Add(this.factor_adjustment_button);
            this.uiElementPanelControl1.Children.Add(this.factor_units_rp);
            this.uiElementPanelControl1.Children.Add(this.calibration_error_label);
            this.uiElementPanelControl1.Children.Add(this.button_Del);
            this.uiElementPanelControl1.Children.Add(this.friendly_name_label);
            this.uiElementPanelControl1.Location = new System.Drawing.Point(1, 0);
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new System.Drawing.Size(282, 580);
            // 
            // back_button
            // 
            this.back_button.BackColor = System.Drawing.Color.White;
            this.back_button.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.back_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.back_button.ForeColor = System.Drawing.Color.Blue;
            this.back_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 0, 0, 0, 0, 282, 44);
            this.back_button.Name = "back_button";
            this.back_button.TabIndex = 1;
            this.back_button.Text = "Close";
            this.back_button.Click += new Resco.UIElements.UIMouseEventHandler(this.back_button_Click);
            // 
            // factor_number_label
            // 
            this.factor_number_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_number_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 78, 0, 0, 87, 15);
            this.factor_number_label.Name = "factor_number_label";
            this.factor_number_label.TabIndex = 2;
            this.factor_number_label.Text = "Factor Number";
            // 
            // factor_description_label
            // 
            this.factor_description_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_description_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 133, 0, 0, 123, 15);
            this.factor_description_label.Name = "factor_description_label";
            this.factor_description_label.TabIndex = 3;
            this.factor_description_label.Text = "Description (optional)";
            // 
            // factor_units_label
            // 
            this.factor_units_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_units_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 190, 0, 0, 70, 15);
            this.factor_units_label.Name = "factor_units_label";
            this.factor_units_label.TabIndex = 4;
            this.factor_units_label.Text = "Select Units";
            // 
            // custom_units_label
            // 
            this.custom_units_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.custom_units_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 8, 253, 0, 0, 136, 15);
            this.custom_units_label.Name = "custom_units_label";
            this.custom_units_label.TabIndex = 5;
            this.custom_units_label.Text = "Custom Units (optional)";
            // 
            // sensitivity_factor_label
            // 
            this.sensitivity_factor_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sensitivity_factor_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 307, 0, 0, 100, 15);
            this.sensitivity_factor_label.Name = "sensitivity_factor_label";
            this.sensitivity_factor_label.TabIndex = 6;
            this.sensitivity_factor_label.Text = "Sensitivity Factor";
            // 
            // resulting_light_level_label
            // 
            this.resulting_light_level_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resulting_light_level_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 363, 0, 0, 121, 15);
            this.resulting_light_level_label.Name = "resulting_light_level_label";
            this.resulting_light_level_label.TabIndex = 7;
            this.resulting_light_level_label.Text = "Resulting Light Level";
            // 
            // factor_adjustment_label
            // 
            this.factor_adjustment_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_adjustment_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 423, 0, 0, 106, 15);
            this.factor_adjustment_label.Name = "factor_adjustment_label";
            this.factor_adjustment_label.TabIndex = 8;
            this.factor_adjustment_label.Text = "Factor Adjustment";
            // 
            // factor_number_rp
            // 
            this.factor_number_rp.Font = new System.Drawing.Font("Tahoma", 12F);
            this.factor_number_rp.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 93, 0, 0, 199, 33);
            this.factor_number_rp.Name = "factor_number_rp";
            this.factor_number_rp.RoundedCornerRadius = 3;
            this.factor_number_rp.StringData = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "10",
        "11",
        "12",
        "13",
        "14",
        "15",
        "16",
        "17",
        "18",
        "19",
        "20"};
            this.factor_number_rp.TabIndex = 14;
            this.factor_number_rp.Text = "1";
            this.factor_number_rp.SelectedIndexChanged += new System.EventHandler(this.factor_number_rp_SelectedIndexChanged);
            // 
            // factor_delete_button
            // 
            this.factor_delete_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 214, 93, 0, 0, 61, 33);
            this.factor_delete_button.Name = "factor_delete_button";
            this.factor_delete_button.RoundedCornerRadius = 3;
            this.factor_delete_button.TabIndex = 15;
            this.factor_delete_button.Text = "Clear";
            this.factor_delete_button.Click += new Resco.UIElements.UIMouseEventHandler(this.factor_delete_button_Click);
            // 
            // factor_description_tb
            // 
            this.factor_description_tb.Buttons.Add(this.uiTextBoxButton1);
            this.factor_description_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_description_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 149, 0, 0, 266, 37);
            this.factor_description_tb.MaxLength = 30;
            this.factor_description_tb.Name = "factor_description_tb";
            this.factor_description_tb.RoundedCornerRadius = 3;
            this.factor_description_tb.TabIndex = 16;
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Resco.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Resco.UIElements.StateIcon.Clear;
            this.uiTextBoxButton1.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // custom_units_tb
            // 
            this.custom_units_tb.Buttons.Add(this.uiTextBoxButton2);
            this.custom_units_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.custom_units_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 268, 0, 0, 266, 33);
            this.custom_units_tb.MaxLength = 30;
            this.custom_units_tb.Name = "custom_units_tb";
            this.custom_units_tb.RoundedCornerRadius = 3;
            this.custom_units_tb.TabIndex = 17;
            // 
            // uiTextBoxButton2
            // 
            this.uiTextBoxButton2.Action = Resco.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton2.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton2.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton2.BorderThickness = 0;
            this.uiTextBoxButton2.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton2.Name = "uiTextBoxButton2";
            this.uiTextBoxButton2.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton2.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton2.StateIcon = Resco.UIElements.StateIcon.Clear;
            this.uiTextBoxButton2.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // sensitivity_factor_tb
            // 
            this.sensitivity_factor_tb.Buttons.Add(this.uiTextBoxButton3);
            this.sensitivity_factor_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sensitivity_factor_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 322, 0, 0, 200, 33);
            this.sensitivity_factor_tb.Name = "sensitivity_factor_tb";
            this.sensitivity_factor_tb.RoundedCornerRadius = 3;
            this.sensitivity_factor_tb.TabIndex = 18;
            // 
            // uiTextBoxButton3
            // 
            this.uiTextBoxButton3.Action = Resco.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton3.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton3.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton3.BorderThickness = 0;
            this.uiTextBoxButton3.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton3.Name = "uiTextBoxButton3";
            this.uiTextBoxButton3.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton3.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton3.StateIcon = Resco.UIElements.StateIcon.Clear;
            this.uiTextBoxButton3.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // resulting_light_level_tb
            // 
            this.resulting_light_level_tb.Buttons.Add(this.uiTextBoxButton4);
            this.resulting_light_level_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resulting_light_level_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 378, 0, 0, 200, 33);
            this.resulting_light_level_tb.Name = "resulting_light_level_tb";
            this.resulting_light_level_tb.RoundedCornerRadius = 3;
            this.resulting_light_level_tb.TabIndex = 19;
            // 
            // uiTextBoxButton4
            // 
            this.uiTextBoxButton4.Action = Resco.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton4.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton4.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton4.BorderThickness = 0;
            this.uiTextBoxButton4.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton4.Name = "uiTextBoxButton4";
            this.uiTextBoxButton4.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton4.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton4.StateIcon = Resco.UIElements.StateIcon.Clear;
            this.uiTextBoxButton4.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // factor_adjustment_tb
            // 
            this.factor_adjustment_tb.Buttons.Add(this.uiTextBoxButton5);
            this.factor_adjustment_tb.DefaultTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factor_adjustment_tb.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 438, 0, 0, 200, 33);
            this.factor_adjustment_tb.Name = "factor_adjustment_tb";
            this.factor_adjustment_tb.RoundedCornerRadius = 3;
            this.factor_adjustment_tb.TabIndex = 20;
            // 
            // uiTextBoxButton5
            // 
            this.uiTextBoxButton5.Action = Resco.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton5.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton5.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton5.BorderThickness = 0;
            this.uiTextBoxButton5.HorizontalAlignment = Resco.UIElements.HAlignment.Right;
            this.uiTextBoxButton5.Name = "uiTextBoxButton5";
            this.uiTextBoxButton5.PressedBackground.Gradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.uiTextBoxButton5.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton5.StateIcon = Resco.UIElements.StateIcon.Clear;
            this.uiTextBoxButton5.VisibleMode = Resco.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // sensitivity_factor_button
            // 
            this.sensitivity_factor_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 214, 322, 0, 0, 61, 33);
            this.sensitivity_factor_button.Name = "sensitivity_factor_button";
            this.sensitivity_factor_button.RoundedCornerRadius = 3;
            this.sensitivity_factor_button.TabIndex = 21;
            this.sensitivity_factor_button.Text = "Set";
            this.sensitivity_factor_button.Click += new Resco.UIElements.UIMouseEventHandler(this.sensitivity_factor_button_Click);
            // 
            // resulting_light_level_button
            // 
            this.resulting_light_level_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 214, 378, 0, 0, 61, 33);
            this.resulting_light_level_button.Name = "resulting_light_level_button";
            this.resulting_light_level_button.RoundedCornerRadius = 3;
            this.resulting_light_level_button.TabIndex = 22;
            this.resulting_light_level_button.Text = "Set";
            this.resulting_light_level_button.Click += new Resco.UIElements.UIMouseEventHandler(this.resulting_light_level_button_Click);
            // 
            // factor_adjustment_button
            // 
            this.factor_adjustment_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 214, 438, 0, 0, 61, 33);
            this.factor_adjustment_button.Name = "factor_adjustment_button";
            this.factor_adjustment_button.RoundedCornerRadius = 3;
            this.factor_adjustment_button.TabIndex = 23;
            this.factor_adjustment_button.Text = "Set";
            this.factor_adjustment_button.Click += new Resco.UIElements.UIMouseEventHandler(this.factor_adjustment_button_Click);
            // 
            // factor_units_rp
            // 
            this.factor_units_rp.DropDownHeight = 300;
            this.factor_units_rp.DropDownWidth = 200;
            this.factor_units_rp.Font = new System.Drawing.Font("Tahoma", 12F);
            this.factor_units_rp.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 9, 205, 0, 0, 266, 37);
            this.factor_units_rp.Name = "factor_units_rp";
            this.factor_units_rp.RoundedCornerRadius = 3;
            this.factor_units_rp.StringData = new string[] {
        "Custom",
        "[Sort Alpha]",
        "[Sort Common]",
        "cd",
        "cd/m2",
        "eff-cd",
        "eff-W/cm2",
        "fc",
        "fL",
        "lm",
        "lm/cm2",
        "lm/cm2/sec",
        "lm/ft2",
        "lm/m2",
        "lux",
        "mol/cm2/sec",
        "mol/m2/sec",
        "Mphoton/cm2/s",
        "nit",
        "photon/cm2/sec",
        "umol/m2/sec",
        "W",
        "W/cm2",
        "W/cm2/nm",
        "W/cm2/nm/sr",
        "W/cm2/sr",
        "W/ft2",
        "W/m2",
        "W/m2/nm",
        "W/m2/sec",
        "W/sr"};
            this.factor_units_rp.TabIndex = 18;
            this.factor_units_rp.Text = "Custom";
            this.factor_units_rp.TextAlignment = Resco.Drawing.Alignment.TopLeft;
            this.factor_units_rp.SelectedIndexChanged += new System.EventHandler(this.factor_units_rp_SelectedIndexChanged);
            // 
            // calibration_error_label
            // 
            this.calibration_error_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calibration_error_label.ForeColor = System.Drawing.Color.Blue;
            this.calibration_error_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 10, 479, 0, 0, 40, 15);
            this.calibration_error_label.Name = "calibration_error_label";
            this.calibration_error_label.TabIndex = 24;
            this.calibration_error_label.Text = "Error...";
            this.calibration_error_label.Visible = false;
            // 
            // button_Del
            // 
            this.button_Del.BackColor = System.Drawing.Color.Transparent;
            this.button_Del.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.button_Del.BorderThickness = 0;
            this.button_Del.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 179, 502, 0, 0, 96, 45);
            this.button_Del.Name = "button_Del";
            this.button_Del.TabIndex = 25;
            this.button_Del.Click += new Resco.UIElements.UIMouseEventHandler(this.button_Del_Click);
            // 
            // friendly_name_label
            // 
            this.friendly_name_label.AutoSize = false;
            this.friendly_name_label.BackColor = System.Drawing.SystemColors.ControlDark;
            this.friendly_name_label.BorderThickness = 1;
            this.friendly_name_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.friendly_name_label.ForeColor = System.Drawing.Color.Navy;
            this.friendly_name_label.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 2, 45, 0, 0, 280, 27);
            this.friendly_name_label.Name = "friendly_name_label";
            this.friendly_name_label.TabIndex = 26;
            this.friendly_name_label.Text = "Friendly Name of Device";
            this.friendly_name_label.TextAlignment = Resco.Drawing.Alignment.TopLeft;
            // 
            // cal_factors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 561);
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "cal_factors";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibration Factors";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.chart_FormClosing);
            this.Load += new System.EventHandler(this.cal_factors_Load);
            this.VisibleChanged += new System.EventHandler(this.cal_factors_VisibleChanged);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        private Resco.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
        private Resco.UIElements.UIButton back_button;
        private Resco.UIElements.UILabel factor_number_label;
        private Resco.UIElements.UILabel factor_description_label;
        private Resco.UIElements.UILabel factor_units_label;
        private Resco.UIElements.UILabel custom_units_label;
        private Resco.UIElements.UILabel sensitivity_factor_label;
        private Resco.UIElements.UILabel resulting_light_level_label;
        private Resco.UIElements.UILabel factor_adjustment_label;
        private Resco.UIElements.UIRollerPicker factor_number_rp;
        private Resco.UIElements.UIButton factor_delete_button;
        private Resco.UIElements.UITextBox factor_description_tb;
        private Resco.UIElements.UITextBox custom_units_tb;
        private Resco.UIElements.UITextBox sensitivity_factor_tb;
        private Resco.UIElements.UITextBox resulting_light_level_tb;
        private Resco.UIElements.UITextBox factor_adjustment_tb;
        private Resco.UIElements.UIButton sensitivity_factor_button;
        private Resco.UIElements.UIButton resulting_light_level_button;
        private Resco.UIElements.UIButton factor_adjustment_button;
        private Resco.UIElements.UIRollerPicker factor_units_rp;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton1;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton2;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton3;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton4;
        private Resco.UIElements.UITextBoxButton uiTextBoxButton5;
        private Resco.UIElements.UILabel calibration_error_label;
        private Resco.UIElements.UIButton button_Del;
        private Resco.UIElements.UILabel friendly_name_label;
    }
}
