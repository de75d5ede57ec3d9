// SlmpManager (stubs/Floware/PLC) against the PLC stand-in (stubs/PlcSim) on a loopback port, with
// the program's tag map (Config/Map_Desmear.xlsx).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Floware.PLC.Model;
using Floware.PLC.SLMP;
using Floware.SQL;
using PlcSim;
using Xunit;

namespace Desmear.Tests
{
    public class PlcSimFixture : IDisposable
    {
        public static readonly string MapPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Map_Desmear.xlsx");
        public static readonly string[] Sheets = { "B_EQ_ALARM", "B_EQ", "B_CIM", "W_EQ", "W_CIM" };
        public readonly PlcSimServer Sim;
        public readonly StandAloneNss Xls = new StandAloneNss();

        public PlcSimFixture()
        {
            Xls.InitXls(MapPath);
            Sim = new PlcSimServer(PlcSimServer.LoadMap(MapPath)) { StepMs = 150 };
            Sim.Start(0);
        }

        public void Dispose() { Sim.Dispose(); }
    }

    public class PlcTests : IClassFixture<PlcSimFixture>
    {
        public class XB { public int Addr { get; set; } public string TagName { get; set; } public bool AutoOff { get; set; } public string Comment { get; set; } }
        public class XW { public int Addr { get; set; } public string TagName { get; set; } public int Point { get; set; } public string Format { get; set; } }

        readonly PlcSimFixture fx;
        public PlcTests(PlcSimFixture fx) { this.fx = fx; }

        /// <summary>A manager whose groups are built from the map the way FormBoot.InitPlc builds them.</summary>
        SlmpManager NewPlc(int port)
        {
            var plc = new SlmpManager();
            plc.Config.IpAddress = "127.0.0.1";
            plc.Config.Port = port;
            plc.Config.MonitorInterval = 50;
            var grpB = new SlmpGroup { Name = "B1", Device = SlmpDevice.B };
            var grpD = new SlmpGroup { Name = "ZR1", Device = SlmpDevice.ZR };
            foreach (var s in PlcSimFixture.Sheets.Take(3))
                foreach (var r in fx.Xls.Nss.ListT<XB>($"SELECT * FROM [{s}$]"))
                    grpB.AddBitBlock(new SlmpBitBlock { Name = r.TagName, Address = r.Addr, IsAutoOff = r.AutoOff, Comment = r.Comment });
            foreach (var s in PlcSimFixture.Sheets.Skip(3))
                foreach (var r in fx.Xls.Nss.ListT<XW>($"SELECT * FROM [{s}$]"))
                    grpD.AddWordBlock(new SlmpWordBlock { Name = r.TagName, Address = r.Addr, Point = r.Point, Format = r.Format });
            plc.AddGroup(grpB);
            plc.AddGroup(grpD);
            return plc;
        }

        SlmpManager Connected()
        {
            var plc = NewPlc(fx.Sim.Port);
            plc.Connect();
            Assert.True(Until(() => plc.IsConnected, 5000), "not connected");
            return plc;
        }

        static bool Until(Func<bool> cond, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!cond()) { if (sw.ElapsedMilliseconds > ms) return false; Thread.Sleep(20); }
            return true;
        }

        [Fact]
        public void WordsAndTextWordsAreWrittenAndReadBack()
        {
            var plc = Connected();
            try
            {
                plc.WriteWord("SCH_CAR1_MOVE_TIME_REQ", 45.6f);              // the program writes a float here
                Assert.Equal(46, plc.ReadWord("SCH_CAR1_MOVE_TIME_REQ").IntValue);
                plc.WriteWord("EQP_MTO", -12);
                Assert.Equal(-12, plc.ReadWord("EQP_MTO").IntValue);
                plc.WriteWord("SCH_PANEL_ID_REQ", 1231235959);               // MMddHHmmss over 2 words
                Assert.Equal(1231235959, plc.ReadWord("SCH_PANEL_ID_REQ").IntValue);
                Assert.Equal("1231235959", fx.Sim.Get("SCH_PANEL_ID_REQ"));

                plc.WriteWord("SCH_CAR2_RECIPE_REQ", "R001");
                var w = plc.ReadWord("SCH_CAR2_RECIPE_REQ");
                Assert.Equal("R001", w.Value);
                Assert.Equal("R001", fx.Sim.Get("SCH_CAR2_RECIPE_REQ"));
                fx.Sim.Set("EQP_INPUT_RECIPE", " r002 ");
                Assert.Equal("R002", plc.ReadWord("EQP_INPUT_RECIPE").TrimValue.ToUpper());
                plc.WriteWord("SCH_CAR2_LOTID_REQ", "LOT-0123456789-ABCDEFG");   // 22 chars into 10 words
                Assert.Equal("LOT-0123456789-ABCDE", plc.ReadWord("SCH_CAR2_LOTID_REQ").Value);

                Assert.Throws<ArgumentOutOfRangeException>(() => plc.WriteWord("EQP_MTO", 70000));
                Assert.Throws<KeyNotFoundException>(() => plc.ReadWord("NO_SUCH_TAG"));
                Assert.Throws<ArgumentException>(() => plc.ReadBit("EQP_MTO"));
            }
            finally { plc.Disconnect(); }
        }

