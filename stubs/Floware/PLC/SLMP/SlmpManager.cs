// Stands in for Floware.PLC.SLMP.SlmpManager of the maker's base library (not available): the
// program's link to the line's PLC. FormBoot.InitPlc adds the tag groups, attaches the handlers and
// calls Connect and HeartBeat("SCH_ALIVE"); the scheduling and transfer jobs read and write tags by
// name (ReadBit/ReadWord/WriteBit/WriteWord/WaitChgBit) and the views react to OnBitChanged and
// OnWordChanged. It speaks SLMP (the MC protocol's 3E binary frame) over TCP: batch read 0x0401 and
// batch write 0x1401, device B (code 0xA0) in bit units, device ZR (code 0xB0) in word units.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Floware.PLC.Model;

namespace Floware.PLC.SLMP
{
    public class SlmpManager
    {
        const ushort CMD_READ = 0x0401, CMD_WRITE = 0x1401;
        const ushort SUB_WORD = 0x0000, SUB_BIT = 0x0001;
        const byte CODE_B = 0xA0, CODE_ZR = 0xB0;
        const int MAX_WORDS = 960, MAX_BITS = 7168;   // points of one batch read in a 3E frame
        const int IO_TIMEOUT_MS = 3000, RETRY_MS = 1000;

        readonly object ioLock = new object();        // one request/response on the socket at a time
        readonly object stateLock = new object();
        readonly List<SlmpGroup> groups = new List<SlmpGroup>();
        readonly Dictionary<string, Block> tags = new Dictionary<string, Block>();
        readonly Dictionary<string, string> last = new Dictionary<string, string>();
        readonly Dictionary<string, int> heartBeats = new Dictionary<string, int>();
        TcpClient client;
        NetworkStream stream;
        volatile bool connected;
        Thread monitor;

        public PFConfig Config { get; } = new PFConfig();
        /// <summary>Milliseconds after which a bit whose block IsAutoOff, written on, is written off.</summary>
        public int DelayAutoOff { get; set; } = 2000;
        public bool IsConnected => connected;

        public event DlgID OnConnect;
        public event DlgID OnDisconnect;
        public event DlgBit OnBitChanged;
        public event DlgWord OnWordChanged;
        public event DlgBlock OnWriteComplete;
        public event DlgLog OnLog;
        public event DlgCfg OnEveryContdCallbackEnd;

        public void AddGroup(SlmpGroup g)
        {
            foreach (var b in g.Blocks)
            {
                if (string.IsNullOrEmpty(b.Name)) throw new ArgumentException("A PLC block has no name (group " + g.Name + ")");
                if ((b is BitBlock) != (g.Device == SlmpDevice.B))
                    throw new ArgumentException($"PLC tag '{b.Name}' does not fit device {g.Device} of group {g.Name}");
            }
            lock (stateLock)
            {
                foreach (var b in g.Blocks)
                {
                    if (tags.ContainsKey(b.Name)) throw new ArgumentException($"PLC tag '{b.Name}' is mapped twice");
                    tags[b.Name] = b;
                }
                groups.Add(g);
            }
        }

        /// <summary>Starts the monitor thread, which connects, reads every group each MonitorInterval ms
        /// and reconnects whenever the PLC goes away.</summary>
        public void Connect()
        {
            lock (stateLock)
            {
                if (monitor != null) return;
                monitor = new Thread(Monitor) { IsBackground = true, Name = "SLMP monitor " + Config.ID };
                monitor.Start();
            }
        }

        public BitBlock ReadBit(string name)
        {
            var map = Find<BitBlock>(name);
            var b = (BitBlock)map.Copy();
            b.FirstChgd = false;
            b.IsBitOn = ReadBits(map.Address, 1)[0];
            return b;
        }

        public WordBlock ReadWord(string name)
        {
            var map = Find<WordBlock>(name);
            var w = (WordBlock)map.Copy();
            w.FirstChgd = false;
            Decode(w, ReadWords(map.Address, map.WordCount), 0);
            return w;
        }

        public void WriteBit(string name, bool on) { WriteBitCore(name, on, true); }

        /// <summary>Writes the bit after delayMs, on a background timer; returns at once.</summary>
        public void WriteBit(string name, bool on, int delayMs)
        {
            Find<BitBlock>(name);
            if (delayMs <= 0) { WriteBit(name, on); return; }
            Later(delayMs, () => WriteBit(name, on));
        }

