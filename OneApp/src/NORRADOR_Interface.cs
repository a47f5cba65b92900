/*
 * Drives one meter through text commands. Each request sets a response wait from the command text,
 * sends the command over the chosen transport, and reads back one line or a whole block.
 * initialize_interface must be called first, using the one-argument overload for serial and the
 * four-argument overload for network, because it fixes transport_type and the retry count that
 * every later call reads. send_generic_rtgom_command and send_generic_rtgom_command_receive_all
 * add retries on top of the single send and receive methods, and the thin wrappers pass fixed
 * command strings to them. Numeric readings go through get_value, and getlogdata reads a
 * multi-line log block directly.
 */
using System;

using System.Threading;

namespace OneApp
{  
    /// <summary>
    /// Wraps one meter over either serial or UDP. transport_type decides which of norrador_serial or
    /// norrador_udp is used, and the other one stays null.
    /// </summary>
    public class NORRADOR_Interface
    {

        /// <summary>
        /// Every dispatch method compares this against transport_type_class values; a value
        /// matching neither serial nor network makes them fall through to their default return.
        /// </summary>
        int transport_type;
        NORRADOR_Serial_Transport norrador_serial;
        NORRADOR_UDP_Transport norrador_udp;
        /// <summary>
        /// Milliseconds the network receive waits. Every send_rtgom_command recalculates it, so a
        /// receive always uses the wait of the command sent just before it.
        /// </summary>
        int udp_receive_time_out;
        /// <summary>
        /// Number of send attempts in the two retry loops; the serial overload fixes it at 2.
        /// </summary>
        int max_retries;

        /// <summary>
        /// Returns 1 for a transport outside 0 to 2 and 2 when no serial port is reported. For any
        /// accepted non-serial value it returns 0 without creating a transport.
        /// </summary>
        public int initialize_interface(int transport)
        {
            if (transport<0 || transport>2)  
            {
                return 1;
            }

            transport_type = transport;
            max_retries = 2;

            if (transport_type == (int)transport_type_class.transport_serial)          
            {
                norrador_serial = new NORRADOR_Serial_Transport(-1, true);
                // A port id of "None" means no port was found, and the port is opened only after
                // this check passes.
                if (norrador_serial.get_class_port_id() == "None")  
                {
                    return 2;
                }
                norrador_serial.config_and_open_rtgom_port(norrador_serial.get_class_port_id());
            }
            
            return 0;
        }

        /// <summary>
        /// Returns 1 for an out-of-range transport, 2 when the port string is not an integer or the
        /// transport constructor throws, and 3 when no meter answers. Only the network transport
        /// can return 0 here, since any other accepted value leaves norrador_found false.
        /// </summary>
        public int initialize_interface(int transport,string ip_address,string udp_port,int retries)
        {
            if (transport < 0 || transport > 2)
            {
                return 1;
            }

            transport_type = transport;
            max_retries = retries;

            bool norrador_found = false;
            if (transport_type == (int)transport_type_class.transport_network)
            {
                try
                {
                    // Convert.ToInt32 throws on text such as "No Entry", which lands in the catch
                    // and returns 2.
                    int num_port = Convert.ToInt32(udp_port);
                    norrador_udp = new NORRADOR_UDP_Transport(ip_address,num_port,ref norrador_found);
                }
                catch
                {
                    return 2;
                }

            }
            if (!norrador_found)
            {
                return 3;
            }
            return 0;
           
            
        }

        /// <summary>
        /// Gives the serial port id or the IP address to label the device, and "Error" for any
        /// other transport.
        /// </summary>
        public string get_network_name()
        {
            if (transport_type == (int)transport_type_class.transport_serial)
                return norrador_serial.get_class_port_id();
            if (transport_type == (int)transport_type_class.transport_network)
                return norrador_udp.get_class_ip_address();
            return "Error";
        }

        public int get_transport_type()
        {
            return transport_type;
        }

