/*
 * Finds a serial port whose device answers a probe, then drives that device over one shared
 * SerialPort at 115200 baud, 8 data bits, no parity and one stop bit. The constructor runs the
 * search and stores either "COMn" or "None". The caller passes that name to
 * config_and_open_rtgom_port, alternates send_text with receive_line or receive_all, and ends with
 * close_serial_port. Failures are not thrown: methods return 1 for failure and 0 for success, and
 * the receive methods return an error string in place of data.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace OneApp
{
    class NORRADOR_Serial_Transport
    {
        /// <summary>
        /// The long-lived port used by open, send, receive and close; the probe uses a separate
        /// temporary port so scanning never touches it.
        /// </summary>
        private SerialPort serial_port = new SerialPort();

        private string class_port_id;
        private int class_com_port_number;
        /// <summary>
        /// Starts at 0, so a start_port of -1 on the first search begins at COM1.
        /// </summary>
        private int last_found_com_port;

        public NORRADOR_Serial_Transport(int starting_com_port, bool scan)
        {
            last_found_com_port = 0;
            this.class_port_id = find_next_rtgom(starting_com_port, scan);
        }

        public string get_class_port_id()
        {
            return this.class_port_id;
        }

        public int get_class_com_port_number()
        {
            return this.class_com_port_number;
        }

        /// <summary>
        /// A start_port of -1 resumes after the last found port. Example: last found 3 with scan
        /// true tries COM4 to COM255, and with scan false tries only COM4. A hit sets both port
        /// fields; "None" leaves them unchanged.
        /// </summary>
        private string find_next_rtgom(int start_port, bool scan)
        {
            int i = 1;
            int end = 256;

            if (start_port == -1)
            {
                i = last_found_com_port + 1;
            }
            else
            {
                i = start_port;
            }
            if (scan == false)
            {
                // Makes the loop test exactly one port.
                end = i + 1;
            }
            for (; i < end; i++)
            {
                if (look_for_rtgom(i))
                {
                    class_com_port_number = i;
                    last_found_com_port = i; 
                    return "COM" + string.Format("{0}", i);
                }
            }
            return "None";
        }

        /// <summary>
        /// Each failing step closes the temporary port before returning, so no candidate port stays
        /// open. The 20 ms read timeout keeps a scan over many absent ports short.
        /// </summary>
        private bool look_for_rtgom(int com_number)
        {
            SerialPort tmp_port = new SerialPort();

            int baud_rate = 115200;
            int data_bits = 8;
            Handshake tmp_handshake = Handshake.None;
            Parity tmp_parity = Parity.None;
            string tmp_port_name = "COM" + string.Format("{0}", com_number); ;
            StopBits tmp_stopbits = StopBits.One;
            string tmp_new_line = "\n";

            try
            {
                tmp_port.BaudRate = baud_rate;
                tmp_port.DataBits = data_bits;
                tmp_port.Handshake = tmp_handshake;
                tmp_port.Parity = tmp_parity;
                tmp_port.PortName = tmp_port_name;
                tmp_port.StopBits = tmp_stopbits;
                tmp_port.NewLine = tmp_new_line;
                tmp_port.ReadTimeout = 20;
                tmp_port.WriteTimeout = 10;
                tmp_port.Open();
            }
            catch
            {
                // Open threw, for example for an absent or busy port, so there is nothing to
                // close.
                return false;
            }
            try
            {
                tmp_port.DiscardOutBuffer();
                tmp_port.DiscardInBuffer();
                // Sends the first character alone, pauses 50 ms, then sends the rest with a
                // carriage return, the same split that send_text uses.
                tmp_port.Write("b");
                System.Threading.Thread.Sleep(50);
                tmp_port.Write("adcmd" + "\r");
            }
            catch
            {
                tmp_port.Close();
                return false;
            }
            string rcv_text;
            try
            {
                rcv_text = tmp_port.ReadLine();
            }
            catch
            {
                tmp_port.Close();
                return false;
            }
            // A reply line containing either substring counts as a found device.
            if (rcv_text.Contains("999") || rcv_text.Contains("unknown"))
            {
                tmp_port.Close();
                return true;
            }
            else
            {
                tmp_port.Close();
                return false;
            }
        }

        /// <summary>
        /// Expects a name such as the one from get_class_port_id; passing "None" fails at Open and
        /// returns 1. The 5 s timeouts and 300000-byte read buffer apply to every later send and
        /// receive.
        /// </summary>
        public int config_and_open_rtgom_port(string port_id)
        {
            int baud_rate = 115200;
            int data_bits = 8;
            Handshake tmp_handshake = Handshake.None;
            Parity tmp_parity = Parity.None;
            string tmp_port_name = port_id;
            StopBits tmp_stopbits = StopBits.One;
            string tmp_new_line = "\n";

            try
            {
                serial_port.BaudRate = baud_rate;
                serial_port.DataBits = data_bits;
                serial_port.Handshake = tmp_handshake;
                serial_port.Parity = tmp_parity;
                serial_port.PortName = tmp_port_name;
                serial_port.StopBits = tmp_stopbits;
                serial_port.NewLine = tmp_new_line;
                serial_port.ReadTimeout = 5000;
                serial_port.WriteTimeout = 5000;
                serial_port.ReadBufferSize = 300000;
                serial_port.Open();
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        public int close_serial_port()
        {
            try
            {
                serial_port.Close();
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Both buffers are cleared first so a stale reply is not read as the answer to this
        /// command.
        /// </summary>
        public int send_text(string text_out)
        {
            try
            {
                serial_port.DiscardOutBuffer();
                serial_port.DiscardInBuffer();
                // Commands containing these substrings get an 80 s read timeout, and all others
                // get 5 s; the next receive_line uses it.
                if (text_out.Contains("setfactorydark") || text_out.Contains("setuserdark"))
                {
                    serial_port.ReadTimeout = 80000;
                }
                else
                {
                    serial_port.ReadTimeout = 5000;
                }
                // "getinfo" goes out as "g", a 50 ms pause, then "etinfo\r"; texts of two
                // characters or fewer go in one write with "\r".
                if (text_out.Length > 2)
                {
                    serial_port.Write(text_out.Substring(0, 1));
                    System.Threading.Thread.Sleep(50);
                    serial_port.Write(text_out.Substring(1, text_out.Length - 1));
                    serial_port.Write("\r");
                }
                else
                {
                    serial_port.Write(text_out + "\r");
                }
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Reads up to "\n" and returns the line without it; an error is indistinguishable from a
        /// device reply with the same text.
        /// </summary>
        public string receive_line()
        {
            string rcv = null;
            try
            {
                rcv = serial_port.ReadLine();
            }
            catch (TimeoutException)
            {
                rcv = "Timeout Error";
            }
            catch
            {
                rcv = "Misc Error";
            }
            return rcv;
        }

        /// <summary>
        /// Returns whatever is buffered right now without waiting, which may be an empty string.
        /// </summary>
        public string receive_all()
        {
            string rcv = null;
            try
            {
                rcv = serial_port.ReadExisting();
            }
            catch (TimeoutException)
            {
                rcv = "Timeout Error";
            }
            catch
            {
                rcv = "Misc Error";
            }
            return rcv;
        }
    }
}
