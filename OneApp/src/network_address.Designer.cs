namespace OneApp
{
    partial class network_address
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.network_connectivity_dgv = new System.Windows.Forms.DataGridView();
            this.ip_address_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.udp_port_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ping_results_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fw_version_results_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connectivity_col = new System.Windows.Forms.DataGridViewButtonColumn();
            this.delete_col = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.network_connectivity_dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // network_connectivity_dgv
            // 
            this.network_connectivity_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.network_connectivity_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ip_address_col,
            this.udp_port_col,
            this.ping_results_col,
            this.fw_version_results_col,
            this.connectivity_col,
            this.delete_col});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.network_connectivity_dgv.DefaultCellStyle = dataGridViewCellStyle1;
            this.network_connectivity_dgv.Location = new System.Drawing.Point(-1, 2);
            this.network_connectivity_dgv.Name = "network_connectivity_dgv";
            this.network_connectivity_dgv.Size = new System.Drawing.Size(578, 558);
            this.network_connectivity_dgv.TabIndex = 0;
            this.network_connectivity_dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.network_connectivity_dgv_CellContentClick);
            // 
            // ip_address_col
            // 
            this.ip_address_col.HeaderText = "IP Address";
            this.ip_address_col.Name = "ip_address_col";
            // 
            // udp_port_col
            // 
            this.udp_port_col.HeaderText = "UDP Port";
            this.udp_port_col.Name = "udp_port_col";
            this.udp_port_col.Width = 70;
            // 
            // ping_results_col
            // 
            this.ping_results_col.HeaderText = "Ping Time (ms) or Status";
            this.ping_results_col.Name = "ping_results_col";
            this.ping_results_col.ReadOnly = true;
            this.ping_results_col.Width = 125;
            // 
            // fw_version_results_col
            // 
            this.fw_version_results_col.HeaderText = "FW Version";
            this.fw_version_results_col.Name = "fw_version_results_col";
            this.fw_version_results_col.ReadOnly = true;
            this.fw_version_results_col.Width = 75;
            // 
            // connectivity_col
            // 
            this.connectivity_col.HeaderText = "Connectivity";
            this.connectivity_col.Name = "connectivity_col";
            this.connectivity_col.Text = "Test";
            this.connectivity_col.UseColumnTextForButtonValue = true;
            this.connectivity_col.Width = 75;
            // 
            // delete_col
            // 
            this.delete_col.HeaderText = "Delete";
            this.delete_col.Name = "delete_col";
            this.delete_col.ReadOnly = true;
            this.delete_col.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.delete_col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.delete_col.Text = "Delete";
            this.delete_col.UseColumnTextForButtonValue = true;
            this.delete_col.Width = 75;
            // 
            // network_address
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 561);
            this.Controls.Add(this.network_connectivity_dgv);
            this.Name = "network_address";
            this.Text = "Wi-Fi Addresses";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.network_address_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.network_address_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.network_connectivity_dgv)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView network_connectivity_dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn ip_address_col;
        private System.Windows.Forms.DataGridViewTextBoxColumn udp_port_col;
        private System.Windows.Forms.DataGridViewTextBoxColumn ping_results_col;
        private System.Windows.Forms.DataGridViewTextBoxColumn fw_version_results_col;
        private System.Windows.Forms.DataGridViewButtonColumn connectivity_col;
        private System.Windows.Forms.DataGridViewButtonColumn delete_col;
    }
}