        /// <summary>
        /// Only a serial port is closed; for network it returns 0 without doing anything.
        /// </summary>
        public int close_rtgom_port()
        {
            if (transport_type == (int)transport_type_class.transport_serial)
            {
                return norrador_serial.close_serial_port();
            }
            return 0;
        }

        /// <summary>
        /// Builds a wait in milliseconds from substrings of the command, starting at 100 and adding
        /// for each rule that matches, so one command can collect several amounts. For example,
        /// "getinfo" gives 100 + 2000 = 2100, and "setsampletimetemp 50" gives 100 + 250 = 350
        /// because "temp" blocks the 2000. "wf scan" gives 100 + 2000 + 8000 = 10100, and
        /// "setfactorydark" gives 100 + 250 + 2000 + 80000 = 82350.
        /// </summary>
        private int get_command_delay(string command_str)
        {
            int command_delay = 100;

            if (command_str.Contains("set"))
                command_delay += 250;
            if ((command_str.Contains("set") && !command_str.Contains("temp")) ||
                    command_str.Contains("help") || command_str.Contains("getinfo") ||   command_str.Contains("getpeak")  ||
                    command_str.Contains("wf ") || command_str.Contains("wf9600 "))
                command_delay += 2000;
            if (command_str.Contains("stream"))
                command_delay += 5000;
            if (command_str.Contains("wf scan")) 
                command_delay += 8000;
            if (command_str.Contains("setfactorydark"))
                command_delay += 80000;
            if (command_str.Contains("setuserdark"))
                command_delay += 80000;

            return command_delay;
        }
    
        private void set_command_delay(string command_str)
        {            
            udp_receive_time_out = get_command_delay(command_str);
        }
        

        /// <summary>
        /// Sets the receive wait before sending so the following receive call uses it. Returns the
        /// transport's send result, or 0 for any other transport.
        /// </summary>
        public int send_rtgom_command(string norrador_cmd)
        {
            // set the delay for any special commands or extended response messages that may be send to this serial port

            set_command_delay(norrador_cmd);

            if (transport_type == (int)transport_type_class.transport_serial)
            {
                return norrador_serial.send_text(norrador_cmd);
            }
            if (transport_type == (int)transport_type_class.transport_network)
            {
                return norrador_udp.send_text(norrador_cmd);
            }
            return 0;
        }

        /// <summary>
        /// Reads a single line; only the network path uses the stored wait.
        /// </summary>
        public string receive_rtgom_response()
        {
            if (transport_type == (int)transport_type_class.transport_serial)
            {
                return norrador_serial.receive_line();
            }
            if (transport_type == (int)transport_type_class.transport_network)
            {
                return norrador_udp.receive_line(udp_receive_time_out);
            }
            return "Error";
        }
        
        /// <summary>
        /// Sends and reads up to max_retries times, treating any reply containing "Error" or "-999"
        /// as a failure and a failed send as "Send Error". It returns the last reply even when
        /// every attempt failed, and returns null when max_retries is 0 or less because the loop
        /// never runs. With max_retries 2 the test count &gt; -3 holds on every failure, so each
        /// failed attempt is followed by a 100 ms pause.
        /// </summary>
        public string send_generic_rtgom_command(string command_str)
        {
            string norrador_response = null;
            int count = 0;
            bool done = false;
            while (!done && count < max_retries)
            {
                if (send_rtgom_command(command_str) == 0)
                {
                    norrador_response = receive_rtgom_response();
                    
                }
                else
                    norrador_response = "Send Error";
                if (norrador_response.Contains("Error") || norrador_response.Contains("-999"))
                {
                    count++;
                    if (count > (max_retries - 5))
                        System.Threading.Thread.Sleep(100);
                }
                else
                    done = true;

            }           
            
            return norrador_response;
        }

        public string receive_rtgom_response_all()
        {
            if (transport_type == (int)transport_type_class.transport_serial)
            {
                return norrador_serial.receive_all();
            }
            if (transport_type == (int)transport_type_class.transport_network)
            {
                return norrador_udp.receive_all(udp_receive_time_out);
            }
            return "Error";
        }

