// Stand-in for the 1W340 temperature/humidity collectors (TCP 5200), not their firmware.
// mono DeviceStub.exe IP:TYPE[:probe,...] ...   then commands on standard input.
using System;
using System.Linq;
using System.Threading;

namespace DeviceStub
{
    /// <summary>
    /// Main starts a DeviceServer on the arguments that do not begin with "--". It exits with 2
    /// when there are none or with --help, and with 1 when Start throws. Otherwise it prints
    /// "ready" and answers each stdin line with Execute until quit or exit.
    /// </summary>
    public static class Program
    {
        const string Usage =
@"usage: DeviceStub.exe IP:TYPE[:PROBE,...] ...
  TYPE   A B C D (1W340A-D), E (LAN2thermocouple, Max6675), G (LAN3thermocouple)
  PROBE  ds18b20=T  fm75=T  fm75@2=T (channel 2)  sh10=T/H  max6675=T (E/G)  ad=RAW  pio=STATE
  e.g.   127.0.0.2:B:ds18b20=25.5,ds18b20=30,sh10=22.5/45 127.0.0.3:D:fm75=26.25,fm75@2=19 127.0.0.4:E:max6675=100
stdin: set IP INDEX TEMP[/HUM] | relay IP 0|1 | input IP N | drop IP | back IP | show [IP] | quit
  INDEX = position of the probe in that device's PROBE list, from 0.";

        public static int Main(string[] args)
        {
            var specs = args.Where(a => !a.StartsWith("--", StringComparison.Ordinal)).ToArray();
            if (specs.Length == 0 || args.Contains("--help"))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            var server = new DeviceServer { Log = Console.Out };
            try
            {
                server.Start(specs);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("DeviceStub: " + e.Message);
                server.Stop();
                return 1;
            }
            Console.WriteLine("ready");
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string cmd = line.Trim();
                if (cmd == "quit" || cmd == "exit") { server.Stop(); return 0; }
                if (cmd.Length > 0) Console.WriteLine(server.Execute(cmd));
            }
            // Standard input closed (e.g. started in the background): keep serving until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