        [Fact]
        public void BitChangeRaisesOnBitChangedOnceAndFirstChgdOnlyOnTheFirstRead()
        {
            fx.Sim.Set("EQP_TANK3_USED", "0");
            var plc = NewPlc(fx.Sim.Port);
            var seen = new ConcurrentQueue<BitBlock>();
            int cycles = 0, connects = 0;
            plc.OnBitChanged += b => { if (b.Name == "EQP_TANK3_USED") seen.Enqueue(b); };
            plc.OnConnect += id => Interlocked.Increment(ref connects);
            plc.OnEveryContdCallbackEnd += c => Interlocked.Increment(ref cycles);
            plc.Connect();
            try
            {
                Assert.True(Until(() => seen.Count == 1, 5000));
                Assert.True(seen.Single().FirstChgd);
                Assert.False(seen.Single().IsBitOn);

                fx.Sim.Set("EQP_TANK3_USED", "1");
                Assert.True(Until(() => seen.Count == 2, 3000));
                int c0 = cycles;
                Assert.True(Until(() => cycles >= c0 + 5, 3000));   // more reads, no more events
                var all = seen.ToArray();
                Assert.Equal(2, all.Length);
                Assert.False(all[1].FirstChgd);
                Assert.True(all[1].IsBitOn);
                Assert.Equal("1", all[1].Value);
                Assert.Equal(1, connects);
            }
            finally { plc.Disconnect(); fx.Sim.Set("EQP_TANK3_USED", "0"); }
        }

        [Fact]
        public void WaitChgBitTimesOutFalseAndSucceedsTrue()
        {
            fx.Sim.Set("EQP_LOAD_INPUT_ENABLE", "0");
            var plc = Connected();
            try
            {
                var sw = Stopwatch.StartNew();
                Assert.False(plc.WaitChgBit(true, 400, "EQP_LOAD_INPUT_ENABLE"));
                Assert.InRange(sw.ElapsedMilliseconds, 400, 2000);

                Task.Delay(300).ContinueWith(_ => fx.Sim.Set("EQP_LOAD_INPUT_ENABLE", "1"));
                sw.Restart();
                Assert.True(plc.WaitChgBit(true, 5000, "EQP_LOAD_INPUT_ENABLE"));
                Assert.InRange(sw.ElapsedMilliseconds, 250, 3000);
                Assert.True(plc.WaitChgBit(false, 0, "EQP_LOAD_INPUT_READY_DUMMY"));
            }
            finally { plc.Disconnect(); fx.Sim.Set("EQP_LOAD_INPUT_ENABLE", "0"); }
        }

        [Fact]
        public void TimedWritesAutoOffDelayedWriteAndHeartBeat()
        {
            var plc = Connected();
            try
            {
                var writes = new ConcurrentQueue<Block>();
                plc.OnWriteComplete += b => writes.Enqueue(b);
                plc.DelayAutoOff = 300;
                plc.WriteBit("SCH_RCP_CHECK_PASS_REPLY", true);              // AutoOff in the map
                Assert.Equal("1", fx.Sim.Get("SCH_RCP_CHECK_PASS_REPLY"));
                Assert.True(plc.WaitChgBit(false, 3000, "SCH_RCP_CHECK_PASS_REPLY"));

                plc.WriteBit("SCH_PROCESS_DELAY", true, 300);               // returns at once
                Assert.Equal("0", fx.Sim.Get("SCH_PROCESS_DELAY"));
                Assert.True(plc.WaitChgBit(true, 3000, "SCH_PROCESS_DELAY"));
                plc.WriteBit("SCH_PROCESS_DELAY", false);
                Assert.True(Until(() => writes.Count(b => b.Name == "SCH_PROCESS_DELAY") == 2, 1000));

                plc.HeartBeat("SCH_ALIVE", 100);
                string v0 = fx.Sim.Get("SCH_ALIVE");
                Assert.True(Until(() => fx.Sim.Get("SCH_ALIVE") != v0, 2000));
            }
            finally { plc.Disconnect(); }
        }