        /// <summary>Numbers (int, long, float, double, numeric text) into 1 word (Point 0/1) or 2 words
        /// (Point 2, low word first); text into Point words when the block's Format is "ASCII".</summary>
        public void WriteWord(string name, object value)
        {
            var map = Find<WordBlock>(name);
            var w = (WordBlock)map.Copy();
            w.FirstChgd = false;
            WriteWords(map.Address, Encode(w, value));
            Safe(() => OnWriteComplete?.Invoke(w));
        }

        /// <summary>Reads the bit until it is `on` (true) or timeoutMs has passed (false).</summary>
        public bool WaitChgBit(bool on, int timeoutMs, string name)
        {
            Find<BitBlock>(name);
            var sw = Stopwatch.StartNew();
            while (true)
            {
                try { if (ReadBit(name).IsBitOn == on) return true; }
                catch (Exception e) when (e is IOException || e is InvalidOperationException) { }
                long left = timeoutMs - sw.ElapsedMilliseconds;
                if (left <= 0) return false;
                Thread.Sleep((int)Math.Min(50, left));
            }
        }

        /// <summary>Toggles the bit every ms milliseconds while connected, so the PLC sees the program alive.</summary>
        public void HeartBeat(string name, int ms)
        {
            Find<BitBlock>(name);
            lock (stateLock)
            {
                bool running = heartBeats.ContainsKey(name);
                heartBeats[name] = Math.Max(ms, 10);
                if (running) return;
            }
            new Thread(() => Beat(name)) { IsBackground = true, Name = "SLMP heartbeat " + name }.Start();
        }

        /// <summary>Raises OnBitChanged with the block; writes nothing to the PLC.</summary>
        public void FakeBitChgd(BitBlock block) { Safe(() => OnBitChanged?.Invoke(block)); }

        #region monitor
        void Monitor()
        {
            bool wasConnected = false, failLogged = false;
            while (true)
            {
                if (!connected)
                {
                    if (wasConnected)
                    {
                        wasConnected = false;
                        Log($"PLC {Config.ID} disconnected");
                        Safe(() => OnDisconnect?.Invoke(Config.ID));
                    }
                    if (!Open())
                    {
                        if (!failLogged) Log($"PLC {Config.ID} connect to {Config.IpAddress}:{Config.Port} failed, retrying");
                        failLogged = true;
                        Thread.Sleep(RETRY_MS);
                        continue;
                    }
                    failLogged = false;
                    wasConnected = true;
                    lock (last) last.Clear();   // the next read raises every block with FirstChgd
                    Log($"PLC {Config.ID} connected to {Config.IpAddress}:{Config.Port}");
                    Safe(() => OnConnect?.Invoke(Config.ID));
                }
                try
                {
                    Cycle();
                    Safe(() => OnEveryContdCallbackEnd?.Invoke(Config));
                }
                catch (Exception e) { Log($"PLC {Config.ID} read failed: {e.Message}"); }
                Thread.Sleep(Math.Max(Config.MonitorInterval, 10));
            }
        }

        /// <summary>One batch read per group over its blocks' address span, then the events of the
        /// blocks whose value differs from the last read.</summary>
        void Cycle()
        {
            SlmpGroup[] gs;
            lock (stateLock) gs = groups.ToArray();
            var changed = new List<Block>();
            foreach (var g in gs)
            {
                if (g.Blocks.Count == 0) continue;
                int lo = g.Blocks.Min(b => b.Address);
                if (g.Device == SlmpDevice.B)
                {
                    bool[] bits = ReadBits(lo, g.Blocks.Max(b => b.Address) - lo + 1);
                    foreach (BitBlock map in g.Blocks)
                    {
                        var b = (BitBlock)map.Copy();
                        b.IsBitOn = bits[map.Address - lo];
                        Collect(b, changed);
                    }
                }
                else
                {
                    ushort[] words = ReadWords(lo, g.Blocks.Max(b => b.Address + ((WordBlock)b).WordCount) - lo);
                    foreach (WordBlock map in g.Blocks)
                    {
                        var w = (WordBlock)map.Copy();
                        Decode(w, words, map.Address - lo);
                        Collect(w, changed);
                    }
                }
            }
            foreach (var b in changed.OrderBy(b => b.CallbackOrder))
            {
                if (b is BitBlock bit) Safe(() => OnBitChanged?.Invoke(bit));
                else Safe(() => OnWordChanged?.Invoke((WordBlock)b));
            }
        }

        void Collect(Block b, List<Block> changed)
        {
            string v = b.Value;
            lock (last)
            {
                bool first = !last.TryGetValue(b.Name, out string old);
                if (!first && old == v) return;
                last[b.Name] = v;
                b.FirstChgd = first;
            }
            changed.Add(b);
        }

