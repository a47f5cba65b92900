namespace OneApp
{
    partial class chart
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.multi_chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chart_update_timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.multi_chart)).BeginInit();
            this.SuspendLayout();
            // 
            // multi_chart
            // 
            this.multi_chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.Name = "ChartArea1";
            this.multi_chart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.multi_chart.Legends.Add(legend1);
            this.multi_chart.Location = new System.Drawing.Point(0, 0);
            this.multi_chart.Name = "multi_chart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.multi_chart.Series.Add(series1);
            this.multi_chart.Size = new System.Drawing.Size(676, 431);
            this.multi_chart.TabIndex = 0;
            this.multi_chart.Text = "multi_chart";
            // 
            // chart_update_timer
            // 
            this.chart_update_timer.Tick += new System.EventHandler(this.chart_update_timer_Tick);
            // 
            // chart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 432);
            this.Controls.Add(this.multi_chart);
            this.Name = "chart";
            this.Text = "Chart";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.chart_FormClosing);
            this.Load += new System.EventHandler(this.chart_Load);
            this.VisibleChanged += new System.EventHandler(this.chart_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.multi_chart)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataVisualization.Charting.Chart multi_chart;
        private System.Windows.Forms.Timer chart_update_timer;
    }
}
