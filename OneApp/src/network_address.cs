/*
 * Lets the user edit the list of meter IP addresses and UDP ports kept through core_class, test
 * each entry, and delete rows. Showing the form reloads the grid from the file. A user close saves
 * the grid back and hides the form instead of closing it, so the same instance is shown again
 * later. The Test button pings the address and then asks the meter for its firmware version over
 * UDP, writing both results into read-only columns.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace OneApp
{
    public partial class network_address : Form
    {
        core_class core_c;

        public globals_class g { get; set; }

        public network_address()
        {
            InitializeComponent();
            core_c = new core_class();

        }
        /// <summary>
        /// The grid keeps a blank new-row line at the bottom, so RowCount is one more than the
        /// number of data rows. Right after Rows.Clear, current_max is 1 and the test i &gt; -1
        /// holds for every entry. A row is therefore added each time and the blank line stays last.
        /// </summary>
        private void load_dgv()
        {
            List<string> network_names = new List<string>();
            List<string> network_ports = new List<string>();
            int i;
            int current_max = network_connectivity_dgv.RowCount;

            core_c.read_network_address_file(g, ref network_names, ref network_ports);

            for (i=0;i<network_names.Count;i++)
            {
                if (i > (current_max - 2))
                {
                    network_connectivity_dgv.RowCount += 1;
                }
                network_connectivity_dgv.Rows[i].Cells[(int)col_class.col_network_address].Value = network_names[i];
                network_connectivity_dgv.Rows[i].Cells[(int)col_class.col_udp_port].Value = network_ports[i];
            }

        }

        /// <summary>
        /// Rows whose first cell is empty, including the blank new row, are skipped. A missing port
        /// is written as "No Entry" so that names and ports stay paired by index; that entry later
        /// fails port conversion when connecting.
        /// </summary>
        private void save_dgv()
        {
            List<string> network_names = new List<string>();
            List<string> network_ports = new List<string>();
            int i;

            for (i = 0; i < network_connectivity_dgv.RowCount; i++)
            {
                if (network_connectivity_dgv.Rows[i].Cells[0].Value != null)
                {
                    network_names.Add(network_connectivity_dgv.Rows[i].Cells[(int)col_class.col_network_address].Value.ToString());
                    if (network_connectivity_dgv.Rows[i].Cells[(int)col_class.col_udp_port].Value != null)
                    {
                        network_ports.Add(network_connectivity_dgv.Rows[i].Cells[(int)col_class.col_udp_port].Value.ToString());
                    }
                    else
                    {
                        network_ports.Add("No Entry");
                    }
                }
            }
            core_c.write_network_address_file(g, network_names, network_ports);
        }

        /// <summary>
        /// Copies each row below dgv_row up by one, in every column but the last, then removes the
        /// last data row just above the blank row. With rows A, B, C and the blank row, deleting
        /// row 0 copies B into row 0 and C into row 1, then removes row 2.
        /// </summary>
        private void delete_ip_entry(int dgv_row)
        {
            int i,j;

            for (i = 0; i < network_connectivity_dgv.RowCount; i++)
            {
                if (i == dgv_row)
                {
                    for (j = dgv_row; j < network_connectivity_dgv.RowCount -2; j++)
                    {
                        for (int k = 0; k < (network_connectivity_dgv.ColumnCount - 1); k++)
                        {
                            network_connectivity_dgv.Rows[j].Cells[k].Value = network_connectivity_dgv.Rows[j + 1].Cells[k].Value;
                        }
                    }
                    network_connectivity_dgv.Rows.RemoveAt(network_connectivity_dgv.RowCount-2);
                    network_connectivity_dgv.Refresh();
                }
            }
        }

        private void ping_ip(int dgv_row)
        {
            Ping ping_c;

            ping_c = new Ping();
            network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_ping_results].Value = "Testing...";
            // Refresh paints "Testing..." before Send blocks the UI thread.
            network_connectivity_dgv.Refresh();

            PingReply pr;
            try
            {
                pr = ping_c.Send(Convert.ToString(network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_network_address].Value));
            }
            catch (Exception)
            {
                network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_ping_results].Value = "Ping Error";
                return;
            }
            // A successful reply shows the round-trip time in milliseconds; otherwise the status
            // name, such as TimedOut, is shown.
            if (pr.Status == IPStatus.Success)
                network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_ping_results].Value = pr.RoundtripTime.ToString();
            else
                network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_ping_results].Value = pr.Status.ToString();

        }

        /// <summary>
        /// Whatever receive_all returns within 250 ms is shown in the firmware column. Port and
        /// address failures write their own message there instead.
        /// </summary>
        private void retrieve_data(int dgv_row, string norrador_cmd)
        {
            string sip_address;
            string sport;
            int iport;

            sip_address = Convert.ToString(network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_network_address].Value);
            sport = Convert.ToString(network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_udp_port].Value);

            try
            {
                iport = Convert.ToInt32(sport);
            }
            catch
            {
                network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_fw_version_results].Value = "Port Error";
                return;
            }

            NORRADOR_UDP_Transport norrador_udp;
            try
            {
                norrador_udp = new NORRADOR_UDP_Transport(sip_address, iport);
            }
            catch
            {
                network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_fw_version_results].Value = "Address Error";
                return;
            }
            norrador_udp.send_text(norrador_cmd);
            string r = norrador_udp.receive_all(250);
            network_connectivity_dgv.Rows[dgv_row].Cells[(int)col_class.col_fw_version_results].Value = r;
        }


        private void network_address_VisibleChanged(object sender, EventArgs e)
        {
            // Top and Left are set from g on every visibility change, hiding included.
            Top = g.get_settings_top();
            Left = g.get_settings_left();

            if (Visible)
            {
                network_connectivity_dgv.Rows.Clear();
                network_connectivity_dgv.Refresh();
                load_dgv();
            }
        }

        private void network_address_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled and saved; any other close reason lets the form close
            // without saving.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                save_dgv();
                this.Hide();
            }
        }

        private void network_connectivity_dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header and the last row is the blank new row, so clicks on either are
            // ignored.
            if (e.ColumnIndex == (int)col_class.col_test_ip && e.RowIndex >= 0 && e.RowIndex < network_connectivity_dgv.RowCount - 1)
            {
                ping_ip(e.RowIndex);
                retrieve_data(e.RowIndex, "getfwversion");
            }
            if (e.ColumnIndex == (int)col_class.col_delete && e.RowIndex >= 0 && e.RowIndex < network_connectivity_dgv.RowCount - 1)
            {
                delete_ip_entry(e.RowIndex);
            }
        }
    }
}