        void Beat(string name)
        {
            bool on = false;
            while (true)
            {
                int ms;
                lock (stateLock) { if (!heartBeats.TryGetValue(name, out ms)) return; }
                Thread.Sleep(ms);
                if (!connected) continue;
                on = !on;
                try { WriteBitCore(name, on, false); } catch (Exception) { }
            }
        }
        #endregion

        #region tags
        T Find<T>(string name) where T : Block
        {
            Block b;
            lock (stateLock) tags.TryGetValue(name ?? string.Empty, out b);
            if (b == null) throw new KeyNotFoundException($"PLC tag '{name}' is not in the tag map");
            if (!(b is T t))
                throw new ArgumentException($"PLC tag '{name}' is a {(b is BitBlock ? "bit" : "word")} tag, not a {(typeof(T) == typeof(BitBlock) ? "bit" : "word")} tag");
            return t;
        }

        void WriteBitCore(string name, bool on, bool report)
        {
            var map = Find<BitBlock>(name);
            WriteBits(map.Address, on);
            if (on && map.IsAutoOff && DelayAutoOff > 0) Later(DelayAutoOff, () => WriteBit(name, false));
            if (!report) return;
            var b = (BitBlock)map.Copy();
            b.FirstChgd = false;
            b.IsBitOn = on;
            Safe(() => OnWriteComplete?.Invoke(b));
        }

