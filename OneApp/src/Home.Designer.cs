namespace OneApp
{
    public partial class Home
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
            this.components = new System.ComponentModel.Container();
            this.settings_button = new Resco.UIElements.UIButton();
            this.uiElementPanelControl1 = new Resco.UIElements.Controls.UIElementPanelControl();
            this.active_device_rp = new Resco.UIElements.UIRollerPicker();
            this.data_display_tb = new Resco.UIElements.UITextBox();
            this.data_display_label = new Resco.UIElements.UITextBox();
            this.more_sig_figs_button = new Resco.UIElements.UIButton();
            this.data_display_button = new Resco.UIElements.UIButton();
            this.less_sig_figs_button = new Resco.UIElements.UIButton();
            this.integrate_button = new Resco.UIElements.UIButton();
            this.min_max_button = new Resco.UIElements.UIButton();
            this.record_button = new Resco.UIElements.UIButton();
            this.zero_button = new Resco.UIElements.UIButton();
            this.hold_button = new Resco.UIElements.UIButton();
            this.one_hundred_perc_button = new Resco.UIElements.UIButton();
            this.record_once_button = new Resco.UIElements.UIButton();
            this.active_device_label = new Resco.UIElements.UILabel();
            this.info_button = new Resco.UIElements.UIButton();
            this.toggle_chart_button = new Resco.UIElements.UIButton();
            this.factor_number_label = new Resco.UIElements.UILabel();
            this.main_message_label = new Resco.UIElements.UILabel();
            this.cli_button = new Resco.UIElements.UIButton();
            this.timer_RTGOM_Sample = new System.Windows.Forms.Timer(this.components);
            this.range_label = new Resco.UIElements.UILabel();
            ((Resco.UIElements.Controls.UIElementControl)(this.uiElementPanelControl1)).SuspendElementLayout();
            this.SuspendLayout();
            // 
            // settings_button
            // 
            ((Resco.UIElements.UIRectangle)(this.settings_button)).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            ((Resco.UIElements.UIRectangle)(this.settings_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.settings_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            ((Resco.UIElements.UIRectangle)(this.settings_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 496, 0, 0, 65, 48);
            ((Resco.UIElements.UIRectangle)(this.settings_button)).Name = "settings_button";
            ((Resco.UIElements.UIRectangle)(this.settings_button)).RoundedCornerRadius = 7;
            ((Resco.UIElements.UIControl)(this.settings_button)).Text = "Settings";
            ((Resco.UIElements.UIElement)(this.settings_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.settings_button_Click);
            // 
            // uiElementPanelControl1
            // 
            ((Resco.UIElements.Controls.UIElementControl)(this.uiElementPanelControl1)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(100))))), System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(161))))), System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(127))))), System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(182))))), 100, 0, Resco.Drawing.FillDirection.LeftToRight);
            this.uiElementPanelControl1.Children.Add(this.settings_button);
            this.uiElementPanelControl1.Children.Add(this.active_device_rp);
            this.uiElementPanelControl1.Children.Add(this.data_display_tb);
            this.uiElementPanelControl1.Children.Add(this.data_display_label);
            this.uiElementPanelControl1.Children.Add(this.more_sig_figs_button);
            this.uiElementPanelControl1.Children.Add(this.data_display_button);
            this.uiElementPanelControl1.Children.Add(this.less_sig_figs_button);
            this.uiElementPanelControl1.Children.Add(this.integrate_button);
            this.uiElementPanelControl1.Children.Add(this.min_max_button);
            this.uiElementPanelControl1.Children.Add(this.record_button);
            this.uiElementPanelControl1.Children.Add(this.zero_button);
            this.uiElementPanelControl1.Children.Add(this.hold_button);
            this.uiElementPanelControl1.Children.Add(this.one_hundred_perc_button);
            this.uiElementPanelControl1.Children.Add(this.record_once_button);
            this.uiElementPanelControl1.Children.Add(this.active_device_label);
            this.uiElementPanelControl1.Children.Add(this.info_button);
            this.uiElementPanelControl1.Children.Add(this.toggle_chart_button);
            this.uiElementPanelControl1.Children.Add(this.factor_number_label);
            this.uiElementPanelControl1.Children.Add(this.main_message_label);
            this.uiElementPanelControl1.Children.Add(this.cli_button);
            this.uiElementPanelControl1.Children.Add(this.range_label);
            this.uiElementPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new System.Drawing.Size(282, 561);
            // 
            // active_device_rp
            // 
            ((Resco.UIElements.UIControl)(this.active_device_rp)).Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);
            ((Resco.UIElements.UIRectangle)(this.active_device_rp)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 153, 0, 0, 272, 39);
            ((Resco.UIElements.UIRectangle)(this.active_device_rp)).Name = "active_device_rp";
            ((Resco.UIElements.UIRectangle)(this.active_device_rp)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.active_device_rp)).TabIndex = 1;
            ((Resco.UIElements.UIComboBox)(this.active_device_rp)).SelectedIndexChanged += new System.EventHandler(this.active_device_rp_SelectedIndexChanged);
            // 
            // data_display_tb
            // 
            ((Resco.UIElements.UIScrollView)(this.data_display_tb)).AllowedScrollDirection = Resco.UIElements.ScrollDirection.None;
            ((Resco.UIElements.UIRectangle)(this.data_display_tb)).BackColor = System.Drawing.Color.White;
            this.data_display_tb.DefaultTextColor = System.Drawing.Color.White;
            ((Resco.UIElements.UIScrollView)(this.data_display_tb)).EnableScroll = false;
            ((Resco.UIElements.UIControl)(this.data_display_tb)).Font = new System.Drawing.Font("Tahoma", 36F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIControl)(this.data_display_tb)).ForeColor = System.Drawing.Color.Black;
            ((Resco.UIElements.UIElement)(this.data_display_tb)).IsFocusable = false;
            ((Resco.UIElements.UIElement)(this.data_display_tb)).IsHitTestVisible = false;
            ((Resco.UIElements.UIRectangle)(this.data_display_tb)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 35, 0, 0, 272, 64);
            ((Resco.UIElements.UIRectangle)(this.data_display_tb)).Name = "data_display_tb";
            ((Resco.UIElements.UIRectangle)(this.data_display_tb)).Padding = new Resco.UIElements.Thickness(5, 0, 5, 10);
            this.data_display_tb.ReadOnly = true;
            ((Resco.UIElements.UIRectangle)(this.data_display_tb)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.data_display_tb)).TabIndex = 2;
            ((Resco.UIElements.UIControl)(this.data_display_tb)).Text = "6.191E-07";
            ((Resco.UIElements.UIControl)(this.data_display_tb)).TextAlignment = Resco.Drawing.Alignment.TopCenter;
            this.data_display_tb.WordWrap = false;
            // 
            // data_display_label
            // 
            ((Resco.UIElements.UIRectangle)(this.data_display_label)).BackColor = System.Drawing.Color.Transparent;
            ((Resco.UIElements.UIRectangle)(this.data_display_label)).BorderThickness = -1;
            ((Resco.UIElements.UIControl)(this.data_display_label)).Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIControl)(this.data_display_label)).ForeColor = System.Drawing.Color.Yellow;
            ((Resco.UIElements.UIRectangle)(this.data_display_label)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 5, 0, 0, 204, 30);
            ((Resco.UIElements.UIRectangle)(this.data_display_label)).Name = "data_display_label";
            this.data_display_label.ReadOnly = true;
            ((Resco.UIElements.UIElement)(this.data_display_label)).TabIndex = 2;
            ((Resco.UIElements.UIElement)(this.data_display_label)).TabStop = false;
            ((Resco.UIElements.UIControl)(this.data_display_label)).Text = "Light Level (W/cm2)";
            // 
            // more_sig_figs_button
            // 
            ((Resco.UIElements.UIRectangle)(this.more_sig_figs_button)).BackColor = System.Drawing.SystemColors.Control;
            ((Resco.UIElements.UIRectangle)(this.more_sig_figs_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.more_sig_figs_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.more_sig_figs_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 100, 0, 0, 127, 30);
            ((Resco.UIElements.UIRectangle)(this.more_sig_figs_button)).Name = "more_sig_figs_button";
            ((Resco.UIElements.UIRectangle)(this.more_sig_figs_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.more_sig_figs_button)).TabIndex = 3;
            ((Resco.UIElements.UIControl)(this.more_sig_figs_button)).Text = "<-.000";
            ((Resco.UIElements.UIElement)(this.more_sig_figs_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.more_sig_figs_button_Click);
            // 
            // data_display_button
            // 
            ((Resco.UIElements.UIRectangle)(this.data_display_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.data_display_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.data_display_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.data_display_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 200, 0, 0, 133, 66);
            ((Resco.UIElements.UIRectangle)(this.data_display_button)).Name = "data_display_button";
            ((Resco.UIElements.UIRectangle)(this.data_display_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.data_display_button)).TabIndex = 4;
            ((Resco.UIElements.UIControl)(this.data_display_button)).Text = "Display\r\nUnits";
            ((Resco.UIElements.UIElement)(this.data_display_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.data_display_button_Click);
            // 
            // less_sig_figs_button
            // 
            ((Resco.UIElements.UIRectangle)(this.less_sig_figs_button)).BackColor = System.Drawing.SystemColors.Control;
            ((Resco.UIElements.UIRectangle)(this.less_sig_figs_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.less_sig_figs_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.less_sig_figs_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 149, 100, 0, 0, 127, 30);
            ((Resco.UIElements.UIRectangle)(this.less_sig_figs_button)).Name = "less_sig_figs_button";
            ((Resco.UIElements.UIRectangle)(this.less_sig_figs_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.less_sig_figs_button)).TabIndex = 5;
            ((Resco.UIElements.UIControl)(this.less_sig_figs_button)).Text = "->.00";
            ((Resco.UIElements.UIElement)(this.less_sig_figs_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.less_sig_figs_button_Click);
            // 
            // integrate_button
            // 
            ((Resco.UIElements.UIRectangle)(this.integrate_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.integrate_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.integrate_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.integrate_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 272, 0, 0, 133, 66);
            ((Resco.UIElements.UIRectangle)(this.integrate_button)).Name = "integrate_button";
            ((Resco.UIElements.UIRectangle)(this.integrate_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.integrate_button)).TabIndex = 6;
            ((Resco.UIElements.UIControl)(this.integrate_button)).Text = "Integrate";
            ((Resco.UIElements.UIElement)(this.integrate_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.integrate_button_Click);
            // 
            // min_max_button
            // 
            ((Resco.UIElements.UIRectangle)(this.min_max_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.min_max_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.min_max_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.min_max_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 344, 0, 0, 133, 66);
            ((Resco.UIElements.UIRectangle)(this.min_max_button)).Name = "min_max_button";
            ((Resco.UIElements.UIRectangle)(this.min_max_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.min_max_button)).TabIndex = 7;
            ((Resco.UIElements.UIControl)(this.min_max_button)).Text = "Min/Max";
            ((Resco.UIElements.UIElement)(this.min_max_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.min_max_button_Click);
            // 
            // record_button
            // 
            ((Resco.UIElements.UIRectangle)(this.record_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.record_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.record_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.record_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 4, 416, 0, 0, 133, 66);
            ((Resco.UIElements.UIRectangle)(this.record_button)).Name = "record_button";
            ((Resco.UIElements.UIRectangle)(this.record_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.record_button)).TabIndex = 8;
            ((Resco.UIElements.UIControl)(this.record_button)).Text = "Record";
            ((Resco.UIElements.UIElement)(this.record_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.record_button_Click);
            // 
            // zero_button
            // 
            ((Resco.UIElements.UIRectangle)(this.zero_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.zero_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.zero_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.zero_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 144, 200, 0, 0, 132, 66);
            ((Resco.UIElements.UIRectangle)(this.zero_button)).Name = "zero_button";
            this.zero_button.PressedBackground.BorderColor = System.Drawing.Color.Transparent;
            ((Resco.UIElements.UIRectangle)(this.zero_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.zero_button)).TabIndex = 9;
            ((Resco.UIElements.UIControl)(this.zero_button)).Text = "Zero";
            ((Resco.UIElements.UIElement)(this.zero_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.zero_button_Click);
            // 
            // hold_button
            // 
            ((Resco.UIElements.UIRectangle)(this.hold_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.hold_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.hold_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.hold_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 144, 272, 0, 0, 132, 66);
            ((Resco.UIElements.UIRectangle)(this.hold_button)).Name = "hold_button";
            ((Resco.UIElements.UIRectangle)(this.hold_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.hold_button)).TabIndex = 10;
            ((Resco.UIElements.UIControl)(this.hold_button)).Text = "Hold";
            ((Resco.UIElements.UIElement)(this.hold_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.hold_button_Click);
            // 
            // one_hundred_perc_button
            // 
            ((Resco.UIElements.UIRectangle)(this.one_hundred_perc_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.one_hundred_perc_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.one_hundred_perc_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.one_hundred_perc_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 144, 344, 0, 0, 132, 66);
            ((Resco.UIElements.UIRectangle)(this.one_hundred_perc_button)).Name = "one_hundred_perc_button";
            ((Resco.UIElements.UIRectangle)(this.one_hundred_perc_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.one_hundred_perc_button)).TabIndex = 11;
            ((Resco.UIElements.UIControl)(this.one_hundred_perc_button)).Text = "100%";
            ((Resco.UIElements.UIElement)(this.one_hundred_perc_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.one_hundred_perc_button_Click);
            // 
            // record_once_button
            // 
            ((Resco.UIElements.UIRectangle)(this.record_once_button)).BackColor = System.Drawing.SystemColors.ControlDark;
            ((Resco.UIElements.UIRectangle)(this.record_once_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.record_once_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIRectangle)(this.record_once_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 144, 416, 0, 0, 132, 66);
            ((Resco.UIElements.UIRectangle)(this.record_once_button)).Name = "record_once_button";
            ((Resco.UIElements.UIRectangle)(this.record_once_button)).RoundedCornerRadius = 5;
            ((Resco.UIElements.UIElement)(this.record_once_button)).TabIndex = 12;
            ((Resco.UIElements.UIControl)(this.record_once_button)).Text = "Capture";
            ((Resco.UIElements.UIElement)(this.record_once_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.record_once_button_Click);
            // 
            // active_device_label
            // 
            ((Resco.UIElements.UIControl)(this.active_device_label)).Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            ((Resco.UIElements.UIControl)(this.active_device_label)).ForeColor = System.Drawing.Color.White;
            ((Resco.UIElements.UIRectangle)(this.active_device_label)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 11, 135, 0, 0, 151, 19);
            ((Resco.UIElements.UIRectangle)(this.active_device_label)).Name = "active_device_label";
            ((Resco.UIElements.UIElement)(this.active_device_label)).TabIndex = 13;
            ((Resco.UIElements.UIControl)(this.active_device_label)).Text = "Select Active Device:";
            // 
            // info_button
            // 
            ((Resco.UIElements.UIRectangle)(this.info_button)).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            ((Resco.UIElements.UIRectangle)(this.info_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.info_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            ((Resco.UIElements.UIRectangle)(this.info_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 73, 496, 0, 0, 65, 48);
            ((Resco.UIElements.UIRectangle)(this.info_button)).Name = "info_button";
            ((Resco.UIElements.UIRectangle)(this.info_button)).RoundedCornerRadius = 7;
            ((Resco.UIElements.UIElement)(this.info_button)).TabIndex = 14;
            ((Resco.UIElements.UIControl)(this.info_button)).Text = "Info";
            ((Resco.UIElements.UIElement)(this.info_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.info_button_Click);
            // 
            // toggle_chart_button
            // 
            ((Resco.UIElements.UIRectangle)(this.toggle_chart_button)).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            ((Resco.UIElements.UIRectangle)(this.toggle_chart_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.toggle_chart_button)).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            ((Resco.UIElements.UIRectangle)(this.toggle_chart_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 142, 496, 0, 0, 65, 48);
            ((Resco.UIElements.UIRectangle)(this.toggle_chart_button)).Name = "toggle_chart_button";
            ((Resco.UIElements.UIRectangle)(this.toggle_chart_button)).RoundedCornerRadius = 7;
            ((Resco.UIElements.UIElement)(this.toggle_chart_button)).TabIndex = 15;
            ((Resco.UIElements.UIControl)(this.toggle_chart_button)).Text = "Chart";
            ((Resco.UIElements.UIElement)(this.toggle_chart_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.toggle_chart_button_Click);
            // 
            // factor_number_label
            // 
            ((Resco.UIElements.UIElement)(this.factor_number_label)).AutoSize = false;
            ((Resco.UIElements.UIControl)(this.factor_number_label)).Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            ((Resco.UIElements.UIControl)(this.factor_number_label)).ForeColor = System.Drawing.Color.Yellow;
            ((Resco.UIElements.UIRectangle)(this.factor_number_label)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 232, 5, 0, 0, 44, 30);
            ((Resco.UIElements.UIRectangle)(this.factor_number_label)).Name = "factor_number_label";
            ((Resco.UIElements.UIElement)(this.factor_number_label)).TabIndex = 9;
            ((Resco.UIElements.UIControl)(this.factor_number_label)).Text = "#01";
            ((Resco.UIElements.UIControl)(this.factor_number_label)).TextAlignment = Resco.Drawing.Alignment.TopCenter;
            // 
            // main_message_label
            // 
            ((Resco.UIElements.UIElement)(this.main_message_label)).AutoSize = false;
            ((Resco.UIElements.UIRectangle)(this.main_message_label)).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            ((Resco.UIElements.UIControl)(this.main_message_label)).Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            ((Resco.UIElements.UIControl)(this.main_message_label)).ForeColor = System.Drawing.Color.Blue;
            ((Resco.UIElements.UIRectangle)(this.main_message_label)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 25, 241, 0, 0, 229, 62);
            ((Resco.UIElements.UIRectangle)(this.main_message_label)).Name = "main_message_label";
            ((Resco.UIElements.UIElement)(this.main_message_label)).TabIndex = 16;
            ((Resco.UIElements.UIControl)(this.main_message_label)).Text = "Scanning for devices...";
            ((Resco.UIElements.UIControl)(this.main_message_label)).TextAlignment = Resco.Drawing.Alignment.TopLeft;
            // 
            // cli_button
            // 
            ((Resco.UIElements.UIRectangle)(this.cli_button)).BackColor = System.Drawing.Color.Black;
            ((Resco.UIElements.UIRectangle)(this.cli_button)).BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.LeftToRight);
            ((Resco.UIElements.UIControl)(this.cli_button)).Font = new System.Drawing.Font("Courier New", 9.75F);
            ((Resco.UIElements.UIControl)(this.cli_button)).ForeColor = System.Drawing.Color.White;
            ((Resco.UIElements.UIRectangle)(this.cli_button)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 211, 496, 0, 0, 65, 48);
            ((Resco.UIElements.UIRectangle)(this.cli_button)).Name = "cli_button";
            ((Resco.UIElements.UIRectangle)(this.cli_button)).RoundedCornerRadius = 7;
            ((Resco.UIElements.UIElement)(this.cli_button)).TabIndex = 15;
            ((Resco.UIElements.UIControl)(this.cli_button)).Text = "CLI";
            ((Resco.UIElements.UIElement)(this.cli_button)).Click += new Resco.UIElements.UIMouseEventHandler(this.cli_button_Click);
            // 
            // timer_RTGOM_Sample
            // 
            this.timer_RTGOM_Sample.Tick += new System.EventHandler(this.timer_RTGOM_Sample_Tick);
            // 
            // range_label
            // 
            ((Resco.UIElements.UIControl)(this.range_label)).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            ((Resco.UIElements.UIControl)(this.range_label)).ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            ((Resco.UIElements.UIRectangle)(this.range_label)).Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 7, 85, 244, 0, 31, 13);
            ((Resco.UIElements.UIRectangle)(this.range_label)).Name = "range_label";
            ((Resco.UIElements.UIElement)(this.range_label)).TabIndex = 13;
            ((Resco.UIElements.UIControl)(this.range_label)).Text = "AUTO";
            ((Resco.UIElements.UIControl)(this.range_label)).TextAlignment = Resco.Drawing.Alignment.BottomRight;
            // 
            // Home
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 561);
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "Home";
            this.Text = "OneApp";
            this.Load += new System.EventHandler(this.Home_Load);
            this.Move += new System.EventHandler(this.Home_Move);
            ((Resco.UIElements.Controls.UIElementControl)(this.uiElementPanelControl1)).ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        private Resco.UIElements.UIButton settings_button;
        private Resco.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
        private System.Windows.Forms.Timer timer_RTGOM_Sample;
        private Resco.UIElements.UIRollerPicker active_device_rp;
        private Resco.UIElements.UITextBox data_display_tb;
        private Resco.UIElements.UITextBox data_display_label;
        private Resco.UIElements.UIButton more_sig_figs_button;
        private Resco.UIElements.UIButton data_display_button;
        private Resco.UIElements.UIButton less_sig_figs_button;
        private Resco.UIElements.UIButton integrate_button;
        private Resco.UIElements.UIButton min_max_button;
        private Resco.UIElements.UIButton record_button;
        private Resco.UIElements.UIButton zero_button;
        private Resco.UIElements.UIButton hold_button;
        private Resco.UIElements.UIButton one_hundred_perc_button;
        private Resco.UIElements.UIButton record_once_button;
        private Resco.UIElements.UILabel active_device_label;
        private Resco.UIElements.UIButton info_button;
        private Resco.UIElements.UIButton toggle_chart_button;
        private Resco.UIElements.UILabel factor_number_label;
        private Resco.UIElements.UILabel main_message_label;
        private Resco.UIElements.UIButton cli_button;
        private Resco.UIElements.UILabel range_label;
    }
}