        /// <summary>
        /// Commands matching any of these substrings are read as a block with
        /// receive_rtgom_response_all instead of as one line.
        /// </summary>
        bool multi_line_response(string command_str)
        {
            if (command_str.Contains("getlogdata") || command_str.Contains("getall") ||
                command_str.Contains("getinfo") || command_str.Contains("help") || command_str.Contains("getpeak") ||
                command_str.Contains("wf") || command_str.Contains("stream"))
                return true;
            return false;
        }

        /// <summary>
        /// Works like send_generic_rtgom_command, except that multi-line commands are read as a
        /// block. On serial the full command delay is slept before reading, since the serial read
        /// takes no wait value; on network the wait is passed to the receive call instead.
        /// </summary>
        public string send_generic_rtgom_command_receive_all(string command_str)
        {
            string norrador_response = null;
            int count = 0;
            bool done = false;
            bool multi_line = multi_line_response(command_str);

            while (!done && count < max_retries)
            {
                if (send_rtgom_command(command_str) == 0)
                {
                    if (transport_type == (int)transport_type_class.transport_serial && multi_line)
                    {
                        Thread.Sleep(get_command_delay(command_str));
                    }
                    
                    if (multi_line)
                    {
                        norrador_response = receive_rtgom_response_all();
                    }
                    else
                    {
                        norrador_response = receive_rtgom_response();
                    }

                }
                else
                    norrador_response = "Send Error";
                if (norrador_response.Contains("Error") || norrador_response.Contains("-999"))
                {
                    count++;
                    if (count > (max_retries - 5))
                        System.Threading.Thread.Sleep(100);
                }
                else
                    done = true;

            }           
            
            return norrador_response;
        }

        public string getfwversion()
        {
            return send_generic_rtgom_command("getfwversion");
        }
        
        public string getmodelname()
        {
            return send_generic_rtgom_command("getmodelname");
        }

        public string set100perc()
        {
            return send_generic_rtgom_command("set100perc");
        }

        public string getfriendlyname()
        {
            return send_generic_rtgom_command("getfriendlyname");
        }

        public string getauxserialno()
        {
            return send_generic_rtgom_command("getauxserialno");
        }

        public string getdatetime()
        {
            return send_generic_rtgom_command("getdatetime");
        }

        public string getecaldate()
        {
            return send_generic_rtgom_command("getecaldate");
        }

        public string getambientlevel()
        {
            return send_generic_rtgom_command("getambientlevel");
        }

        public string usefeedbackres()
        {
            return send_generic_rtgom_command("usefeedbackres");
        }

        public string getfeedbackres()
        {
            return send_generic_rtgom_command("getfeedbackres");
        }

        public string getsampletime()
        {
            return send_generic_rtgom_command("getsampletime");
        }

        public string getcurrent()
        {
            return send_generic_rtgom_command("getcurrent");
        }

        /// <summary>
        /// Plain "{0}" formatting writes the number with no group separators.
        /// </summary>
        public string usecalfactortemp(int cal_factor_num)
        {
            string command_str = "usecalfactortemp " + String.Format("{0}", cal_factor_num);
            return send_generic_rtgom_command(command_str);
        }

        public string setsampletimetemp(int sampletime_ms)
        {
            return send_generic_rtgom_command("setsampletimetemp " + String.Format("{0}", sampletime_ms));
        }

        public string setfriendlyname(string friendly_name)
        {
            return send_generic_rtgom_command("setfriendlyname " + friendly_name);
        }

        public string usefeedbackrestemp(int rf_num)
        {
            // N0 formats with the current culture's group separator, so 1234 becomes "1,234" under
            // an en-US culture; numbers below 1000 are unchanged.
            return send_generic_rtgom_command("usefeedbackrestemp " + String.Format("{0:N0}", rf_num));
        }

        public string erasecalfactor(int factor_no)
        {
            return send_generic_rtgom_command("erasecalfactor " + String.Format("{0:N0}",factor_no));
        }

        public string setdatetime(string dt_str)
        {
            return send_generic_rtgom_command("setdatetime " + dt_str);
        }