        void Later(int ms, Action write)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                try { write(); } catch (Exception e) { Log("PLC delayed write failed: " + e.Message); }
            });
        }

        static void Decode(WordBlock w, ushort[] words, int at)
        {
            if (w.IsText)
            {
                var chars = new char[w.WordCount * 2];
                for (int i = 0; i < w.WordCount; i++)
                {
                    chars[2 * i] = (char)(words[at + i] & 0xFF);
                    chars[2 * i + 1] = (char)(words[at + i] >> 8);
                }
                string s = new string(chars);
                int end = s.IndexOf('\0');
                w.Text = end < 0 ? s : s.Substring(0, end);
                w.IntValue = 0;
            }
            else if (w.WordCount == 2) w.IntValue = (int)(words[at] | (uint)words[at + 1] << 16);
            else w.IntValue = (short)words[at];
        }

        ushort[] Encode(WordBlock w, object value)
        {
            var words = new ushort[w.WordCount];
            if (w.IsText)
            {
                string s = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                if (s.Length > words.Length * 2)
                {
                    Log($"PLC tag '{w.Name}' holds {words.Length * 2} characters, '{s}' is cut");
                    s = s.Substring(0, words.Length * 2);
                }
                for (int i = 0; i < s.Length; i++)
                {
                    int c = s[i] < 0x80 ? s[i] : '?';
                    words[i / 2] |= (ushort)(i % 2 == 0 ? c : c << 8);
                }
                w.Text = s;
                return words;
            }
            long v;
            if (value is string str)
            {
                if (!long.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    throw new ArgumentException($"PLC tag '{w.Name}' holds a number, not '{str}'");
            }
            else if (value is IConvertible) v = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            else throw new ArgumentException($"PLC tag '{w.Name}' holds a number, not {value ?? "null"}");
            bool two = words.Length == 2;
            long min = two ? int.MinValue : short.MinValue, max = two ? uint.MaxValue : ushort.MaxValue;
            if (v < min || v > max)
                throw new ArgumentOutOfRangeException(nameof(value), $"PLC tag '{w.Name}' ({words.Length * 16} bits) cannot hold {v}");
            words[0] = (ushort)(v & 0xFFFF);
            if (two) words[1] = (ushort)((v >> 16) & 0xFFFF);
            Decode(w, words, 0);
            return words;
        }
        #endregion

        #region SLMP
        bool[] ReadBits(int addr, int count)
        {
            var bits = new bool[count];
            for (int off = 0; off < count; off += MAX_BITS)
            {
                int n = Math.Min(MAX_BITS, count - off);
                byte[] d = Exchange(CMD_READ, SUB_BIT, DeviceSpec(addr + off, CODE_B, n, 0), (n + 1) / 2);
                for (int i = 0; i < n; i++)
                    bits[off + i] = ((i % 2 == 0 ? d[i / 2] >> 4 : d[i / 2]) & 0x0F) != 0;
            }
            return bits;
        }

        void WriteBits(int addr, bool on)
        {
            byte[] d = DeviceSpec(addr, CODE_B, 1, 1);
            d[6] = (byte)(on ? 0x10 : 0x00);   // one point: the high nibble
            Exchange(CMD_WRITE, SUB_BIT, d, 0);
        }

        ushort[] ReadWords(int addr, int count)
        {
            var words = new ushort[count];
            for (int off = 0; off < count; off += MAX_WORDS)
            {
                int n = Math.Min(MAX_WORDS, count - off);
                byte[] d = Exchange(CMD_READ, SUB_WORD, DeviceSpec(addr + off, CODE_ZR, n, 0), n * 2);
                for (int i = 0; i < n; i++) words[off + i] = (ushort)(d[2 * i] | d[2 * i + 1] << 8);
            }
            return words;
        }

        void WriteWords(int addr, ushort[] words)
        {
            byte[] d = DeviceSpec(addr, CODE_ZR, words.Length, words.Length * 2);
            for (int i = 0; i < words.Length; i++)
            {
                d[6 + 2 * i] = (byte)words[i];
                d[7 + 2 * i] = (byte)(words[i] >> 8);
            }
            Exchange(CMD_WRITE, SUB_WORD, d, 0);
        }

        /// <summary>Head device number (3 bytes), device code, number of points (2 bytes), then room
        /// for `extra` bytes of write data.</summary>
        static byte[] DeviceSpec(int addr, byte code, int points, int extra)
        {
            var d = new byte[6 + extra];
            d[0] = (byte)addr; d[1] = (byte)(addr >> 8); d[2] = (byte)(addr >> 16);
            d[3] = code;
            d[4] = (byte)points; d[5] = (byte)(points >> 8);
            return d;
        }

        /// <summary>Sends one 3E binary request and returns the response data after the end code.</summary>
        byte[] Exchange(ushort cmd, ushort sub, byte[] data, int expect)
        {
            int len = 6 + data.Length;   // monitoring timer + command + subcommand + data
            var f = new byte[15 + data.Length];
            f[0] = 0x50; f[1] = 0x00;    // subheader
            f[2] = 0x00;                 // network No.
            f[3] = 0xFF;                 // PC No.
            f[4] = 0xFF; f[5] = 0x03;    // request destination module I/O No. 0x03FF
            f[6] = 0x00;                 // request destination module station No.
            f[7] = (byte)len; f[8] = (byte)(len >> 8);
            f[9] = 0x10; f[10] = 0x00;   // monitoring timer 16 x 250 ms
            f[11] = (byte)cmd; f[12] = (byte)(cmd >> 8);
            f[13] = (byte)sub; f[14] = (byte)(sub >> 8);
            Buffer.BlockCopy(data, 0, f, 15, data.Length);
            lock (ioLock)
            {
                if (!connected || stream == null)
                    throw new IOException($"PLC {Config.ID} is not connected ({Config.IpAddress}:{Config.Port})");
                try
                {
                    stream.Write(f, 0, f.Length);
                    byte[] h = ReadExactly(9);
                    if (h[0] != 0xD0 || h[1] != 0x00) throw new IOException("not an SLMP 3E response");
                    byte[] body = ReadExactly(h[7] | h[8] << 8);
                    int end = body[0] | body[1] << 8;
                    if (end != 0)
                        throw new InvalidOperationException($"PLC {Config.ID} answered end code 0x{end:X4} to command 0x{cmd:X4}");
                    if (body.Length - 2 != expect) throw new IOException($"SLMP response has {body.Length - 2} data bytes, {expect} expected");
                    var r = new byte[expect];
                    Buffer.BlockCopy(body, 2, r, 0, expect);
                    return r;
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                    Close();
                    throw new IOException($"PLC {Config.ID} connection lost: {e.Message}", e);
                }
            }
        }

        byte[] ReadExactly(int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) throw new IOException("connection closed by the PLC");
                got += r;
            }
            return b;
        }

        bool Open()
        {
            var c = new TcpClient();
            try
            {
                if (!c.ConnectAsync(Config.IpAddress, Config.Port).Wait(IO_TIMEOUT_MS)) throw new TimeoutException();
                c.NoDelay = true;
                c.ReceiveTimeout = c.SendTimeout = IO_TIMEOUT_MS;
                lock (ioLock) { client = c; stream = c.GetStream(); connected = true; }
                return true;
            }
            catch (Exception) { c.Close(); return false; }
        }

        void Close()
        {
            lock (ioLock)
            {
                connected = false;
                try { stream?.Close(); } catch (Exception) { }
                try { client?.Close(); } catch (Exception) { }
                stream = null;
                client = null;
            }
        }
        #endregion

        void Safe(Action raise)
        {
            try { raise(); } catch (Exception e) { Log("PLC event handler failed: " + e); }
        }

        void Log(string msg)
        {
            try { OnLog?.Invoke(msg); } catch (Exception) { }
        }
    }
}
