using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.UIElements;
using Resco.UIElements.Controls;

namespace OneApp
{
    /// <summary>
    /// Command line to the active meter: sends the typed command as it is and shows the reply,
    /// multi-line replies (help, getinfo, getlogdata, ...) included.
    /// </summary>
    public class cli : Form
    {
        public NORRADOR_Interface rtgom_c { get; set; }
        public globals_class g { get; set; }

        private IContainer components;
        private UIElementPanelControl panel;
        private UILabel command_label;
        private UITextBox command_tb;
        private UIButton send_button;
        private UILabel reply_label;
        private UIButton back_button;

        public cli()
        {
            InitializeComponent();
        }

        /// <summary>Sends the command and shows its reply. Returns the reply.</summary>
        public string send_command(string command)
        {
            reply_label.Text = "Sending...";
            reply_label.Refresh();

            string reply = rtgom_c.send_generic_rtgom_command_receive_all(command);
            if (reply == null)
            {
                reply = "Error";
            }
            reply_label.Text = reply.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            reply_label.Refresh();
            return reply;
        }

        private void send_button_Click(object sender, UIMouseEventArgs e)
        {
            if (rtgom_c == null || command_tb.Text.Trim().Length == 0)
            {
                return;
            }
            send_command(command_tb.Text.Trim());
        }

        private void back_button_Click(object sender, UIMouseEventArgs e)
        {
            Hide();
            g.set_cli_open(false);
        }

        private void cli_VisibleChanged(object sender, EventArgs e)
        {
            if (g == null)
            {
                return;
            }
            Top = g.get_home_top();
            Left = g.get_home_left() + g.get_home_width();
        }

        private void cli_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                g.set_cli_open(false);
            }
        }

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
            panel = new UIElementPanelControl();
            command_label = new UILabel();
            command_tb = new UITextBox();
            send_button = new UIButton();
            reply_label = new UILabel();
            back_button = new UIButton();
            panel.SuspendElementLayout();
            SuspendLayout();
            panel.BackColor = SystemColors.Control;
            panel.Children.Add(command_label);
            panel.Children.Add(command_tb);
            panel.Children.Add(send_button);
            panel.Children.Add(reply_label);
            panel.Children.Add(back_button);
            panel.Dock = DockStyle.Fill;
            panel.Name = "cli_panel";
            command_label.Font = new Font("Tahoma", 9.75f);
            command_label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 8, 0, 0, 200, 18);
            command_label.Text = "Command";
            command_label.TextAlignment = Resco.Drawing.Alignment.TopLeft;
            command_tb.Font = new Font("Tahoma", 11f);
            command_tb.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 28, 0, 0, 250, 26);
            command_tb.Name = "command_tb";
            send_button.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            send_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 262, 26, 0, 0, 64, 30);
            send_button.Name = "send_button";
            send_button.Text = "Send";
            send_button.Click += new UIMouseEventHandler(send_button_Click);
            reply_label.BackColor = Color.White;
            reply_label.Font = new Font("Courier New", 9f);
            reply_label.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 62, 0, 0, 320, 330);
            reply_label.Name = "reply_label";
            reply_label.TextAlignment = Resco.Drawing.Alignment.TopLeft;
            back_button.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            back_button.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 400, 0, 0, 320, 40);
            back_button.Name = "back_button";
            back_button.Text = "Close";
            back_button.Click += new UIMouseEventHandler(back_button_Click);
            ClientSize = new Size(332, 448);
            Controls.Add(panel);
            Name = "cli";
            StartPosition = FormStartPosition.Manual;
            Text = "CLI";
            FormClosing += new FormClosingEventHandler(cli_FormClosing);
            VisibleChanged += new EventHandler(cli_VisibleChanged);
            panel.ResumeElementLayout(false);
            ResumeLayout(false);
        }
    }
}