        public string getcalfactor(int factor_no)
        {
            return send_generic_rtgom_command("getcalfactor " + String.Format("{0:N0}",factor_no));
        }

        public string set0vbias()
        {
            return send_generic_rtgom_command("set0vbias");
        }

        public string set5vbias()
        {
            return send_generic_rtgom_command("set5vbias");
        }

        public string clearambientlevel()
        {
            return send_generic_rtgom_command("clearambientlevel");
        }

        public string setambientlevel()
        {
            return send_generic_rtgom_command("setambientlevel");
        }

        public string startpeak()
        {
            return send_generic_rtgom_command("startpeak");
        }

        public string stoppeak()
        {
            return send_generic_rtgom_command("stoppeak");
        }

        public string startintegrate()
        {
            return send_generic_rtgom_command("startintegrate");
        }

        public string stopintegrate()
        {
            return send_generic_rtgom_command("stopintegrate");
        }

        /// <summary>
        /// Returns 1 if the send fails, 2 if any line is missing or fails to parse, and 0 on
        /// success. Only on success is getlogdata_results replaced, with one [time, value] pair per
        /// record. There are no retries here, and the receive wait is the 100 ms set for
        /// "getlogdata".
        /// </summary>
        public int getlogdata(ref double[][] getlogdata_results)
        {
            if (send_rtgom_command("getlogdata") != 0)
            {
                return 1;
            }

            try
            {
                // The reply starts with three header lines in this order: record count, log rate,
                // and sample time.
                string r = receive_rtgom_response();
                // Convert.ToInt16 throws above 32767 records, which ends in the catch and returns
                // 2.
                int num_records = Convert.ToInt16(r);
                r = receive_rtgom_response();  // skip internal log rate
                // The log rate is parsed only so that a non-number fails the read; i is then
                // reused as the loop counter below.
                int i = Convert.ToInt16(r);
                r = receive_rtgom_response();
                double saved_sample_time = Convert.ToDouble(r);

                double[][] values = new double[num_records][];
                for (i = 0; i < num_records; i++)
                {
                    values[i] = new double[2];
                    r = receive_rtgom_response();
                    string[] r_split = r.Split(',');
                    // Time is rebuilt from the record index, so with a sample time of 0.5, record
                    // 4 gets 2.0. Only the second comma field of each line is kept, and a line
                    // with no comma throws into the catch.
                    values[i][0] = saved_sample_time * i;
                    values[i][1] = Convert.ToDouble(r_split[1]);
                }
                getlogdata_results = values;
            }
            catch
            {
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Returns 1 when the reply contains "Error", and result_val then keeps the caller's value.
        /// A reply that is not a number returns 1 and leaves result_val at 0.0.
        /// </summary>
        public int get_value(string cmd_str,ref double result_val)
        {
            string r = send_generic_rtgom_command(cmd_str);
            if (r.Contains("Error"))
            {
                return 1;
            }
            result_val = 0.0;
            try
            {
                result_val = Convert.ToDouble(r);
            }
            catch
            {
                return 1;
            }

            return 0;
        }
        
        /// <summary>
        /// This overload sends "gc", unlike the string getcurrent above, which sends "getcurrent".
        /// </summary>
        public int getcurrent(ref double return_val)
        {
            return get_value("gc", ref return_val);
        }

        public int getlightlevel(ref double return_val)
        {
            return get_value("gi",ref return_val);
        }

        public int getod(ref double return_val)
        {
            return get_value("getod", ref return_val);
        }

        public int gettrans(ref double return_val)
        {
            return get_value("gettrans", ref return_val);
        }

        public int getpeak(ref double return_val)
        {
            return get_value("getpeak",ref return_val);            
        }

        public int getintegrate(ref double return_val)
        {
            return get_value("getintegrate", ref return_val);
        }

        public int getambienttemp(ref double return_val)
        {
            return get_value("getambienttemp", ref return_val);
        }

        public int gettemp(ref double return_val)
        {
            return get_value("gettemp", ref return_val);
        }
    }

}
