/*
 * Sends text commands to a meter at a fixed IP address over UDP and gathers the replies. Each
 * command goes to remote port 2000 from a short-lived client, while replies are read on local port
 * meter_udp_port. send_text binds the reply listener before sending and keeps it in
 * pending_receiver; the next receive_line or receive_all takes it over and closes it. send_text
 * also picks between_packet_delay from the command, and the receive loop sleeps for that delay
 * after each packet, so the call order send_text then receive matters.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace OneApp
{
    class NORRADOR_UDP_Transport
    {
        /// <summary>
        /// Port 0 is only a placeholder; Receive overwrites this endpoint with each packet's
        /// sender.
        /// </summary>
        private IPEndPoint remote_udp_ep;
        private string meter_ip;
        /// <summary>
        /// Used as the local port to bind for replies, not as the destination of sends.
        /// </summary>
        private int meter_udp_port;
        private int between_packet_delay;
        /// <summary>
        /// Listener owned between a send and the next receive; null at other times.
        /// </summary>
        private UdpClient pending_receiver;

        /// <summary>
        /// ping_pass comes from a single ping; the send and receive methods do not check it.
        /// </summary>
        public NORRADOR_UDP_Transport(string ip_address, int udp_port, ref bool ping_pass)
        {
            this.remote_udp_ep = new IPEndPoint(System.Net.IPAddress.Parse(ip_address), 0);
            this.meter_ip = ip_address;
            this.meter_udp_port = udp_port;
            this.between_packet_delay = 0;
            ping_pass = ping_successful(ip_address);
        }

        public NORRADOR_UDP_Transport(string ip_address, int udp_port)
        {
            this.remote_udp_ep = new IPEndPoint(System.Net.IPAddress.Parse(ip_address), 0);
            this.meter_ip = ip_address;
            this.meter_udp_port = udp_port;
            this.between_packet_delay = 0;
        }

        public string get_class_ip_address()
        {
            return this.meter_ip + ":" + this.meter_udp_port;
        }

        /// <summary>
        /// Any reply status other than Success gives false.
        /// </summary>
        private bool ping_successful(string ip_address)
        {
            bool ping_pass;
            System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingReply reply = myPing.Send(ip_address);
            if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                ping_pass = true;
            }
            else
            {
                ping_pass = false;
            }
            return ping_pass;
        }

        /// <summary>
        /// Matches the whole command exactly, so "getinfo" gets 300 ms, "help" and "getlogdata" get
        /// 50 ms, and anything else, including "getinfo x", gets 0.
        /// </summary>
        private void set_between_packet_delay(string command)
        {
            between_packet_delay = 0;
            if (command == "getinfo")
            {
                between_packet_delay = 300;
            }
            if (command == "help")
            {
                between_packet_delay = 50;
            }
            if (command == "getlogdata")
            {
                between_packet_delay = 50;
            }
        }

        public int send_text(string text_out)
        {
            int retVal = 0;

            // Binds the reply listener before sending so a quick reply is not lost.
            if (pending_receiver != null)
            {
                // Releases a listener left by a send that had no receive, so the port is free to
                // bind again.
                pending_receiver.Close();
            }
            pending_receiver = new UdpClient(meter_udp_port);
            // Connects the client to meter port 2000 so Send needs no endpoint; a send gets 500
            // ms.
            UdpClient udp_sender = new UdpClient(meter_ip, 2000);
            udp_sender.Client.SendTimeout = 500;
            try
            {
                Byte[] snd_buffer;
                // "help" goes out as "h", a 50 ms pause, then "elp\r"; shorter texts go as one
                // datagram with "\r".
                if (text_out.Length > 2)
                {
                    snd_buffer = System.Text.Encoding.ASCII.GetBytes(text_out.Substring(0, 1));
                    udp_sender.Send(snd_buffer, snd_buffer.Length);
                    System.Threading.Thread.Sleep(50);
                    snd_buffer = System.Text.Encoding.ASCII.GetBytes(text_out.Substring(1, text_out.Length - 1) + "\r");
                    udp_sender.Send(snd_buffer, snd_buffer.Length);
                }
                else
                {
                    snd_buffer = System.Text.Encoding.ASCII.GetBytes(text_out + "\r");
                    udp_sender.Send(snd_buffer, snd_buffer.Length);
                }
            }
            catch
            {
                retVal = 1;
                // No receive follows a failed send, so the listener is released here.
                pending_receiver.Close();
                pending_receiver = null;
            }

            udp_sender.Close();
            // Set after sending so the following receive uses the delay for this command.
            set_between_packet_delay(text_out);
            return retVal;
        }

        /// <summary>
        /// Uses the listener bound by send_text, or binds a fresh one, so packets that arrive before either is bound are not seen.
        /// Keeps reading while more data is queued after the delay. Any failure, including a
        /// timeout on the first packet, gives "Error" in place of the partial text.
        /// </summary>
        public string receive_line(int rcv_to_msecs)
        {
            string rcv = null;
            int num_pkt_available = 1;
            Byte[] rcv_buffer;
            // Takes ownership and clears the field so a later send_text does not close this
            // listener.
            UdpClient udp_receiver = pending_receiver ?? new UdpClient(meter_udp_port);
            pending_receiver = null;
            udp_receiver.Client.ReceiveTimeout = rcv_to_msecs;
            try
            {
                rcv = "";
                // The first Receive waits up to rcv_to_msecs; after each packet and the sleep,
                // Available gives the queued byte count, and the loop ends at zero, so with a
                // delay of 0 a packet arriving slightly later is missed.
                while (num_pkt_available > 0)
                {
                    rcv_buffer = udp_receiver.Receive(ref remote_udp_ep);
                    rcv = rcv + System.Text.Encoding.ASCII.GetString(rcv_buffer);
                    System.Threading.Thread.Sleep(between_packet_delay);
                    num_pkt_available = udp_receiver.Client.Available;
                }
            }
            catch
            {
                rcv = "Error";
            }
            udp_receiver.Close();
            // Removes every "\n" but keeps "\r".
            return rcv.Replace("\n", "");
        }

        /// <summary>
        /// Same as receive_line except the text is returned without removing newlines.
        /// </summary>
        public string receive_all(int rcv_to_msecs)
        {
            string rcv = null;
            int num_pkt_available = 1;
            Byte[] rcv_buffer;
            UdpClient udp_receiver = pending_receiver ?? new UdpClient(meter_udp_port);
            pending_receiver = null;
            udp_receiver.Client.ReceiveTimeout = rcv_to_msecs;
            try
            {
                rcv = "";
                while (num_pkt_available > 0)
                {
                    rcv_buffer = udp_receiver.Receive(ref remote_udp_ep);
                    rcv = rcv + System.Text.Encoding.ASCII.GetString(rcv_buffer);
                    System.Threading.Thread.Sleep(between_packet_delay);
                    num_pkt_available = udp_receiver.Client.Available;
                }
            }
            catch
            {
                rcv = "Error";
            }
            udp_receiver.Close();
            return rcv;
        }
    }
}
