namespace OneApp
{
    partial class set_date_time
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(set_date_time));
            this.uiElementPanelControl1 = new Resco.UIElements.Controls.UIElementPanelControl();
            this.date_roller = new Resco.UIElements.UIDateTimeRoller();
            this.time_roller = new Resco.UIElements.UIDateTimeRoller();
            this.back_button = new Resco.UIElements.UIButton();
            this.date_time_set_button = new Resco.UIElements.UIButton();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl1
            // 
            this.uiElementPanelControl1.BackColor = System.Drawing.SystemColors.Control;
            this.uiElementPanelControl1.Children.Add(this.date_roller);
            this.uiElementPanelControl1.Children.Add(this.time_roller);
            this.uiElementPanelControl1.Children.Add(this.back_button);
            this.uiElementPanelControl1.Children.Add(this.date_time_set_button);
            this.uiElementPanelControl1.Location = new System.Drawing.Point(1, 0);
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new System.Drawing.Size(282, 580);
            this.uiElementPanelControl1.TabIndex = 1;
            // 
            // date_roller
            // 
            this.date_roller.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F);
            this.date_roller.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 24, 89, 0, 0, 226, 153);
            this.date_roller.Name = "date_roller";
            this.date_roller.RollerBackground.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.date_roller.RollerBackground.ImageBrushProperties = new Resco.UIElements.ImageBrushProperties(new System.Drawing.Size(74, 0), new System.Drawing.Point(42, 0));
            this.date_roller.TabIndex = 1;
            // 
            // time_roller
            // 
            this.time_roller.CustomFormat = "HH:mm:ss";
            this.time_roller.DefaultValue = new System.DateTime(2016, 8, 25, 13, 45, 0, 0);
            this.time_roller.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F);
            this.time_roller.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.time_roller.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 41, 274, 0, 0, 192, 153);
            this.time_roller.Name = "time_roller";
            this.time_roller.RollerBackground.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.time_roller.TabIndex = 2;
            this.time_roller.Value = new System.DateTime(2016, 8, 25, 13, 41, 0, 0);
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
            // date_time_set_button
            // 
            this.date_time_set_button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.date_time_set_button.BackgroundGradient = new Resco.Drawing.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Drawing.FillDirection.Vertical);
            this.date_time_set_button.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.date_time_set_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.date_time_set_button.Layout = new Resco.UIElements.ElementLayout(Resco.UIElements.HAlignment.Left, Resco.UIElements.VAlignment.Top, 85, 469, 0, 0, 100, 49);
            this.date_time_set_button.Name = "date_time_set_button";
            this.date_time_set_button.RoundedCornerRadius = 15;
            this.date_time_set_button.TabIndex = 3;
            this.date_time_set_button.Text = "Set";
            this.date_time_set_button.Click += new Resco.UIElements.UIMouseEventHandler(this.date_time_set_button_Click);
            // 
            // set_date_time
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 561);
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "set_date_time";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Date / Time";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.chart_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.set_date_time_VisibleChanged);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Resco.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
        private Resco.UIElements.UIDateTimeRoller date_roller;
        private Resco.UIElements.UIDateTimeRoller time_roller;
        private Resco.UIElements.UIButton back_button;
        private Resco.UIElements.UIButton date_time_set_button;
    }
}