        [Fact]
        public void CarrierJobIsAnsweredEndToEnd()
        {
            fx.Sim.Set("EQP_TANK1_IN_COMP", "1");
            fx.Sim.Set("EQP_TANK2_IN_COMP", "0");
            var plc = Connected();
            var changes = new ConcurrentQueue<string>();
            plc.OnBitChanged += b => { if (!b.FirstChgd) changes.Enqueue(b.Name + "=" + b.Value); };
            try
            {
                // as FormDesmear.Schedule does for carrier 1 moving a panel from tank 1 to tank 2
                plc.WriteWord("SCH_CAR1_FROM_TANK_REQ", 1);
                plc.WriteWord("SCH_CAR1_TO_TANK_REQ", 2);
                plc.WriteWord("SCH_CAR1_PANELID_KEY_IN_REQ", 1214093000);
                plc.WriteWord("SCH_CAR1_RECIPE_REQ", "R001");
                plc.WriteBit("SCH_CAR1_JOB_START_REQ", true);
                Assert.True(plc.WaitChgBit(true, 5000, "EQP_CARRIER1_JOB_START_COMP"));
                plc.WriteBit("SCH_CAR1_JOB_START_REQ", false);
                Assert.True(plc.WaitChgBit(false, 30000, "EQP_TANK1_IN_COMP"));
                Assert.True(plc.WaitChgBit(true, 30000, "EQP_TANK2_IN_COMP"));
                Assert.True(plc.WaitChgBit(true, 30000, "EQP_CARRIER1_JOB_END_REQ"));
                Assert.Equal(2, plc.ReadWord("EQP_CAR1_POS").IntValue);
                plc.WriteWord("SCH_CAR1_FROM_TANK_REQ", 0);
                plc.WriteWord("SCH_CAR1_TO_TANK_REQ", 0);
                plc.WriteBit("SCH_CARRIER1_JOB_END_COMP", true);
                Assert.True(plc.WaitChgBit(false, 6000, "EQP_CARRIER1_JOB_END_REQ"));
                Assert.True(plc.WaitChgBit(false, 6000, "EQP_CARRIER1_JOB_START_COMP"));
                plc.WriteBit("SCH_CARRIER1_JOB_END_COMP", false);

                // the monitor saw each edge of the line in order
                Assert.True(Until(() => changes.Contains("EQP_CARRIER1_JOB_START_COMP=0"), 2000));
                var order = changes.Where(c => c.StartsWith("EQP_")).ToList();
                Assert.Equal(new[] { "EQP_CARRIER1_JOB_START_COMP=1", "EQP_TANK1_IN_COMP=0", "EQP_TANK2_IN_COMP=1",
                    "EQP_CARRIER1_JOB_END_REQ=1", "EQP_CARRIER1_JOB_END_REQ=0", "EQP_CARRIER1_JOB_START_COMP=0" }, order);

                // a move with no load (to 0) only sets the position
                plc.WriteWord("SCH_CAR1_FROM_TANK_REQ", 3);
                plc.WriteBit("SCH_CAR1_JOB_START_REQ", true);
                Assert.True(plc.WaitChgBit(true, 5000, "EQP_CARRIER1_JOB_START_COMP"));
                plc.WriteBit("SCH_CAR1_JOB_START_REQ", false);
                Assert.True(plc.WaitChgBit(true, 30000, "EQP_CARRIER1_JOB_END_REQ"));
                Assert.Equal(3, plc.ReadWord("EQP_CAR1_POS").IntValue);
                Assert.Equal("1", fx.Sim.Get("EQP_TANK2_IN_COMP"));
                plc.WriteBit("SCH_CARRIER1_JOB_END_COMP", true);
                Assert.True(plc.WaitChgBit(false, 6000, "EQP_CARRIER1_JOB_END_REQ"));
                plc.WriteBit("SCH_CARRIER1_JOB_END_COMP", false);
            }
            finally { plc.Disconnect(); }
        }

