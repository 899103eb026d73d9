// Stand-in for the 1W340 temperature/humidity collectors (TCP 5200), not their firmware.
// Serves one or more devices, each on its own loopback address, answering the client's commands
// from the device state: one reply per request, one Send per reply.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStub
{
    public class DeviceServer : IDisposable
    {
        public const int Port = 5200;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly List<Device> devices = new List<Device>();
        readonly object logLock = new object();

        /// <summary>Where the event lines go ("127.0.0.2 relay 1", ...). Null: nowhere.</summary>
        public TextWriter Log { get; set; }

        public IReadOnlyList<Device> Devices { get { lock (devices) return devices.ToList(); } }

        /// <summary>Specs like "127.0.0.2:B:ds18b20=25.5,sh10=22.5/45,fm75@2=19". Listens on each before returning.</summary>
        public void Start(params string[] deviceSpecs)
        {
            var parsed = deviceSpecs.Select(Parse).ToList();
            foreach (var d in parsed)
            {
                lock (devices)
                {
                    if (devices.Any(x => x.Ip == d.Ip)) throw new ArgumentException("duplicate device " + d.Ip);
                    devices.Add(d);
                }
                Listen(d, OpenListener(d.Ip));
                Say(d.Ip + " listening, " + d.Firmware + ", MAC " + d.Mac + ", probes: " + string.Join(",", d.Probes));
            }
        }

        public void Stop()
        {
            foreach (var d in Devices) Drop(d);
        }

        public void Dispose() { Stop(); }

        /// <summary>The device now on this address, or else the one first started on it.</summary>
        public Device GetDevice(string ip)
        {
            lock (devices)
            {
                var d = devices.FirstOrDefault(x => x.Ip == ip) ?? devices.FirstOrDefault(x => x.OriginalIp == ip);
                if (d == null) throw new ArgumentException("no device " + ip);
                return d;
            }
        }

        /// <summary>Sets probe `index` (command-line order). hum is used by SH10 only; NaN keeps it.</summary>
        public void SetValue(string ip, int index, double temp, double hum = double.NaN)
        {
            var d = GetDevice(ip);
            lock (d.Sync)
            {
                if (index < 0 || index >= d.probes.Count) throw new ArgumentException(ip + " has no probe " + index);
                d.probes[index].Temp = temp;
                if (!double.IsNaN(hum)) d.probes[index].Hum = hum;
            }
        }

        public int GetRelay(string ip) { return GetDevice(ip).Relay; }
        public void SetRelay(string ip, int state) { var d = GetDevice(ip); lock (d.Sync) d.Relay = state; }
        public void SetInput(string ip, int state) { var d = GetDevice(ip); lock (d.Sync) d.Input = state; }

        /// <summary>Leaves the next `requests` requests unanswered, on any connection, as a device that misses them.</summary>
        public void Mute(string ip, int requests) { var d = GetDevice(ip); lock (d.Sync) d.Muted = requests; }

        /// <summary>Stops answering: closes the listener and resets every connection.</summary>
        public void Drop(string ip) { Drop(GetDevice(ip)); }

        /// <summary>Listens again after Drop.</summary>
        public void Back(string ip)
        {
            var d = GetDevice(ip);
            if (!d.Dropped) return;
            Listen(d, OpenListener(d.Ip));
        }

        /// <summary>Runs one stdin command; returns the text to print.</summary>
        public string Execute(string line)
        {
            var a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return "";
            try
            {
                switch (a[0].ToLowerInvariant())
                {
                    case "set":
                        if (a.Length < 4) break;
                        var v = (a[3] + (a.Length > 4 ? "/" + a[4] : "")).Split('/');
                        SetValue(a[1], int.Parse(a[2], Inv), double.Parse(v[0], Inv), v.Length > 1 ? double.Parse(v[1], Inv) : double.NaN);
                        return GetDevice(a[1]).Ip + " probe " + a[2] + " " + GetDevice(a[1]).Probes[int.Parse(a[2], Inv)];
                    case "relay": SetRelay(a[1], int.Parse(a[2], Inv)); return a[1] + " relay " + a[2];
                    case "input": SetInput(a[1], int.Parse(a[2], Inv)); return a[1] + " input " + a[2];
                    case "drop": Drop(a[1]); return a[1] + " dropped";
                    case "back": Back(a[1]); return a[1] + " back";
                    case "show":
                        return string.Join(Environment.NewLine, Devices.Where(d => a.Length < 2 || d == GetDevice(a[1])).Select(Describe));
                }
            }
            catch (Exception e) { return "error: " + e.Message; }
            return "commands: set IP INDEX TEMP[/HUM] | relay IP 0|1 | input IP N | drop IP | back IP | show [IP] | quit";
        }

        static string Describe(Device d)
        {
            return d.Ip + " " + d.Firmware + " MAC " + d.Mac + (d.Dropped ? " DROPPED" : "") + " mask " + d.Netmask + " gw " + d.Gateway +
                   " host " + d.Host + " relay " + d.Relay + " input " + d.Input + " lcd " + d.Lcd.ToString("X2") +
                   " rule " + BitConverter.ToString(d.RelayRule) + " probes " +
                   string.Join(" ", d.Probes.Select((p, i) => i + ":" + p + (p.Kind == ProbeKind.SH10 ? " cal " + p.Cal + "/" + p.HumCal : " cal " + p.Cal)));
        }

        // ---- command line ----

        static Device Parse(string spec)
        {
            var part = spec.Split(new[] { ':' }, 3);
            IPAddress addr;
            if (part.Length < 2 || !IPAddress.TryParse(part[0], out addr) || addr.AddressFamily != AddressFamily.InterNetwork)
                throw new ArgumentException("bad device spec '" + spec + "', want IP:TYPE[:probe,...]");
            string type = part[1].ToUpperInvariant();
            if (type.Length != 1 || "ABCDEG".IndexOf(type[0]) < 0) throw new ArgumentException("type must be A, B, C, D, E or G: " + spec);
            var o = addr.GetAddressBytes();
            var d = new Device { Ip = part[0], OriginalIp = part[0], Type = type[0], Mac = string.Format("00-1E-C0-00-{0:X2}-{1:X2}", o[2], o[3]) };
            var bits = new Dictionary<string, int>();
            foreach (var item in (part.Length > 2 ? part[2] : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = item.Split('=');
                if (kv.Length != 2) throw new ArgumentException("bad probe '" + item + "', want KIND[@2]=VALUE");
                string kind = kv[0].Trim().ToLowerInvariant();
                int channel = 1;
                if (kind == "fm75@2") { kind = "fm75"; channel = 2; }
                else if (kind == "fm75@1") kind = "fm75";
                var p = new Probe { Channel = channel };
                switch (kind)
                {
                    case "ds18b20": p.Kind = ProbeKind.DS18B20; break;
                    case "fm75": p.Kind = ProbeKind.FM75; break;
                    case "max6675": p.Kind = ProbeKind.Max6675; break;
                    case "sh10": p.Kind = ProbeKind.SH10; p.Hum = 50; break;
                    case "ad": p.Kind = ProbeKind.AD; break;
                    case "pio": p.Kind = ProbeKind.PIO; break;
                    default: throw new ArgumentException("unknown probe kind '" + kv[0] + "'");
                }
                if (p.Kind == ProbeKind.Max6675 && !d.Thermocouple) throw new ArgumentException("max6675 needs type E or G: " + spec);
                if (p.Kind == ProbeKind.FM75 && d.Thermocouple) throw new ArgumentException("fm75 needs type A-D: " + spec);
                if (d.Type == 'E' && p.Kind != ProbeKind.Max6675) throw new ArgumentException("type E has max6675 probes only: " + spec);
                var val = kv[1].Split('/');
                p.Temp = double.Parse(val[0], Inv);
                if (val.Length > 1) p.Hum = double.Parse(val[1], Inv);
                string key = kind + channel;
                int n; bits.TryGetValue(key, out n); bits[key] = n + 1;
                p.Bit = n;
                if (n > 7 && (p.Kind == ProbeKind.FM75 || p.Kind == ProbeKind.Max6675 || p.Kind == ProbeKind.SH10))
                    throw new ArgumentException("at most 8 " + kind + " per channel: " + spec);
                if (p.Kind == ProbeKind.DS18B20 || p.Kind == ProbeKind.AD || p.Kind == ProbeKind.PIO)
                {
                    byte family = p.Kind == ProbeKind.DS18B20 ? (byte)0x28 : p.Kind == ProbeKind.AD ? (byte)0x20 : (byte)0x3A;
                    p.Rom = new byte[] { family, 0x1E, o[2], o[3], (byte)d.probes.Count, 0, 0, 0 };
                    p.Rom[7] = Codec.Crc8(p.Rom, 7);
                }
                d.probes.Add(p);
            }
            return d;
        }

        // ---- sockets ----

        static Socket OpenListener(string ip)
        {
            var l = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                l.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                l.Bind(new IPEndPoint(IPAddress.Parse(ip), Port));
                l.Listen(16);
                return l;
            }
            catch { l.Close(); throw; }
        }

        void Listen(Device d, Socket l)
        {
            lock (d.Sync) { d.Listener = l; d.Dropped = false; }
            new Thread(() => AcceptLoop(d, l)) { IsBackground = true, Name = "accept " + d.Ip }.Start();
        }

        void AcceptLoop(Device d, Socket l)
        {
            while (true)
            {
                Socket c;
                try { c = l.Accept(); } catch { return; }
                lock (d.Sync)
                {
                    if (d.Listener != l) { Abort(c); return; }
                    d.Conns.Add(c);
                }
                c.NoDelay = true;
                new Thread(() => Serve(d, c)) { IsBackground = true, Name = "conn " + d.Ip }.Start();
            }
        }

        static void Abort(Socket s)
        {
            try { s.LingerState = new LingerOption(true, 0); } catch { }
            try { s.Close(); } catch { }
        }

        static void AbortAll(Device d)
        {
            List<Socket> conns;
            lock (d.Sync) { conns = d.Conns.ToList(); d.Conns.Clear(); }
            foreach (var c in conns) Abort(c);
        }

        void Drop(Device d)
        {
            Socket l;
            lock (d.Sync) { l = d.Listener; d.Listener = null; d.Dropped = true; }
            if (l != null) try { l.Close(); } catch { }
            AbortAll(d);
        }

        void Serve(Device d, Socket c)
        {
            var buf = new byte[4096];
            try
            {
                while (true)
                {
                    int n = c.Receive(buf);
                    if (n <= 0) break;
                    var req = new byte[n];
                    Array.Copy(buf, req, n);
                    bool reset = false;
                    byte[] reply;
                    lock (d.Sync)
                    {
                        if (d.Muted > 0) { d.Muted--; continue; }
                        if (req[0] == 0xBB) reply = Binary(d, req);
                        else reply = Text(d, Encoding.ASCII.GetString(req).Trim('\0', ' ', '\r', '\n'), out reset);
                    }
                    if (reset) { Reset(d); return; }
                    c.Send(reply);
                }
            }
            catch { }
            finally
            {
                bool mine;
                lock (d.Sync) mine = d.Conns.Remove(c);
                if (mine) try { c.Close(); } catch { }
            }
        }

        void Say(string line)
        {
            var w = Log;
            if (w == null) return;
            lock (logLock) { w.WriteLine(line); w.Flush(); }
        }

        // ---- text commands ----

        byte[] Text(Device d, string cmd, out bool reset)
        {
            reset = false;
            string reply;
            string[] sets = { "set device ipaddress:", "ip", "set device gateway:", "gateway", "set device netmask:", "netmask", "set host ipaddress:", "host" };
            int s = Array.FindIndex(sets, x => cmd.StartsWith(x, StringComparison.Ordinal));
            if (cmd == "call obtafen!" || cmd == "call pcsensor!") reply = "enter config state.\r\n";
            else if (cmd == "bye obtafen!" || cmd == "bye pcsensor!") reply = "exit config state.\r\n";
            else if (cmd == "display configs!") reply = d.Config();
            else if (cmd == "save configs!")
            {
                foreach (var kv in d.Pending) d.Saved[kv.Key] = kv.Value;
                d.Pending.Clear();
                reply = "save configs ok.\r\n";
                Say(d.Ip + " save configs!");
            }
            else if (cmd == "device reset!") { reset = true; return null; }
            else if (s >= 0 && s % 2 == 0)
            {
                string value = cmd.Substring(sets[s].Length).Trim();
                IPAddress a;
                bool ok = IPAddress.TryParse(value, out a) && a.AddressFamily == AddressFamily.InterNetwork;
                if (ok) d.Pending[sets[s + 1]] = value;
                reply = ok ? "OK\r\n" : "ERR\r\n";
                Say(d.Ip + " " + cmd + (ok ? "" : " (rejected)"));
            }
            else reply = "unknown command.\r\n";
            return Encoding.ASCII.GetBytes(reply);
        }

        /// <summary>device reset!: apply the saved settings, move the listener if the IP changed,
        /// then close every connection of the device with RST.</summary>
        void Reset(Device d)
        {
            string newIp = null, oldIp;
            lock (d.Sync)
            {
                oldIp = d.Ip;
                string v;
                if (d.Saved.TryGetValue("gateway", out v)) d.Gateway = v;
                if (d.Saved.TryGetValue("netmask", out v)) d.Netmask = v;
                if (d.Saved.TryGetValue("host", out v)) d.Host = v;
                if (d.Saved.TryGetValue("ip", out v) && v != d.Ip) newIp = v;
                d.Saved.Clear();
                d.Pending.Clear();
            }
            string note = "";
            Socket nl = null, old = null;
            if (newIp != null)
            {
                try
                {
                    lock (devices) if (devices.Any(x => x.Ip == newIp)) throw new InvalidOperationException("address taken by another device");
                    nl = OpenListener(newIp);
                    note = ", now on " + newIp;
                }
                catch (Exception e) { note = ", cannot move to " + newIp + " (" + e.Message + "), stays"; }
            }
            List<Socket> conns;
            lock (devices) lock (d.Sync)
            {
                conns = d.Conns.ToList();
                d.Conns.Clear();
                if (nl != null) { old = d.Listener; d.Listener = nl; d.Ip = newIp; }
            }
            if (nl != null)
            {
                // The new address already listens; a late accept on the old one is refused by AcceptLoop.
                new Thread(() => AcceptLoop(d, nl)) { IsBackground = true, Name = "accept " + newIp }.Start();
                if (old != null) try { old.Close(); } catch { }
            }
            foreach (var c in conns) Abort(c);
            Say(oldIp + " device reset!" + note);
        }

        // ---- binary commands ----

        static byte[] Frame(byte c, byte s, int n, IEnumerable<byte> payload)
        {
            return new byte[] { c, s, 0, (byte)n }.Concat(payload).ToArray();
        }

        static readonly byte[] Ack81 = { 0x81, 0x55, 0x55, 0x55 };
        static readonly byte[] Ack83 = { 0x83, 0x55, 0x55, 0x55 };

        byte[] Binary(Device d, byte[] q)
        {
            byte c = q.Length > 1 ? q[1] : (byte)0, s = q.Length > 2 ? q[2] : (byte)0;
            if (c == 0x80) return Read(d, s);
            if (c == 0x81) return Write(d, s, q);
            if (c == 0x82) return Setting(d, s, q);
            if (c == 0x83 && s == 0x02 && q.Length >= 5)
            {
                d.Relay = q[4];
                Say(d.Ip + " relay " + q[4]);
                return Ack83;
            }
            if (c == 0x84) return Discover(d, s);
            return Frame(c, s, 0, new byte[1]);
        }

        byte[] Read(Device d, byte s)
        {
            switch (s)
            {
                case 0x00: return Values(d, s, ProbeKind.DS18B20, p => Codec.Ds(p.Temp + Codec.DsCal(p.Cal)));
                case 0x01: return Values(d, s, ProbeKind.AD, p => Codec.Word((int)Math.Round(p.Temp)));
                case 0x02: return Values(d, s, ProbeKind.PIO, p => new byte[] { 0, (byte)(int)p.Temp });
                case 0x03: return Frame(0x80, 3, 2, new[] { (byte)d.Input, (byte)d.Relay });
                case 0x04: return Values(d, s, ProbeKind.FM75, p => Codec.Fm(p.Temp));
                case 0x05: return Values(d, s, ProbeKind.SH10, Sh10);
                case 0x06: return Values(d, s, ProbeKind.Max6675, p => Codec.Word((int)Math.Round(p.Temp / 0.25, MidpointRounding.AwayFromZero)));
            }
            return Frame(0x80, s, 0, new byte[1]);
        }

        static byte[] Values(Device d, byte s, ProbeKind kind, Func<Probe, byte[]> encode)
        {
            var list = d.Of(kind);
            return Frame(0x80, s, list.Count, list.SelectMany(encode));
        }

        /// <summary>SH10: tH tL hH hL. Humidity is compensated with the temperature of the same
        /// reply, as the client decodes it (with the calibration it adds).</summary>
        byte[] Sh10(Probe p)
        {
            double cal = Codec.Sixteenths(p.Cal);
            int t = Math.Max(0, Math.Min(65535, Codec.ShTemp(p.Temp, 0)));
            double tt = t * 0.01 - 40 + cal;
            int h = Codec.ShHum(p.Hum, 0, tt);
            return Codec.Word(t).Concat(Codec.Word(h)).ToArray();
        }

        byte[] Write(Device d, byte s, byte[] q)
        {
            byte ii = q.Length > 4 ? q[4] : (byte)0, cc = q.Length > 5 ? q[5] : (byte)0;
            Probe p = null;
            bool probeCmd = true;
            string what;
            switch (s)
            {
                case 0x07:
                    d.Lcd = ii;
                    what = "lcd " + ii.ToString("X2");
                    probeCmd = false;
                    break;
                case 0x00:
                    p = d.Of(ProbeKind.DS18B20).ElementAtOrDefault(ii);
                    if (p != null) p.Cal = cc;
                    what = "ds18b20 calibration " + ii + " = " + cc;
                    break;
                case 0x05: case 0x08: case 0x0F:
                    p = d.Thermocouple ? d.Of(ProbeKind.Max6675).FirstOrDefault(x => x.Bit == ii)
                                       : d.CalChannel(ii >= 8 ? 2 : 1).FirstOrDefault(x => x.Bit == (ii & 7));
                    if (p != null) p.Cal = cc;
                    what = (d.Thermocouple ? "max6675" : "fm75") + " calibration " + ii + " = " + cc;
                    break;
                case 0x06:
                    p = d.Of(ProbeKind.SH10).ElementAtOrDefault(ii);
                    byte hc = q.Length > 6 ? q[6] : (byte)0;
                    if (p != null) { p.Cal = cc; p.HumCal = hc; }
                    what = "sh10 calibration " + ii + " = " + cc + "/" + hc;
                    break;
                case 0x04:
                    for (int i = 0; i < 6; i++) d.rule[i] = q.Length > 4 + i ? q[4 + i] : (byte)0;
                    what = "relay rule " + BitConverter.ToString(d.rule);
                    probeCmd = false;
                    break;
                default:
                    what = "81 " + s.ToString("X2") + " (ignored)";
                    probeCmd = false;
                    break;
            }
            Say(d.Ip + " set " + what + (probeCmd && p == null ? " (no such probe, ignored)" : ""));
            return Ack81;
        }

        byte[] Setting(Device d, byte s, byte[] q)
        {
            switch (s)
            {
                case 0x07:
                    if (d.Type == 'E') return Cals(s, d.CalChannel(1));
                    return Frame(0x82, s, 1, new[] { d.Lcd, (byte)0 });
                case 0x05: return Cals(s, d.CalChannel(q.Length > 4 && q[4] == 1 ? 2 : 1));
                case 0x0F: return Cals(s, d.CalChannel(1));
                case 0x06:
                    var sh = d.Of(ProbeKind.SH10);
                    return Frame(0x82, s, sh.Count, sh.SelectMany(p => new[] { p.Cal, p.HumCal }).Concat(new byte[1]));
                case 0x00:
                    var ds = d.Of(ProbeKind.DS18B20);
                    return Frame(0x82, s, ds.Count, ds.Select(p => p.Cal).Concat(new byte[1]));
                case 0x04: return Frame(0x82, s, 6, d.rule);
            }
            return Frame(0x82, s, 0, new byte[1]);   // includes 82 03: AD count must be 0
        }

        /// <summary>4 + N + 1: the client takes every byte but the last as a calibration.</summary>
        static byte[] Cals(byte s, List<Probe> list)
        {
            return Frame(0x82, s, list.Count, list.Select(p => p.Cal).Concat(new byte[1]));
        }

        byte[] Discover(Device d, byte s)
        {
            switch (s)
            {
                case 0x03: case 0x05: case 0x07:
                    var ch1 = d.CalChannel(1);
                    var ch2 = d.CalChannel(2);
                    return Frame(0x84, s, ch1.Count + ch2.Count, new byte[] { 0, Mask(ch1), 0, Mask(ch2), 0 });
                case 0x04:
                    var sh = d.Of(ProbeKind.SH10);
                    return Frame(0x84, s, sh.Count, new byte[] { 0, Mask(sh), 0 });
                case 0x00: case 0x01: case 0x02:
                    var kind = s == 0 ? ProbeKind.DS18B20 : s == 1 ? ProbeKind.AD : ProbeKind.PIO;
                    var list = d.Of(kind);
                    return Frame(0x84, s, list.Count, list.SelectMany(p => p.Rom).Concat(new byte[1]));
            }
            return Frame(0x84, s, 0, new byte[1]);
        }

        static byte Mask(IEnumerable<Probe> list)
        {
            int m = 0;
            foreach (var p in list) m |= 1 << p.Bit;
            return (byte)m;
        }
    }
}
