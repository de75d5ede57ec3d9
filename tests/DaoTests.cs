/*
 * Checks the data layer of SqlManager against a fresh copy of the seed database: move-time
 * arithmetic, carrier choice by tank span, the stage walk, recipe checks, scheduling helpers (free
 * tank, loader entry time, carrier clashes, delay adjustment, in-time changes) and history. xUnit
 * builds a new DaoTests for each fact, so each fact gets its own SeedDb file, and Dispose closes
 * its connection and deletes the file. Tank numbers in the calls follow the seed: LOADER 1, NI1 2,
 * PD1 3, AU1 4.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Desmear.Fw.MODEL;
using Desmear.Fw.SQL;
using Xunit;

namespace Desmear.Tests
{
    /// <summary>A fresh database file made from the seed, deleted afterwards.</summary>
    public class SeedDb : IDisposable
    {
        /// <summary>
        /// A Guid in the name gives each instance its own file, so facts never share a database.
        /// </summary>
        public readonly string File = Path.Combine(Path.GetTempPath(), "desmear_" + Guid.NewGuid().ToString("N") + ".db");
        public SqlManager Sql;

        public SeedDb() { Sql = Open(); }

        public SqlManager Open()
        {
            // The seed script is looked up under Config next to the test binaries.
            return new SqlManager(File, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Seed_Desmear.sql"));
        }

        public void Dispose()
        {
            // Closes the connection first, since the database file is still held open through it.
            Sql.Nss.Connection.Dispose();
            System.IO.File.Delete(File);
        }
    }

    public class DaoTests : IDisposable
    {
        readonly SeedDb db = new SeedDb();
        SqlManager sql => db.Sql;
        /// <summary>
        /// A fixed base time keeps every expected time exact.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 5, 1, 10, 0, 0);

        public void Dispose() { db.Dispose(); }

        static ISchedule Sch(int mat, int seq, string tank, int tankNo, DateTime inTime, DateTime outTime)
        {
            // ProcSec is the span in seconds, e.g. T0 to T0+60 gives 60.
            return new ISchedule { LotID = "LOT", MaterialID = mat, SeqNo = seq, RcpID = "R001", TankID = tank, TankNo = tankNo, InTime = inTime, OutTime = outTime, ProcSec = (int)(outTime - inTime).TotalSeconds };
        }

        [Fact]
        public void MoveTimes_FollowSpeedsAndJobMoveAddsLoadUnloadAndDrip()
        {
            // Moving within the same tank takes no time.
            Assert.Equal(0, sql.Carrier.GetMoveTime(2, 2));
            Assert.Equal(4, sql.Carrier.GetMoveTime(1, 3));   // below HIGH_LOW_SECTION 3: 2 tanks * low 2
            Assert.Equal(5, sql.Carrier.GetMoveTime(5, 1));   // 3 tanks at high 1 + last at low 2
            var cfg = sql.AppConfig.GetKeyVal();
            // load 3 - tank end 1 + move 2 + unload 3
            Assert.Equal(7, sql.Carrier.GetJobMoveTime(cfg, "LOADER", "NI1"));
            // Turns on dripping for NI1 with a 4 s wait, so leaving NI1 costs extra time.
            sql.Tank.ChgK("NI1", x => x.DripUsed == Tank.E_DRIP_USED.USED && x.DripWaitTime == 4);
            // + drip close 1 + open 1 + drip wait 4
            Assert.Equal(13, sql.Carrier.GetJobMoveTime(cfg, "NI1", "PD1"));
        }

        [Fact]
        public void CarrierChoice_CoversBothTanksAndPrefersNearestStart()
        {
            // List(from, to) gives the carriers whose range covers both tank numbers: only CAR1
            // reaches tank 1, both reach tank 3, and neither spans 2 to 4.
            Assert.Equal(new[] { "CAR1" }, sql.Carrier.List(1, 3).Select(x => x.ID));
            Assert.Equal(new[] { "CAR1", "CAR2" }, sql.Carrier.List(3, 3).Select(x => x.ID).OrderBy(x => x));
            Assert.Empty(sql.Carrier.List(2, 4));
            // With both carriers able, CAR2 is chosen for 3 to 3 because its start is nearer.
            Assert.Equal("CAR2", sql.Carrier.SelectCarrier(3, 3).ID);
            // No carrier spans 1 to 5, so the choice comes back null.
            Assert.Null(sql.Carrier.SelectCarrier(1, 5));
            // Tanks 4 and 5 lie in one carrier's range; 2 and 4 do not.
            Assert.True(sql.Carrier.IsSameCarrier(4, 5));
            Assert.False(sql.Carrier.IsSameCarrier(2, 4));
        }

        [Fact]
        public async Task StageWalk_EndsWhenNoUnvisitedStageTankIsLeftInTheSpan()
        {
            // CAR1 (1-3) spans both stage tanks; the target AU1 (4) is not a stage tank.
            sql.Tank.ChgN(x => x.ID == "NI1" || x.ID == "PD1", x => x.Type == Tank.E_TYPE.STAGE);
            // Run on another task with a 5 s cap, so a walk that never ends fails the fact instead
            // of hanging it.
            var walk = Task.Run(() => sql.Carrier.ListStageStep(sql.Tank["LOADER"], sql.Tank["AU1"]));
            Assert.True(walk == await Task.WhenAny(walk, Task.Delay(5000)), "the walk does not end");
            // The walk starts at the start tank and lists the stage tanks in order, without the
            // target AU1.
            Assert.Equal(new[] { "LOADER", "NI1", "PD1" }, (await walk).Select(x => x.ID));
        }

        [Fact]
        public void IsRcpCheck_PassesSeedRecipeAndReportsRangeAndMoveFaults()
        {
            string text = "";
            // A passing check leaves the message text empty.
            Assert.True(sql.Recipe.IsRcpCheck("R001", 5, 5, ref text));
            Assert.Equal("", text);

            Assert.False(sql.Recipe.IsRcpCheck("R001", 11, 0, ref text));   // offset beyond Bounds 10
            Assert.Contains("NI1", text);

            sql.Carrier.ChgK("CAR2", x => x.MinNo == 4);                     // nobody serves PD1(3) -> AU1(4)
            Assert.False(sql.Recipe.IsRcpCheck("R001", 0, 0, ref text));
            Assert.Contains("From : 3 -> To : 4", text);
        }

        [Fact]
        public void AutoRecipe_CheckLeavesStoreAloneAndUpdateSavesGroupTimes()
        {
            string text;
            // The check reports the failing tank by name in the out text.
            Assert.False(sql.Recipe.IsAutoRcpCheck("R001", 15, 60, 60, out text));   // NI low 5 < LimitMin 10
            Assert.Contains("NI1", text);
            Assert.True(sql.Recipe.IsAutoRcpCheck("R001", 100, 120, 90, out text));
            // After a passing check the stored step values are still the seed's, so checking
            // writes nothing.
            Assert.Equal(new[] { 10, 60, 60, 60, 10 }, sql.Recipe.ListByID("R001").Select(x => x.Value));

            Assert.True(sql.Recipe.ChgAutoRcpUpdate("R001", 100, 120, 90));
            // The update writes the three group times into the middle steps and leaves the first
            // and last steps at 10.
            Assert.Equal(new[] { 10, 100, 120, 90, 10 }, sql.Recipe.ListByID("R001").Select(x => x.Value));
        }

        [Fact]
        public void NextUnit_SkipsTankBusyInWindowOrNotUsed()
        {
            var ni = sql.Tank["NI1"];
            var all = new List<ISchedule> { Sch(1, 1, "NI1", 2, T0.AddSeconds(10), T0.AddSeconds(70)) };
            // NI1 is busy from T0+10 to T0+70, which overlaps a 60 s window starting at T0, so no
            // tank is free.
            Assert.Null(sql.ISchedule.NextUnit(all, new List<Tank> { ni }, T0, 600, 60));
            // From T0+70 the window starts just as the job ends, and NI1 is free.
            Assert.Equal("NI1", sql.ISchedule.NextUnit(all, new List<Tank> { ni }, T0.AddSeconds(70), 600, 60).ID);
            // a job inside the window that starts on its start or ends on its end
            Assert.Null(sql.ISchedule.NextUnit(new List<ISchedule> { Sch(1, 1, "NI1", 2, T0, T0.AddSeconds(30)) }, new List<Tank> { ni }, T0, 600, 60));
            Assert.Null(sql.ISchedule.NextUnit(new List<ISchedule> { Sch(1, 1, "NI1", 2, T0.AddSeconds(30), T0.AddSeconds(60)) }, new List<Tank> { ni }, T0, 600, 60));
            // Changes only the Tank object passed in; even with an empty schedule a tank not in
            // use is skipped.
            ni.Used = Tank.E_USED.NOTUSED;
            Assert.Null(sql.ISchedule.NextUnit(new List<ISchedule>(), new List<Tank> { ni }, T0, 600, 60));
        }

        [Fact]
        public void InAbleTime_IsTheLastLoaderEntryPlusThatPanelsTimeInTheLongestStep()
        {
            // With no loader entries yet, the answer is about now.
            Assert.InRange((sql.ISchedule.GetInAbleTime("LOADER") - DateTime.Now).TotalSeconds, -1, 1);
            sql.ISchedule.AddList(new List<ISchedule>
            {
                Sch(2, 0, "LOADER", 1, T0.AddSeconds(-200), T0.AddSeconds(-190)),
                Sch(2, 3, "AU1", 4, T0.AddSeconds(300), T0.AddSeconds(500)),   // the earlier panel, later in AU1
                Sch(1, 0, "LOADER", 1, T0, T0.AddSeconds(10)),
                Sch(1, 3, "AU1", 4, T0.AddSeconds(100), T0.AddSeconds(160)),
            });
            // The last loader entry is material 1 at T0, whose longest step is 60 s in AU1 (its
            // loader step is 10 s), giving T0+60; material 2 entered earlier, so its 200 s in AU1
            // does not count.
            Assert.Equal(T0.AddSeconds(60), sql.ISchedule.GetInAbleTime("LOADER"));
        }

        [Fact]
        public void CarrierCrash_WaitsPastBlockingMoveOrGivesUpOutsideBounds()
        {
            // CAR1 carries another panel LOADER -> NI1, busy until T0+59.
            var other = Sch(2, 0, "LOADER", 1, T0, T0.AddSeconds(52));
            other.ToTankID = "NI1"; other.ToTankNo = 2; other.CarrierID = "CAR1"; other.CarNo = 1;
            // The carrier is busy until OutTime plus OutMoveSec, here 52 + 7 = T0+59.
            other.CarAssignTime = T0.AddSeconds(50); other.OutMoveSec = 7;
            var all = new List<ISchedule> { other };
            var cars = sql.Carrier.All;
            var nis = sql.Recipe.Get("R001", "NI1");
            // A fresh schedule on each call, because GetAvailableCarrier moves OutTime on the
            // object it is given.
            Func<ISchedule> pre = () =>
            {
                var s = Sch(1, 1, "NI1", 2, T0, T0.AddSeconds(60));
                s.ToTankID = "PD1"; s.ToTankNo = 3; s.OutMoveSec = 7; s.RcpMin = 50; s.RcpMax = 70;
                return s;
            };

            Carrier car; DateTime s0, e0, max;
            // A clash is found: no carrier is handed back, and max is when the blocking move ends,
            // T0+59.
            Assert.True(sql.ISchedule.IsCarrierCrash(cars, all, pre(), 3, out car, out s0, out e0, out max));
            Assert.Null(car);
            Assert.Equal(T0.AddSeconds(59), max);

            var preSch = pre();
            car = sql.ISchedule.GetAvailableCarrier(cars, all, preSch, sql.Tank["NI1"], sql.Tank["PD1"], nis, 10, false, false, 60);
            Assert.Equal("CAR1", car.ID);
            Assert.Equal(T0.AddSeconds(65), preSch.OutTime);   // waited 59 - 55 + 1 s
            // The carrier is taken at T0+60.
            Assert.Equal(T0.AddSeconds(60), car.AssignTime);

            // Now busy until 93 + 7 = T0+100; waiting that long would take the step past its
            // bounds, so no carrier is given.
            other.CarAssignTime = T0.AddSeconds(45); other.OutTime = T0.AddSeconds(93);   // busy until T0+100
            Assert.Null(sql.ISchedule.GetAvailableCarrier(cars, all, pre(), sql.Tank["NI1"], sql.Tank["PD1"], nis, 10, false, false, 60));
        }

        [Fact]
        public void AllScheduleAdjust_ShiftsOverdueRunningJobAndLaterSteps()
        {
            int delay;
            sql.ISchedule.AllScheduleAdjust(DateTime.Now, out delay);
            // With an empty schedule nothing is overdue and the delay is 0.
            Assert.Equal(0, delay);

            var now = DateTime.Now;
            var run = Sch(1, 0, "LOADER", 1, now.AddSeconds(-30), now.AddSeconds(-8));
            run.JobState = ISchedule.JOB_STATE.RUN; run.CarAssignTime = now.AddSeconds(-10);
            var next = Sch(1, 1, "NI1", 2, now.AddSeconds(60), now.AddSeconds(120));
            next.CarAssignTime = now.AddSeconds(110);
            sql.ISchedule.AddList(new List<ISchedule> { run, next });

            sql.ISchedule.AllScheduleAdjust(DateTime.Now, out delay);
            // The range allows for the clock ticking over between the test's times and the adjust
            // call.
            Assert.InRange(delay, 15, 16);   // 10 s overdue + 5
            var r = sql.ISchedule[run.ID];
            var n = sql.ISchedule[next.ID];
            // The running job keeps its InTime; its OutTime and the next step's InTime both move
            // by the delay.
            Assert.Equal(run.InTime, r.InTime);
            Assert.InRange((r.OutTime - run.OutTime).TotalSeconds, 15, 16);
            Assert.InRange((n.InTime - next.InTime).TotalSeconds, 15, 16);
            // Both ends of the next step move together, so its 60 s length is unchanged.
            Assert.Equal(60, n.ProcSec);
        }

        [Fact]
        public void ChgSchedule_MovesInTimeAndKeepsOutTime()
        {
            var s = Sch(1, 1, "NI1", 2, T0, T0.AddMinutes(5));
            sql.ISchedule.AddList(new List<ISchedule> { s });
            sql.ISchedule.ChgSchedule(s.ID, "LOT", 1, 1, T0.AddSeconds(-30));
            var r = sql.ISchedule[s.ID];
            Assert.Equal(T0.AddSeconds(-30), r.InTime);
            Assert.Equal(T0.AddMinutes(5), r.OutTime);
            // The new in-time of T0-30 plus the kept out-time of T0+300 gives 330 s.
            Assert.Equal(330, r.ProcSec);
        }

        [Fact]
        public void History_AddCopiesScheduleAndDeletePurgesOldRows()
        {
            var s = Sch(7, 1, "NI1", 2, T0, T0.AddSeconds(60));
            s.JobState = ISchedule.JOB_STATE.COMPLETE;
            sql.ISchedule.AddList(new List<ISchedule> { s, Sch(8, 1, "PD1", 3, T0, T0) });
            sql.HisSchedule.Add(s, T0.AddSeconds(62));
            // An extra history row 31 days old, for the purge on delete to remove.
            sql.HisSchedule.AddN(new HisSchedule { MaterialID = 6, AddTime = DateTime.Now.AddDays(-31) });

            var his = sql.HisSchedule.All.Single(x => x.MaterialID == 7);
            Assert.Equal("NI1", his.TankID);
            Assert.Equal(ISchedule.JOB_STATE.COMPLETE, his.JobState);
            // ActualProcTime is the end given to Add minus InTime: T0+62 - T0 = 62 s.
            Assert.Equal(62, his.ActualProcTime);

            sql.ISchedule.Delete(7);
            // Deleting material 7 removes only its schedule rows; material 8 stays.
            Assert.Equal(new[] { 8 }, sql.ISchedule.All.Select(x => x.MaterialID));
            Assert.Equal(new[] { 7 }, sql.HisSchedule.All.Select(x => x.MaterialID));   // older than HISTORY_BACKUP_DAY 30 is gone
        }
    }
}