        [Fact]
        public void ReconnectsAfterThePlcGoesAway()
        {
            var sim = new PlcSimServer(fx.Sim.Tags);
            sim.Start(0);
            int port = sim.Port;
            var plc = NewPlc(port);
            int up = 0, down = 0, first = 0;
            plc.OnConnect += id => Interlocked.Increment(ref up);
            plc.OnDisconnect += id => Interlocked.Increment(ref down);
            plc.OnBitChanged += b => { if (b.Name == "EQP_MAIN_EQ_STATUS" && b.FirstChgd) Interlocked.Increment(ref first); };
            plc.Connect();
            try
            {
                Assert.True(Until(() => first == 1, 5000));
                sim.Dispose();
                Assert.True(Until(() => down == 1 && !plc.IsConnected, 5000));
                Assert.Throws<IOException>(() => plc.ReadBit("EQP_MAIN_EQ_STATUS"));
                sim = new PlcSimServer(fx.Sim.Tags);
                sim.Start(port);
                Assert.True(Until(() => up == 2 && first == 2, 8000));   // values raised again as restored
            }
            finally { plc.Disconnect(); sim.Dispose(); }
        }

        [Fact]
        public void MapLoadsEverySheetWithNoRowLost()
        {
            var rowsInFile = new Dictionary<string, int>();
            using (var zip = new ZipArchive(File.OpenRead(PlcSimFixture.MapPath)))
            {
                var targets = Regex.Matches(ReadEntry(zip, "xl/_rels/workbook.xml.rels"), "<(?:\\w+:)?Relationship [^>]*>").Cast<Match>()
                    .ToDictionary(m => Attr(m.Value, "Id"), m => Attr(m.Value, "Target").TrimStart('/'));
                foreach (Match m in Regex.Matches(ReadEntry(zip, "xl/workbook.xml"), "<(?:\\w+:)?sheet [^>]*>"))
                {
                    string target = targets[Attr(m.Value, "r:id")];
                    string sheetXml = ReadEntry(zip, target.StartsWith("xl/") ? target : "xl/" + target);
                    rowsInFile[Attr(m.Value, "name")] = Regex.Matches(sheetXml, "<(?:\\w+:)?row[ >]").Count - 1;   // less the header
                }
            }
            Assert.Equal(PlcSimFixture.Sheets.OrderBy(s => s), rowsInFile.Keys.OrderBy(s => s));
            var names = new HashSet<string>();
            foreach (var s in PlcSimFixture.Sheets)
            {
                var rows = fx.Xls.Nss.ListT<XW>($"SELECT * FROM [{s}$]");
                Assert.Equal(rowsInFile[s], rows.Count);
                Assert.All(rows, r => Assert.True(names.Add(r.TagName), "duplicate tag " + r.TagName));
            }
            // no two tags share an address of their device
            foreach (var dev in new[] { "B_", "W_" })
            {
                var cells = PlcSimFixture.Sheets.Where(s => s.StartsWith(dev))
                    .SelectMany(s => fx.Xls.Nss.ListT<XW>($"SELECT * FROM [{s}$]"))
                    .SelectMany(r => Enumerable.Range(r.Addr, dev == "B_" ? 1 : Math.Max(r.Point, 1))).ToList();
                Assert.Equal(cells.Count, cells.Distinct().Count());
            }
            var bits = fx.Xls.Nss.ListT<XB>("SELECT * FROM [B_EQ$]");
            Assert.Equal("SCH_CARRIER2_JOB_END_COMP", bits.Single(b => b.TagName == "EQP_CARRIER2_JOB_END_REQ").Comment);
        }

        static string Attr(string element, string name) => Regex.Match(element, " " + name + "=\"([^\"]*)\"").Groups[1].Value;

        static string ReadEntry(ZipArchive zip, string name)
        {
            using (var r = new StreamReader(zip.GetEntry(name).Open())) return r.ReadToEnd();
        }
    }
}
