// Stands in for the line's PLC (a device this machine lacks), as the scheduler sees it through
// Floware.PLC.SLMP.SlmpManager: an SLMP server (MC protocol 3E binary frame, batch read 0x0401 and
// batch write 0x1401; device B in bit units, device ZR in word units) on 127.0.0.1 holding B and ZR
// memory, with the tag names of the program's map (Config/Map_Desmear.xlsx). It answers a carrier job
// the way the line does: SCH_CAR{n}_JOB_START_REQ on -> EQP_CARRIER{n}_JOB_START_COMP on, then
// EQP_TANK{from}_IN_COMP off, EQP_CAR{n}_POS = to, EQP_TANK{to}_IN_COMP on (to 0: a move with no load,
// only POS = from), EQP_CARRIER{n}_JOB_END_REQ on; SCH_CARRIER{n}_JOB_END_COMP on -> JOB_END_REQ and
// JOB_START_COMP off. With a load, the panel's place moves with it: once it has left, EQP_TANK{from}_STATUS
// and _PANEL_ID go to 0 (and the loader's ready bits off when from is the loader's tank); before
// IN_COMP on, EQP_TANK{to}_PANEL_ID = SCH_CAR{n}_PANELID_KEY_IN_REQ and _STATUS = from's old status.
// Nothing more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Floware.SQL;

namespace PlcSim
{
    /// <summary>One tag of the map: a bit in B, or Words words in ZR (text when Format is ASCII).</summary>
    public class SimTag
    {
        public string Name { get; set; }
        public string SubText { get; set; }
        public bool IsBit { get; set; }
        public int Address { get; set; }
        public int Words { get; set; } = 1;
        public bool IsText { get; set; }
    }

    public class PlcSimServer : IDisposable
    {
        const int BITS = 1 << 16, WORDS = 1 << 20;
        const byte CODE_B = 0xA0, CODE_ZR = 0xB0;
        /// <summary>Pause between two steps of a carrier job, so the client sees each edge.</summary>
        public int StepMs { get; set; } = 300;

        readonly bool[] bits = new bool[BITS];
        readonly ushort[] words = new ushort[WORDS];
        readonly object mem = new object();
        readonly Dictionary<string, SimTag> tags;
        readonly List<int> carriers;
        readonly HashSet<int> loaderTanks;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        TcpListener listener;

        public event Action<string> Log;
        public int Port { get; private set; }
        public IReadOnlyCollection<SimTag> Tags => tags.Values;

