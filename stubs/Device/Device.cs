// Stand-in for the 1W340 temperature/humidity collectors (TCP 5200), not their firmware.
// This file holds a device's state and the value encodings,
// written from the client code in src/TcpTest/ZALDEREN/IpDAL.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace DeviceStub
{
    public enum ProbeKind { DS18B20, FM75, Max6675, SH10, AD, PIO }

    /// <summary>One probe. Temp/Hum are the sensor's values; calibrations are the raw bytes the client wrote. The client
    /// shows the values plus the calibration: it adds FM75, Max6675 and SH10 calibrations itself (IpDAL.GetMax6675Temp, GetTemdata),
    /// the device adds a DS18B20 calibration to the reading it sends (the client does not).</summary>
    public class Probe
    {
        public ProbeKind Kind { get; internal set; }
        /// <summary>FM75: 1 or 2. Others: 1.</summary>
        public int Channel { get; internal set; } = 1;
        /// <summary>FM75/Max6675/SH10: presence bit (= position within its channel). Others: position among its kind.</summary>
        public int Bit { get; internal set; }
        public double Temp { get; internal set; }
        /// <summary>SH10 humidity; AD raw value and PIO state byte are kept in Temp.</summary>
        public double Hum { get; internal set; }
        /// <summary>DS18B20: signed high-nibble byte. FM75/Max6675: the digit code byte. SH10: temperature byte in 1/16.</summary>
        public byte Cal { get; internal set; }
        /// <summary>SH10 humidity calibration byte in 1/16.</summary>
        public byte HumCal { get; internal set; }
        /// <summary>8-byte 1-Wire ROM for DS18B20/AD/PIO, else null.</summary>
        public byte[] Rom { get; internal set; }

        public override string ToString()
        {
            string name = Kind.ToString().ToLowerInvariant() + (Kind == ProbeKind.FM75 && Channel == 2 ? "@2" : "");
            return name + "=" + Codec.Num(Temp) + (Kind == ProbeKind.SH10 ? "/" + Codec.Num(Hum) : "");
        }
    }

    /// <summary>One collector. Read it through DeviceServer.GetDevice; it changes only under its lock.</summary>
    public class Device
    {
        public string Ip { get; internal set; }
        public string OriginalIp { get; internal set; }
        /// <summary>A, B, C, D, E or G.</summary>
        public char Type { get; internal set; }
        public string Firmware
        {
            get { return Type == 'E' ? "LAN2thermocouple" : Type == 'G' ? "LAN3thermocouple" : "1W340" + Type; }
        }
        public bool Thermocouple { get { return Type == 'E' || Type == 'G'; } }
        public string Mac { get; internal set; }
        public string Netmask { get; internal set; } = "255.255.255.0";
        public string Gateway { get; internal set; } = "127.0.0.254";
        public string Host { get; internal set; } = "127.0.0.1";
        public int Relay { get; internal set; }
        public int Input { get; internal set; }
        /// <summary>LCD byte: bit0 show, bits1-2 backlight, bit3 units (1 = °C).</summary>
        public byte Lcd { get; internal set; } = 0x0F;
        /// <summary>Bytes 4-9 of the last BB 81 04 (relay rule), returned at 4-9 by BB 82 04.</summary>
        public byte[] RelayRule { get { lock (Sync) return (byte[])rule.Clone(); } }
        /// <summary>Probes in command-line order (the index used by SetValue and `set`).</summary>
        public IReadOnlyList<Probe> Probes { get { return probes; } }
        public bool Dropped { get; internal set; }
        /// <summary>Requests still to be left unanswered (DeviceServer.Mute).</summary>
        internal int Muted;

        internal readonly byte[] rule = new byte[6];
        internal readonly List<Probe> probes = new List<Probe>();
        internal readonly object Sync = new object();
        internal readonly Dictionary<string, string> Pending = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> Saved = new Dictionary<string, string>();
        internal Socket Listener;
        internal readonly List<Socket> Conns = new List<Socket>();

        /// <summary>Probes of one kind in the client's T-list order (channel 1 bits, then channel 2 bits).</summary>
        public List<Probe> Of(ProbeKind kind)
        {
            return probes.Where(p => p.Kind == kind).OrderBy(p => p.Channel).ThenBy(p => p.Bit).ToList();
        }

        /// <summary>The FM75 probes of one channel, or on E/G the Max6675 probes as channel 1.</summary>
        internal List<Probe> CalChannel(int channel)
        {
            if (Thermocouple) return channel == 1 ? Of(ProbeKind.Max6675) : new List<Probe>();
            return Of(ProbeKind.FM75).Where(p => p.Channel == channel).ToList();
        }

        internal string Config()
        {
            return "MAC:" + Mac + "\r\ndevice netmask:" + Netmask + "\r\ndevice gateway:" + Gateway +
                   "\r\nhost ipaddress:" + Host + "\r\ndevice ipaddress:" + Ip + "\r\nfirmware:" + Firmware + "\r\n";
        }
    }

    /// <summary>Encodings that the client decodes back to the wanted values.</summary>
    public static class Codec
    {
        public static string Num(double v) { return v.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>Signed byte in 1/16 steps (SH10 calibrations, GetSH10Calib).</summary>
        public static double Sixteenths(byte b) { return b <= 127 ? b * 0.0625 : -(256 - b) * 0.0625; }

        /// <summary>DS18B20 calibration: signed high nibble in whole degrees (GetCalibraition).</summary>
        public static int DsCal(byte b) { int n = b / 16; return n >= 8 ? n - 16 : n; }

        /// <summary>FM75/Max6675 calibration the client decodes from a code byte (GetFMxiaozhun).</summary>
        public static double FmCal(byte b)
        {
            string str = b.ToString();
            string code = str.Substring(str.Length - 1), digits = str.Substring(0, str.Length - 1);
            if (b == 0 || digits == "") return 0;
            int p = int.Parse(digits);
            int len = 0;
            if (code == "0" || code == "1") len = digits.Length - 1;
            else if (code == "2" || code == "3") len = digits.Length;
            if (len == 0) return code == "4" ? p : code == "5" ? -p : 0;
            if (code == "1" || code == "2") return p / Math.Pow(10, len);
            if (code == "0" || code == "3") return -p / Math.Pow(10, len);
            return 0;
        }

        public static byte[] Ds(double t)
        {
            int raw = (int)Math.Round(t * 16, MidpointRounding.AwayFromZero) & 0xFFFF;
            return new[] { (byte)(raw >> 8), (byte)raw };
        }

        /// <summary>FM75 in the form the client reads: whole byte plus sixteenths in the high nibble,
        /// negatives as 256 − whole (sign-magnitude). −1 &lt; v &lt; 0 cannot be sent; it goes to 0 or −1.</summary>
        public static byte[] Fm(double v)
        {
            int n = (int)Math.Round(Math.Abs(v) * 16, MidpointRounding.AwayFromZero);
            int whole = n >> 4, frac = n & 15;
            if (v >= 0 || n == 0)
            {
                if (whole > 128) { whole = 128; frac = 15; }
                return new[] { (byte)whole, (byte)(frac << 4) };
            }
            if (whole == 0) return n < 8 ? new byte[] { 0, 0 } : new byte[] { 255, 0 };
            if (whole > 127) { whole = 127; frac = 15; }
            return new[] { (byte)(256 - whole), (byte)(frac << 4) };
        }

        public static byte[] Word(int v)
        {
            v = Math.Max(0, Math.Min(65535, v));
            return new[] { (byte)(v >> 8), (byte)v };
        }

        public static int ShTemp(double t, double cal) { return (int)Math.Round((t - cal + 40) * 100, MidpointRounding.AwayFromZero); }

        /// <summary>The client's GetHUM before clamping.</summary>
        public static double HumForward(int s, double tc)
        {
            return (tc - 25) * (0.01 + 0.00008 * s) + (-0.0000028 * s * s + 0.0405 * s - 4);
        }

        /// <summary>Raw SHT10 humidity that GetHUM(tc, ...) + humCal turns into h.</summary>
        public static int ShHum(double h, double humCal, double tc)
        {
            double target = h - humCal;
            double a = 2.8e-6, b = 0.0405 + 0.00008 * (tc - 25), c = 4 + target - 0.01 * (tc - 25);
            double disc = b * b - 4 * a * c;
            double s = disc <= 0 ? b / (2 * a) : (b - Math.Sqrt(disc)) / (2 * a);
            int lo = (int)Math.Floor(s);
            int best = Math.Abs(HumForward(lo, tc) - target) <= Math.Abs(HumForward(lo + 1, tc) - target) ? lo : lo + 1;
            return Math.Max(0, Math.Min(65535, best));
        }

        /// <summary>Dallas/Maxim 1-Wire CRC8 over the first n bytes.</summary>
        public static byte Crc8(byte[] data, int n)
        {
            byte crc = 0;
            for (int i = 0; i < n; i++)
            {
                byte b = data[i];
                for (int k = 0; k < 8; k++)
                {
                    bool mix = ((crc ^ b) & 1) != 0;
                    crc >>= 1;
                    if (mix) crc ^= 0x8C;
                    b >>= 1;
                }
            }
            return crc;
        }
    }
}
