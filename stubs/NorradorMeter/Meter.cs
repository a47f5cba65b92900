// Stand-in for the NORRADOR-OM light meter (a device the tool talks to; none is at hand). It
// listens for commands on UDP port 2000 of its address, gathers the bytes of a sender until "\r",
// and sends the reply, ended by "\r\n", to the same address on the port the tool listens on
// (reply port, as in the tool's Wi-Fi address list). Its photodiode current drifts with time;
// ambient (zero), 100% reference, calibration factors, friendly name, clock offset, sample time,
// range and bias are kept while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NorradorMeter
{
    public class Meter
    {
        public const int COMMAND_PORT = 2000;

        const string OK = "0";
        const string NOT_SET = "-500";
        const string BAD_ARGUMENT = "-501";
        const string EMPTY_SLOT = "-502";

        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        readonly IPAddress address;
        readonly int reply_port;
        readonly object state_lock = new object();
        readonly Random noise = new Random();
        readonly DateTime started = DateTime.UtcNow;
        readonly Dictionary<string, StringBuilder> pending = new Dictionary<string, StringBuilder>();

        UdpClient listener;
        Thread receive_thread;
        Timer sampler;
        volatile bool running;

        string friendly_name;
        double ambient_current;
        double reference_current;
        readonly string[] factor_desc = new string[21];
        readonly double[] factor_sens = new double[21];
        int active_factor = 1;
        int sample_time_ms;
        int feedback_res;
        bool five_volt_bias;
        TimeSpan clock_offset = TimeSpan.Zero;
        bool peak_running;
        double peak;
        bool integrating;
        double integral;
        DateTime last_sample = DateTime.UtcNow;
        readonly List<double> log = new List<double>();

        public Meter(IPAddress address, int reply_port, string friendly_name)
        {
            this.address = address;
            this.reply_port = reply_port;
            this.friendly_name = friendly_name;
            factor_desc[1] = "Factory:W/cm2";
            factor_sens[1] = 1.0e-3;
            factor_desc[2] = "Lamp:lux";
            factor_sens[2] = 5.0e-9;
        }

        public void Start()
        {
            listener = new UdpClient(new IPEndPoint(address, COMMAND_PORT));
            running = true;
            receive_thread = new Thread(receive_loop) { IsBackground = true, Name = "NorradorMeter" };
            receive_thread.Start();
            sampler = new Timer(sample, null, 20, 20);
        }

        public void Stop()
        {
            running = false;
            sampler?.Dispose();
            listener?.Close();
            receive_thread?.Join(1000);
        }

        /// <summary>The photodiode current: a slow swing around 2.5 uA with a little noise.</summary>
        double raw_current()
        {
            double t = (DateTime.UtcNow - started).TotalSeconds;
            double n;
            lock (noise) { n = noise.NextDouble() - 0.5; }
            return 2.5e-6 * (1.0 + 0.2 * Math.Sin(2 * Math.PI * t / 20.0) + 0.01 * n);
        }

        double current()
        {
            return raw_current() - ambient_current;
        }

        double light_level()
        {
            if (factor_desc[active_factor] == null) { return -500; }
            return current() / factor_sens[active_factor];
        }

        /// <summary>Runs every 20 ms: follows the peak, adds to the integral and keeps a short log.</summary>
        void sample(object unused)
        {
            lock (state_lock)
            {
                DateTime now = DateTime.UtcNow;
                double dt = (now - last_sample).TotalSeconds;
                last_sample = now;
                double level = light_level();
                if (level == -500) { return; }
                if (peak_running && level > peak) { peak = level; }
                if (integrating) { integral += level * dt; }
                log.Add(current());
                if (log.Count > 10) { log.RemoveAt(0); }
            }
        }

        void receive_loop()
        {
            while (running)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = listener.Receive(ref from);
                }
                catch (SocketException) { continue; }
                catch (ObjectDisposedException) { return; }

                string key = from.ToString();
                if (!pending.TryGetValue(key, out StringBuilder sb))
                {
                    sb = new StringBuilder();
                    pending[key] = sb;
                }
                sb.Append(Encoding.ASCII.GetString(data));
                string text = sb.ToString();
                int end;
                while ((end = text.IndexOf('\r')) >= 0)
                {
                    string command = text.Substring(0, end).Trim();
                    text = text.Substring(end + 1);
                    if (command.Length > 0) { reply(from.Address, answer(command)); }
                }
                sb.Clear().Append(text);
            }
        }

        void reply(IPAddress to, string text)
        {
            // The tool opens its listener only after its send returns.
            Thread.Sleep(20);
            byte[] data = Encoding.ASCII.GetBytes(text.Replace("\n", "\r\n") + "\r\n");
            using (UdpClient sender = new UdpClient(new IPEndPoint(address, 0)))
            {
                sender.Send(data, data.Length, new IPEndPoint(to, reply_port));
            }
        }

        static string number(double value)
        {
            return value.ToString("0.000e+00", inv);
        }

        static bool slot_argument(string[] args, out int slot)
        {
            slot = 0;
            return args.Length > 1 && int.TryParse(args[1].Replace(",", ""), NumberStyles.Integer, inv, out slot) && slot >= 1 && slot <= 20;
        }

        static bool int_argument(string[] args, out int value)
        {
            value = 0;
            return args.Length > 1 && int.TryParse(args[1].Replace(",", ""), NumberStyles.Integer, inv, out value);
        }

        /// <summary>The reply to one command line.</summary>
        public string answer(string command)
        {
            string[] args = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = command.Length > args[0].Length ? command.Substring(args[0].Length).Trim() : "";
            int slot;
            int value;
            lock (state_lock)
            {
                switch (args[0].ToLowerInvariant())
                {
                    case "getfwversion": return "v2.10";
                    case "getmodelname": return "NORRADOR-OM";
                    case "getauxserialno": return "NOM-004217";
                    case "getecaldate": return "3/14/2024";
                    case "getfriendlyname": return friendly_name;
                    case "setfriendlyname":
                        if (rest.Length == 0 || rest.Length > 30) { return BAD_ARGUMENT; }
                        friendly_name = rest;
                        return OK;
                    case "getdatetime":
                        DateTime clock = DateTime.Now + clock_offset;
                        return clock.ToString("M/d/yyyy H:m:s", inv);
                    case "setdatetime":
                        if (!DateTime.TryParseExact(rest, "M/d/yyyy H:m:s", inv, DateTimeStyles.None, out DateTime set_to)) { return BAD_ARGUMENT; }
                        clock_offset = set_to - DateTime.Now;
                        return OK;
                    case "gc":
                    case "getcurrent": return number(current());
                    case "gi": return number(light_level());
                    case "gettrans":
                        if (reference_current == 0) { return NOT_SET; }
                        return (100.0 * current() / reference_current).ToString("0.000", inv);
                    case "getod":
                        if (reference_current == 0) { return NOT_SET; }
                        return (-Math.Log10(current() / reference_current)).ToString("0.0000", inv);
                    case "set100perc":
                        reference_current = current();
                        return OK;
                    case "clearambientlevel":
                        ambient_current = 0;
                        return OK;
                    case "setambientlevel":
                        ambient_current = raw_current();
                        return OK;
                    case "getambientlevel": return number(ambient_current);
                    case "startpeak":
                        peak_running = true;
                        peak = light_level();
                        return OK;
                    case "stoppeak":
                        peak_running = false;
                        return OK;
                    case "getpeak": return number(peak_running ? Math.Max(peak, light_level()) : peak);
                    case "startintegrate":
                        integral = 0;
                        integrating = true;
                        return OK;
                    case "stopintegrate":
                        integrating = false;
                        return OK;
                    case "getintegrate": return number(integral);
                    case "getcalfactor":
                        if (args.Length == 1) { return active_factor.ToString(inv); }
                        if (!slot_argument(args, out slot)) { return BAD_ARGUMENT; }
                        if (factor_desc[slot] == null) { return EMPTY_SLOT; }
                        return factor_desc[slot] + " " + number(factor_sens[slot]);
                    case "setcalfactor":
                        // setcalfactor <slot> <description[:units]> <sensitivity> <code>
                        if (!slot_argument(args, out slot) || args.Length < 4) { return BAD_ARGUMENT; }
                        if (!double.TryParse(args[3], NumberStyles.Float, inv, out double sens) || sens <= 0) { return BAD_ARGUMENT; }
                        factor_desc[slot] = args[2];
                        factor_sens[slot] = sens;
                        return OK;
                    case "erasecalfactor":
                        if (!slot_argument(args, out slot)) { return BAD_ARGUMENT; }
                        factor_desc[slot] = null;
                        factor_sens[slot] = 0;
                        return OK;
                    case "usecalfactortemp":
                        if (!slot_argument(args, out slot)) { return BAD_ARGUMENT; }
                        if (factor_desc[slot] == null) { return EMPTY_SLOT; }
                        active_factor = slot;
                        return OK;
                    case "setsampletimetemp":
                        if (!int_argument(args, out value) || value < 0) { return BAD_ARGUMENT; }
                        sample_time_ms = value;
                        return OK;
                    case "getsampletime": return sample_time_ms.ToString(inv);
                    case "usefeedbackrestemp":
                        if (!int_argument(args, out value) || value < 0 || value > 4) { return BAD_ARGUMENT; }
                        feedback_res = value;
                        return OK;
                    case "usefeedbackres":
                    case "getfeedbackres": return feedback_res.ToString(inv);
                    case "set0vbias":
                        five_volt_bias = false;
                        return OK;
                    case "set5vbias":
                        five_volt_bias = true;
                        return OK;
                    case "getbias": return five_volt_bias ? "5" : "0";
                    case "gettemp": return (31.2 + (DateTime.UtcNow - started).TotalSeconds % 1 / 10).ToString("0.0", inv);
                    case "getambienttemp": return "23.5";
                    case "getlogdata":
                        StringBuilder sb = new StringBuilder();
                        sb.Append(log.Count.ToString(inv)).Append('\n').Append("1\n").Append("0.02");
                        for (int i = 0; i < log.Count; i++) { sb.Append('\n').Append(i.ToString(inv)).Append(',').Append(number(log[i])); }
                        return sb.ToString();
                    case "help":
                        return "getfwversion getmodelname getfriendlyname setfriendlyname getauxserialno\n" +
                               "getdatetime setdatetime getecaldate gc getcurrent gi gettrans getod getpeak\n" +
                               "getintegrate getambientlevel clearambientlevel setambientlevel set100perc\n" +
                               "startpeak stoppeak startintegrate stopintegrate getcalfactor setcalfactor\n" +
                               "erasecalfactor usecalfactortemp setsampletimetemp getsampletime\n" +
                               "usefeedbackrestemp getfeedbackres set0vbias set5vbias gettemp\n" +
                               "getambienttemp getlogdata help";
                    default: return "unknown command";
                }
            }
        }
    }
}