        public PlcSimServer(IEnumerable<SimTag> map)
        {
            tags = map.ToDictionary(t => t.Name);
            carriers = tags.Keys.Select(k => Regex.Match(k, @"^SCH_CAR(\d+)_JOB_START_REQ$"))
                .Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).OrderBy(n => n).ToList();
            loaderTanks = new HashSet<int>(tags.Values.Where(t => t.SubText == "LOADER").Select(t => Regex.Match(t.Name, @"^EQP_TANK(\d+)_"))
                .Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)));
        }

        /// <summary>The tags of the map's sheets B_EQ_ALARM, B_EQ, B_CIM (bits) and W_EQ, W_CIM (words).</summary>
        public static List<SimTag> LoadMap(string xlsxPath)
        {
            var xls = new StandAloneNss();
            xls.InitXls(xlsxPath);
            var list = new List<SimTag>();
            foreach (var sheet in new[] { "B_EQ_ALARM", "B_EQ", "B_CIM", "W_EQ", "W_CIM" })
            {
                bool bit = sheet.StartsWith("B_");
                foreach (var r in xls.Nss.ListT<MapRow>($"SELECT * FROM [{sheet}$]").Where(r => !string.IsNullOrEmpty(r.TagName)))
                {
                    bool text = string.Equals((r.Format ?? "").Trim(), "ASCII", StringComparison.OrdinalIgnoreCase);
                    list.Add(new SimTag
                    {
                        Name = r.TagName, SubText = r.SubText, IsBit = bit, Address = r.Addr, IsText = !bit && text,
                        Words = bit ? 1 : text ? Math.Max(r.Point, 1) : r.Point == 2 ? 2 : 1,
                    });
                }
            }
            return list;
        }

        public class MapRow
        {
            public int Addr { get; set; }
            public string TagName { get; set; }
            public string SubText { get; set; }
            public int Point { get; set; }
            public string Format { get; set; }
        }

        /// <summary>Listens on 127.0.0.1:port (0 = a free port, see Port) and starts the carrier job watcher.</summary>
        public void Start(int port)
        {
            // A restarted stand-in takes its port back at once, past the closed connections' TIME_WAIT
            // (ReuseAddress); under Mono that would also let two servers share the port, hence the probe.
            if (port != 0 && InUse(port)) throw new IOException($"127.0.0.1:{port} is already in use");
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "PlcSim accept" }.Start();
            new Thread(WatchJobs) { IsBackground = true, Name = "PlcSim jobs" }.Start();
        }

        static bool InUse(int port)
        {
            using (var c = new TcpClient())
            {
                try { return c.ConnectAsync(IPAddress.Loopback, port).Wait(500) && c.Connected; }
                catch (Exception) { return false; }
            }
        }

        public void Dispose()
        {
            stop.Cancel();
            try { listener?.Stop(); } catch (Exception) { }
            lock (clients) { foreach (var c in clients) try { c.Close(); } catch (Exception) { } clients.Clear(); }
        }

        #region tags
        SimTag Tag(string name)
        {
            if (name != null && tags.TryGetValue(name, out var t)) return t;
            throw new KeyNotFoundException($"unknown tag '{name}'");
        }

        /// <summary>The tag's value: "1"/"0" for a bit, the number, or the text.</summary>
        public string Get(string name)
        {
            var t = Tag(name);
            lock (mem)
            {
                if (t.IsBit) return bits[t.Address] ? "1" : "0";
                if (t.IsText)
                {
                    var chars = new List<char>();
                    for (int i = 0; i < t.Words; i++) { chars.Add((char)(words[t.Address + i] & 0xFF)); chars.Add((char)(words[t.Address + i] >> 8)); }
                    return new string(chars.TakeWhile(c => c != '\0').ToArray());
                }
                if (t.Words == 2) return ((int)(words[t.Address] | (uint)words[t.Address + 1] << 16)).ToString(CultureInfo.InvariantCulture);
                return ((short)words[t.Address]).ToString(CultureInfo.InvariantCulture);
            }
        }

        public int GetInt(string name) => int.Parse(Get(name), CultureInfo.InvariantCulture);

        /// <summary>Bit: 1/0/on/off/true/false; number word: an integer; text word: the text.</summary>
        public void Set(string name, string value)
        {
            var t = Tag(name);
            value = value ?? "";
            if (t.IsBit)
            {
                bool on;
                switch (value.Trim().ToLowerInvariant())
                {
                    case "1": case "on": case "true": on = true; break;
                    case "0": case "off": case "false": on = false; break;
                    default: throw new FormatException($"bit {name} takes 1/0, not '{value}'");
                }
                lock (mem) bits[t.Address] = on;
                return;
            }
            var w = new ushort[t.Words];
            if (t.IsText)
            {
                for (int i = 0; i < value.Length && i < w.Length * 2; i++)
                    w[i / 2] |= (ushort)((value[i] < 0x80 ? value[i] : '?') << (i % 2 * 8));
            }
            else
            {
                if (!long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v))
                    throw new FormatException($"word {name} takes a number, not '{value}'");
                w[0] = (ushort)v;
                if (w.Length == 2) w[1] = (ushort)(v >> 16);
            }
            lock (mem) Array.Copy(w, 0, words, t.Address, w.Length);
        }
        #endregion

        #region carrier jobs
        void WatchJobs()
        {
            var was = new Dictionary<string, bool>();
            while (!stop.IsCancellationRequested)
            {
                foreach (int n in carriers)
                {
                    if (Rising(was, $"SCH_CAR{n}_JOB_START_REQ")) { int c = n; Task.Run(() => Job(c)); }
                    if (Rising(was, $"SCH_CARRIER{n}_JOB_END_COMP")) { int c = n; Task.Run(() => JobEnd(c)); }
                }
                stop.Token.WaitHandle.WaitOne(20);
            }
        }

        bool Rising(Dictionary<string, bool> was, string name)
        {
            if (!tags.ContainsKey(name)) return false;
            bool now = Get(name) == "1";
            bool rise = now && was.TryGetValue(name, out bool before) && !before;
            was[name] = now;
            return rise;
        }

        void Job(int n)
        {
            try
            {
                int from = GetInt($"SCH_CAR{n}_FROM_TANK_REQ"), to = GetInt($"SCH_CAR{n}_TO_TANK_REQ");
                Say($"CAR{n} job start: from tank {from} to tank {to}");
                Step($"EQP_CARRIER{n}_JOB_START_COMP", "1");
                if (to != 0)
                {
                    Step($"EQP_TANK{from}_IN_COMP", "0");
                    string status = Get($"EQP_TANK{from}_STATUS");
                    var leave = new List<string> { $"EQP_TANK{from}_STATUS", "0", $"EQP_TANK{from}_PANEL_ID", "0" };
                    if (loaderTanks.Contains(from)) leave.AddRange(new[] { "EQP_LOAD_INPUT_READY_PANEL", "0", "EQP_LOAD_INPUT_READY_DUMMY", "0" });
                    Step(leave.ToArray());
                    Step($"EQP_CAR{n}_POS", to.ToString());
                    Step($"EQP_TANK{to}_PANEL_ID", Get($"SCH_CAR{n}_PANELID_KEY_IN_REQ"), $"EQP_TANK{to}_STATUS", status);
                    Step($"EQP_TANK{to}_IN_COMP", "1");
                }
                else Step($"EQP_CAR{n}_POS", from.ToString());
                Step($"EQP_CARRIER{n}_JOB_END_REQ", "1");
            }
            catch (Exception e) { Say($"CAR{n} job failed: {e.Message}"); }
        }

        void JobEnd(int n)
        {
            try
            {
                Step($"EQP_CARRIER{n}_JOB_END_REQ", "0");
                Step($"EQP_CARRIER{n}_JOB_START_COMP", "0");
                Say($"CAR{n} job end");
            }
            catch (Exception e) { Say($"CAR{n} job end failed: {e.Message}"); }
        }

        /// <summary>One scan of the line: after StepMs, sets each name to the value that follows it.</summary>
        void Step(params string[] namesAndValues)
        {
            stop.Token.WaitHandle.WaitOne(StepMs);
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                string name = namesAndValues[i], value = namesAndValues[i + 1];
                if (!tags.ContainsKey(name)) { Say($"  {name} is not in the map, skipped"); continue; }
                Set(name, value);
                Say($"  {name} = {value}");
            }
        }

        void Say(string msg) { try { Log?.Invoke(msg); } catch (Exception) { } }
        #endregion

        #region SLMP
        readonly List<TcpClient> clients = new List<TcpClient>();

        void Accept()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                lock (clients) clients.Add(c);
                Say($"client connected from {c.Client.RemoteEndPoint}");
                new Thread(() => Serve(c)) { IsBackground = true, Name = "PlcSim client" }.Start();
            }
        }

        void Serve(TcpClient c)
        {
            try
            {
                var s = c.GetStream();
                while (!stop.IsCancellationRequested)
                {
                    // The request's routing fields (h[2] to h[6]) and its monitoring timer
                    // (body[0] and body[1]) are never checked here: the routing bytes are only
                    // echoed back in the response and error data. A real PLC uses the timer as its
                    // wait limit and the routing fields to reach the addressed station, so a
                    // request meant for another station gets answered here as if it were local.
                    byte[] h = ReadExactly(s, 9);
                    if (h == null) break;
                    if (h[0] != 0x50 || h[1] != 0x00) throw new IOException("not an SLMP 3E binary request");
                    byte[] body = ReadExactly(s, h[7] | h[8] << 8);
                    if (body == null || body.Length < 6) break;
                    ushort cmd = (ushort)(body[2] | body[3] << 8), sub = (ushort)(body[4] | body[5] << 8);
                    byte[] data = new byte[body.Length - 6];
                    Buffer.BlockCopy(body, 6, data, 0, data.Length);
                    int end = Handle(cmd, sub, data, out byte[] reply);
                    if (end != 0)   // error information: the request's access route, command and subcommand
                        reply = new byte[] { h[2], h[3], h[4], h[5], h[6], body[2], body[3], body[4], body[5] };
                    int len = 2 + reply.Length;
                    var r = new byte[11 + reply.Length];
                    r[0] = 0xD0; r[1] = 0x00; r[2] = h[2]; r[3] = h[3]; r[4] = h[4]; r[5] = h[5]; r[6] = h[6];
                    r[7] = (byte)len; r[8] = (byte)(len >> 8); r[9] = (byte)end; r[10] = (byte)(end >> 8);
                    Buffer.BlockCopy(reply, 0, r, 11, reply.Length);
                    s.Write(r, 0, r.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(c);
                c.Close();
                Say("client disconnected");
            }
        }

        static byte[] ReadExactly(Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        /// <summary>Runs one request; returns the end code (0 = normal) and the response data.</summary>
        int Handle(ushort cmd, ushort sub, byte[] d, out byte[] reply)
        {
            reply = new byte[0];
            // Only batch read (0x0401) and batch write (0x1401) are answered; any other command,
            // such as random read (0x0403), gets end code 0xC059 here. A real MELSEC PLC serves
            // those other commands too.
            if ((cmd != 0x0401 && cmd != 0x1401) || d.Length < 6) return 0xC059;
            int addr = d[0] | d[1] << 8 | d[2] << 16, code = d[3], n = d[4] | d[5] << 8;
            bool bitUnits = sub == 0x0001;
            // Here, B is accepted only in bit units (subcommand 0x0001) and ZR only in word units
            // (0x0000); any other device code or pairing gives 0xC059. A real PLC also reads and
            // writes a bit device such as B in word units, 16 points per word.
            if (!((bitUnits && code == CODE_B) || (sub == 0x0000 && code == CODE_ZR))) return 0xC059;
            if (n == 0 || addr + n > (bitUnits ? BITS : WORDS)) return 0xC056;
            lock (mem)
            {
                if (cmd == 0x0401)
                {
                    if (bitUnits)
                    {
                        reply = new byte[(n + 1) / 2];
                        for (int i = 0; i < n; i++) if (bits[addr + i]) reply[i / 2] |= (byte)(i % 2 == 0 ? 0x10 : 0x01);
                    }
                    else
                    {
                        reply = new byte[n * 2];
                        for (int i = 0; i < n; i++) { reply[2 * i] = (byte)words[addr + i]; reply[2 * i + 1] = (byte)(words[addr + i] >> 8); }
                    }
                    return 0;
                }
                if (d.Length < 6 + (bitUnits ? (n + 1) / 2 : n * 2)) return 0xC061;
                for (int i = 0; i < n; i++)
                {
                    if (bitUnits) bits[addr + i] = ((i % 2 == 0 ? d[6 + i / 2] >> 4 : d[6 + i / 2]) & 0x0F) != 0;
                    else words[addr + i] = (ushort)(d[6 + 2 * i] | d[7 + 2 * i] << 8);
                }
                return 0;
            }
        }
        #endregion
    }
}
