// Stand-in for the NORRADOR-OM light meter: starts one meter on an address and waits.
// Usage: NorradorMeter [--ip 127.0.0.1] [--reply-port 2001] [--name NORRADOR-1]
using System;
using System.Net;
using System.Threading;

namespace NorradorMeter
{
    static class Program
    {
        static void Main(string[] args)
        {
            string ip = "127.0.0.1";
            int reply_port = 2001;
            string name = "NORRADOR-1";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--ip") { ip = args[i + 1]; }
                else if (args[i] == "--reply-port") { reply_port = int.Parse(args[i + 1]); }
                else if (args[i] == "--name") { name = args[i + 1]; }
            }

            Meter meter = new Meter(IPAddress.Parse(ip), reply_port, name);
            meter.Start();
            Console.WriteLine("NORRADOR-OM stand-in '{0}' on {1}:{2}, replying to port {3}", name, ip, Meter.COMMAND_PORT, reply_port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
