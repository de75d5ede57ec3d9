// The SCHEDULE screen's jobs against the PLC stand-in, through FormDesmear and FormBoot
// as Program.Start joins them: loader scheduling, a carrier transfer, a bar carried to the loader,
// the line's requests (recipe info, recipe change, all clear), the dip-time alarm, the QR box, and
// the rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Desmear.Fw.MODEL;
using Xunit;

namespace Desmear.Tests
{
    [Collection("App")]
    public class JobTests : IDisposable
    {
        /// <summary>
        /// One fixture is shared across the collection. Everything a test leaves in the simulator
        /// or the database must be undone in Dispose or in the test's own finally, or the next test
        /// starts from it.
        /// </summary>
        readonly AppFixture fx;
        public JobTests(AppFixture fx) { this.fx = fx; }

        /// <summary>Back to MANUAL, the line's inputs and the alarms off, no schedules or materials.</summary>
        public void Dispose()
        {
            fx.Set("EQP_MAIN_EQ_STATUS", 0);
            foreach (var bit in new[] { "EQP_LOAD_INPUT_READY_PANEL", "EQP_LOAD_INPUT_ENABLE", "EQP_RECIPE_INFO_REQ", "EQP_RCP_CHANGE_REQ",
                "EQP_SCH_ALL_CLEAR_REQ", "EQP_TANK1_IN_COMP", "EQP_TANK2_IN_COMP", "SCH_ALARM_1", "SCH_ALARM_2", "SCH_ALARM_8", "SCH_ALARM_16",
                "SCH_BAR_INPUT_REQ", "SCH_PANEL_BUILT_IN_ENABLE", "SCH_SCHEDULE_COMPLETE" })
                fx.Sim.Set(bit, "0");
            fx.Sim.Set("EQP_INPUT_RECIPE", "");
            fx.Sim.Set("EQP_BCRID", "");
            fx.Sim.Set("SCH_INPUT_ENABLE_TIME", "0");
            // Tanks 1 to 3 get both status and panel id zeroed. Tank 1's status is then also
            // written through fx.Set on the next line.
            for (int n = 1; n <= 3; n++) { fx.Sim.Set($"EQP_TANK{n}_STATUS", "0"); fx.Sim.Set($"EQP_TANK{n}_PANEL_ID", "0"); }
            fx.Set("EQP_TANK1_STATUS", 0);
            // Only schedules and materials are cleared here. History rows are not, which is why
            // the transfer and bar tests delete their own HisSchedule rows.
            fx.Sql.ISchedule.Clean();
            fx.Sql.Material.Clean();
        }

        [Fact]
        public void LoaderPanel_GetsAScheduleThatFollowsTheRecipe()
        {
            // Auto sets the recipe to R001 and the lot to LOT1, so the schedule below is compared
            // with R001's used recipe rows.
            Auto("LOT1");
            Assert.True(AppFixture.Until(() => fx.Sql.ISchedule.All.Count > 0, 15000), "no schedule");
            var steps = fx.Sql.ISchedule.All.OrderBy(x => x.SeqNo).ToList();
            var rcp = fx.Sql.Recipe.ListUsedByID("R001");
            // There is one step per used recipe row. In SeqNo order, each step's TankID equals
            // that row's RcpName.
            Assert.Equal(rcp.Select(x => x.RcpName), steps.Select(x => x.TankID));
            var mat = fx.Sql.Material.All.Single();
            Assert.Equal("LOT1", mat.LotID);
            // Every step belongs to the single material created for LOT1.
            Assert.All(steps, x => Assert.Equal(mat.ID, x.MaterialID));
            // This also fixes the step count at five: the first two steps are on CAR1 and the last
            // three on CAR2.
            Assert.Equal(new[] { "CAR1", "CAR1", "CAR2", "CAR2", "CAR2" }, steps.Select(x => x.CarrierID));
            // Only the first step is checked as RUN; the others may still be waiting.
            Assert.Equal(ISchedule.JOB_STATE.RUN, steps[0].JobState);
            Assert.All(steps, x => Assert.True(x.CarAssignTime > DateTime.Now.AddMinutes(-1) && x.OutTime >= x.InTime));
            for (int i = 1; i < steps.Count; i++)
            {
                // The steps form a chain, each one's ToTankID naming the next step's tank.
                Assert.Equal(steps[i].TankID, steps[i - 1].ToTankID);
                // A one-second slack allows for rounding between the time the panel can enter and
                // the planned entry time.
                Assert.True(steps[i].InTime >= steps[i - 1].InAbleTime.AddSeconds(-1), "step " + i + " starts before the panel can be there");
            }
            // Only the three middle steps, indexes 1 to 3, are compared with the recipe values.
            // The first and last steps are left out.
            Assert.Equal(rcp.Skip(1).Take(3).Select(x => x.Value), steps.Skip(1).Take(3).Select(x => x.RcpValue));
            // The material's database ID is what the program writes to the PLC as the panel id.
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_PANEL_ID_REQ") == mat.ID, 3000), "panel id not sent");
        }

        [Fact]
        public void ScheduledTransfer_CompletesItsHandshakeMovesTheMaterialOnAndWritesHistory()
        {
            // LAST_WAIT_SEC is 3 only while waiting for the NI1 step to start. The old value is
            // written back when the using block ends.
            using (Setting(AppConfig.ID_NAME.LAST_WAIT_SEC, "3"))
            {
                Auto("LOT2");
                Assert.True(AppFixture.Until(() => fx.Sql.ISchedule.All.Any(x => x.TankID == "NI1" && x.JobState == ISchedule.JOB_STATE.RUN), 30000), "NI1 step not running");
            }
            var steps = fx.Sql.ISchedule.All.OrderBy(x => x.SeqNo).ToList();
            // The first step is COMPLETE once the next one, NI1, is running.
            Assert.Equal(ISchedule.JOB_STATE.COMPLETE, steps[0].JobState);
            // the job-end handshake follows; the history row comes after it
            Assert.True(AppFixture.Until(() => fx.Sql.HisSchedule.HasN(x => x.MaterialID == steps[0].MaterialID && x.TankID == "LOADER"), 5000), "no history row");
            // After the job-end handshake, tank 2's in-complete bit stays on. CAR1's start
            // request, end request and end completion are all back to 0.
            Assert.Equal(new[] { "1", "0", "0", "0" }, new[] { "EQP_TANK2_IN_COMP", "SCH_CAR1_JOB_START_REQ", "SCH_CARRIER1_JOB_END_COMP", "EQP_CARRIER1_JOB_END_REQ" }.Select(fx.Sim.Get));
            Assert.Equal(2, fx.Sim.GetInt("EQP_CAR1_POS"));
            // the line reports the panel's new place: the program moves the material and the tanks' status on
            Assert.True(AppFixture.Until(() => fx.Sql.Material[steps[0].MaterialID].TankNo == 2
                && fx.Sql.Tank["LOADER"].Status == Tank.E_STATUS.EMPTY && fx.Sql.Tank["NI1"].Status == Tank.E_STATUS.PANEL, 3000), "the panel's place not followed");
            Assert.True(AppFixture.Until(() => !fx.Sql.Carrier["CAR1"].JobState, 3000));
            // Dispose does not clean history, so the test removes its own rows.
            fx.Sql.HisSchedule.DelN(x => x.MaterialID == steps[0].MaterialID);
        }

        [Fact]
        public void BarInATank_IsCarriedToTheEmptyLoaderOnce_AndItsDummyMaterialIsDeletedThere()
        {
            // The machine goes to AUTO through the simulator. Tank 3 is then given status 1
            // through the fixture.
            fx.Sim.Set("EQP_MAIN_EQ_STATUS", "1");
            fx.Set("EQP_TANK3_STATUS", 1);
            Assert.True(AppFixture.Until(() => fx.Sql.Material.All.Any(x => x.JobType == ISchedule.JOB_TYPE.BAR), 10000), "no bar scheduled");
            // Single also asserts that the bar's dummy material is the only material.
            int bar = fx.Sql.Material.All.Single().ID;
            Assert.True(AppFixture.Until(() => fx.Sql.HisSchedule.HasN(x => x.MaterialID == bar), 30000), "bar not carried");
            // The bar's history has exactly one row, for PD1, the tank it was carried from.
            Assert.Equal(new[] { "PD1" }, fx.Sql.HisSchedule.ListN(x => x.MaterialID == bar).Select(x => x.TankID));
            Assert.True(AppFixture.Until(() => !fx.Sql.Material.HasK(bar)
                && fx.Sql.Tank["LOADER"].Status == Tank.E_STATUS.BAR && fx.Sql.Tank["PD1"].Status == Tank.E_STATUS.EMPTY, 3000), "the bar's place not followed");
            System.Threading.Thread.Sleep(3500);   // a JobSchedule pass: the loader holds the bar, no second one
            // After the pause, neither a material nor a schedule exists, so the bar at the loader
            // did not start another transfer.
            Assert.Empty(fx.Sql.Material.All);
            Assert.Empty(fx.Sql.ISchedule.All);
            fx.Sql.HisSchedule.DelN(x => x.MaterialID == bar);
        }

        [Fact]
        public void BarInABufferTank_IsCarriedToTheEmptyLoaderWhenNoOutputIsDue()
        {
            // PD1 becomes a buffer tank only for this test. The finally block sets it back to TANK
            // so later tests see the normal layout.
            fx.Sql.Tank.ChgK("PD1", x => x.Type == Tank.E_TYPE.BUFFER);
            try
            {
                // A recipe is set, but no unloader step exists, so no output is due when the bar
                // is judged.
                fx.Sim.Set("EQP_INPUT_RECIPE", "R001");
                fx.Sim.Set("EQP_MAIN_EQ_STATUS", "1");
                fx.Set("EQP_TANK3_STATUS", 1);
                Assert.True(AppFixture.Until(() => fx.Sql.Material.All.Any(x => x.JobType == ISchedule.JOB_TYPE.BAR), 10000), "no bar scheduled");
                int bar = fx.Sql.Material.All.Single().ID;
                Assert.True(AppFixture.Until(() => fx.Sql.HisSchedule.HasN(x => x.MaterialID == bar), 30000), "bar not carried");
                fx.Sql.HisSchedule.DelN(x => x.MaterialID == bar);
            }
            finally { fx.Sql.Tank.ChgK("PD1", x => x.Type == Tank.E_TYPE.TANK); }
        }

        [Fact]
        public void RecipeInfoRequest_AnswersPassWithTheTankTimesOrFailWithAlarm2()
        {
            // The five time outputs are zeroed first, so the values compared below can only come
            // from this reply.
            for (int n = 1; n <= 5; n++) fx.Sim.Set($"SCH_TANK{n}_TIME_VALUE", "0");
            // The recipe is sent in lower case, yet R001's values are expected, so the lookup must
            // ignore case.
            fx.Sim.Set("EQP_INPUT_RECIPE", "r001");
            Assert.True(Request("EQP_RECIPE_INFO_REQ", "SCH_RCP_CHECK_PASS_REPLY"));
            Assert.Equal(fx.Sql.Recipe.ListByID("R001").Select(x => x.Value), Enumerable.Range(1, 5).Select(n => fx.Sim.GetInt($"SCH_TANK{n}_TIME_VALUE")));
            Assert.Equal("0", fx.Sim.Get("SCH_ALARM_2"));

            // An unknown recipe must give the fail reply and raise alarm 2.
            fx.Sim.Set("EQP_INPUT_RECIPE", "NONE");
            Assert.True(Request("EQP_RECIPE_INFO_REQ", "SCH_RCP_CHECK_FAIL_REPLY"));
            Assert.Equal("1", fx.Sim.Get("SCH_ALARM_2"));
        }

        [Fact]
        public void RecipeChangeRequest_SavesValidTimesAndRaisesAlarm16OutsideTheGroupLimits()
        {
            try
            {
                fx.Sim.Set("EQP_INPUT_RECIPE", "R001");
                Times(70, 80, 90);
                // NI 70, PD 80 and AU 90 are inside the limits, so they are saved to R001's rows.
                // The NI time is also sent back on tank 2's time output.
                Assert.True(Request("EQP_RCP_CHANGE_REQ", "SCH_RECIPE_CHANGE_OK"));
                Assert.Equal(new[] { 70, 80, 90 }, DipTimes());
                Assert.Equal(70, fx.Sim.GetInt("SCH_TANK2_TIME_VALUE"));

                Times(595, 80, 90);   // 595 + bounds 10 is over the group's 600
                Assert.True(Request("EQP_RCP_CHANGE_REQ", "SCH_ALARM_16"), "no alarm 16");
                // The rejected change leaves the previously saved 70, 80 and 90 untouched.
                Assert.Equal(new[] { 70, 80, 90 }, DipTimes());
            }
            finally { RestoreDipTimes(); }
        }

        [Fact]
        public void AllClearRequest_EmptiesSchedulesAndMaterials()
        {
            // mat.ID is read after AddN, so the test relies on AddN filling in the new row's ID.
            var mat = new Material { LotID = "LOT5", RecipeID = "R001", TankNo = 1 };
            fx.Sql.Material.AddN(mat);
            fx.Sql.ISchedule.AddN(Step("NI1", 2, DateTime.Now, 60, ISchedule.JOB_STATE.WAIT, mat.ID));
            // Linking the material to NI1 lets the test prove that all clear also resets the
            // tank's material id to 0.
            fx.Sql.Tank.ChgMaterialID("NI1", mat.ID);
            fx.Set("EQP_SCH_ALL_CLEAR_REQ", 1);
            Assert.True(AppFixture.Until(() => fx.Sql.ISchedule.All.Count == 0 && fx.Sql.Material.All.Count == 0, 3000));
            Assert.Equal(0, fx.Sql.Tank["NI1"].MaterialID);
        }

        [Fact]
        public void DipTimeAlarm_OnForARunStepPastItsMaxWhileInTheTank_OffWhenNoneIsOver()
        {
            // The step went in 100 s ago. With RcpMax 70, it is 30 s past its maximum.
            var over = Step("NI1", 2, DateTime.Now.AddSeconds(-100), 60, ISchedule.JOB_STATE.RUN, 6);
            over.RcpMax = 70;
            fx.Sql.ISchedule.AddN(over);
            // Tank 2 is NI1. Its in-complete bit makes the step count as being in the tank.
            fx.Set("EQP_TANK2_IN_COMP", 1);
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_ALARM_1") == "1", 5000), "alarm 1 not on");
            // Deleting the only over-time step must turn the alarm back off.
            fx.Sql.ISchedule.DelK(over.ID);
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_ALARM_1") == "0", 5000), "alarm 1 not off");
        }

        [Fact]
        public void QrCode_UpdatesTheDipTimes_AndAMalformedCodeChangesNothing()
        {
            try
            {
                // The dialogs the QR handler raises are answered in order, first with Yes and then
                // with OK.
                fx.Answer(AppFixture.Click("Yes"), AppFixture.Click("OK"));
                // Starting from the 60 that RestoreDipTimes leaves, the expected 90, 80 and 70 are
                // each raised by the 30, 20 and 10 in the code. The lower-case recipe is accepted.
                Qr("A/B/C/r001/1/30/1/20/1/10/X/Y");
                Assert.Equal(new[] { 90, 80, 70 }, DipTimes());

                fx.Answer(AppFixture.Click("OK"));
                // This code has one field fewer than the first. It must leave the times at 90, 80
                // and 70 and only show a dialog answered with OK.
                Qr("A/B/C/R001/2/0/2/0/2/0/X");
                Assert.Equal(new[] { 90, 80, 70 }, DipTimes());
            }
            finally { RestoreDipTimes(); }
        }

        [Fact]
        public void BarInputRequest_OnWhenTheFirstOutputIsBeyondTheThresholdPlusTheInputWaitOrNoneIsDue_OffWhenNearer()
        {
            // SCH_BAR_MIN_TIME 1 min + WAIT_INST 1 min = 120 s; the loader is taken until +60 s, so
            // the input wait is about 60 s and the request needs the first output beyond ~180 s.
            Occupy(30);
            // The unloader step is 600 s ahead, well beyond the ~180 s threshold, so the request
            // must turn on.
            var unload = Step("UNLOADER", 5, DateTime.Now.AddSeconds(600), 0, ISchedule.JOB_STATE.WAIT, 8);
            fx.Sql.ISchedule.AddN(unload);
            fx.Sim.Set("EQP_INPUT_RECIPE", "R001");
            fx.Set("EQP_MAIN_EQ_STATUS", 1);
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_BAR_INPUT_REQ") == "1", 10000), "bar input request not on");

            // The step is moved to 150 s ahead, now inside the ~180 s, so the request must turn
            // off. The lambda's comparisons name the new values for ChgK, as with the tank and
            // carrier changes elsewhere.
            fx.Sql.ISchedule.ChgK(unload.ID, x => x.InTime == DateTime.Now.AddSeconds(150) && x.OutTime == DateTime.Now.AddSeconds(150));
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_BAR_INPUT_REQ") == "0", 10000), "bar input request not off");

            // With no unloader step, no output is due, and the request must come back on.
            fx.Sql.ISchedule.DelK(unload.ID);
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_BAR_INPUT_REQ") == "1", 10000), "bar input request not on with no output due");
        }

        [Fact]
        public void LoaderToTank_DoesNotScheduleALotAlreadyInTheLoaderWithASchedule()
        {
            var mat = new Material { LotID = "LOT9", RecipeID = "R001", TankNo = 1 };
            fx.Sql.Material.AddN(mat);
            // The hand-made step is linked to LOT9's material. LOT9 is then offered at the loader
            // again.
            fx.Sql.ISchedule.AddN(Step("NI1", 2, DateTime.Now.AddSeconds(600), 60, ISchedule.JOB_STATE.WAIT, mat.ID));
            Auto("LOT9");
            for (int pass = 0; pass < 2; pass++)   // _LoaderToTank writes the input-able time (0) before its duplicate check
            {
                // The value 77 is overwritten with 0 only by a scheduling pass. Seeing 0 twice
                // proves at least one full pass ran after the setup.
                fx.Sim.Set("SCH_INPUT_ENABLE_TIME", "77");
                Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_INPUT_ENABLE_TIME") == 0, 10000), "_LoaderToTank did not run");
            }
            // The loader still has the same single material and the one hand-made step, so no
            // duplicate was scheduled.
            Assert.Equal(mat.ID, fx.Sql.Material.All.Single().ID);
            Assert.Single(fx.Sql.ISchedule.All);
        }

        [Fact]
        public void InputAbleTime_WithBuiltInInputFollowsTheLoader_WithoutItCountsDownForABarUntilTheMachineStops()
        {
            fx.Sim.Set("EQP_MAIN_EQ_STATUS", "1");
            fx.Set("EQP_LOAD_INPUT_ENABLE", 1);
            // Built-in input is switched on only for this block and restored when it ends.
            using (Setting(AppConfig.ID_NAME.USE_BUILTIN_INPUT, "1"))
            {
                Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_PANEL_BUILT_IN_ENABLE") == "1", 10000), "built-in input not enabled on an empty loader");

                // a line whose panels leave where they enter, nothing at the unloader
                fx.Sql.Tank.ChgK("UNLOADER", x => x.TankNo == 1);
                // CAR2's MinNo is lowered to 1 together with the unloader's tank number. Both go
                // back to 5 and 3 in the finally block.
                fx.Sql.Carrier.ChgK("CAR2", x => x.MinNo == 1);
                try
                {
                    fx.Set("EQP_INPUT_RECIPE", "R001");
                    // Clearing the bit first means a 1 can only come from the program recomputing
                    // it.
                    fx.Set("SCH_PANEL_BUILT_IN_ENABLE", 0);
                    Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_PANEL_BUILT_IN_ENABLE") == "1", 10000), "built-in input not enabled on a shared loader/unloader");
                }
                finally
                {
                    fx.Sql.Tank.ChgK("UNLOADER", x => x.TankNo == 5);
                    fx.Sql.Carrier.ChgK("CAR2", x => x.MinNo == 3);
                }

                // Once the loader reports status 1, built-in input must turn off.
                fx.Set("EQP_TANK1_STATUS", 1);
                Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_PANEL_BUILT_IN_ENABLE") == "0", 10000), "built-in input still enabled on a full loader");
            }
            Occupy(30);   // so the input-able time is well above 0
            fx.Sim.Set("EQP_INPUT_RECIPE", "R001");
            // This runs after the setting has been undone, so the enable now comes from the bar
            // path.
            Assert.True(AppFixture.Until(() => fx.Sim.Get("SCH_PANEL_BUILT_IN_ENABLE") == "1", 10000), "input not enabled for the bar");
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_INPUT_ENABLE_TIME") > 0, 5000), "no input-able time");
            int first = fx.Sim.GetInt("SCH_INPUT_ENABLE_TIME");
            // A smaller second reading shows the value is being counted down, not just written
            // once.
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_INPUT_ENABLE_TIME") < first, 5000), "the input-able time does not count down");
            // Stopping the machine must reset the input-able time to 0.
            fx.Set("EQP_MAIN_EQ_STATUS", 0);
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_INPUT_ENABLE_TIME") == 0, 5000), "the input-able time stays after the machine stops");
        }

        [Fact]
        public void ChartImage_IsSavedInTheImageFolder()
        {
            // A unique temp folder keeps runs apart. It is deleted in finally even if the
            // assertion fails.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "desmear_img_" + Guid.NewGuid().ToString("N"));
            try
            {
                // Both settings are restored, in reverse order, when the using blocks end.
                using (Setting(AppConfig.ID_NAME.IMAGE_PATH, dir))
                using (Setting(AppConfig.ID_NAME.IMAGE_SNAPSHOT_TIME, "1"))
                    Assert.True(AppFixture.Until(() => System.IO.Directory.Exists(dir) && System.IO.Directory.GetFiles(dir, "*.jpg").Length > 0, 5000), "no chart image in " + dir);
            }
            finally { if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true); }
        }

        /// <summary>MANUAL→AUTO with a panel of R001 (lot) ready at the loader.</summary>
        void Auto(string lot)
        {
            // The recipe and lot are set, then the loader and machine status, and the ready-panel
            // bit is raised last.
            fx.Sim.Set("EQP_INPUT_RECIPE", "R001");
            fx.Sim.Set("EQP_BCRID", lot);
            fx.Sim.Set("EQP_TANK1_STATUS", "2");
            fx.Sim.Set("EQP_MAIN_EQ_STATUS", "1");
            fx.Set("EQP_LOAD_INPUT_READY_PANEL", 1);
        }

        /// <summary>Raises a request bit, polls for the (auto-off) reply at once, lowers the request.</summary>
        bool Request(string req, string reply)
        {
            fx.Sim.Set(req, "1");
            bool got = AppFixture.Until(() => fx.Sim.Get(reply) == "1", 3000);
            // The request is lowered whether or not a reply came, so a failed wait does not leave
            // it raised.
            fx.Set(req, 0);
            return got;
        }

        void Times(int ni, int pd, int au)
        {
            fx.Sim.Set("EQP_AUTO_RCP_NI_TIME", ni.ToString());
            fx.Sim.Set("EQP_AUTO_RCP_PD_TIME", pd.ToString());
            fx.Sim.Set("EQP_AUTO_RCP_AU_TIME", au.ToString());
        }

        int[] DipTimes()
        {
            // The stored R001 values are read in NI1, PD1, AU1 order, matching Times' arguments.
            return new[] { "NI1", "PD1", "AU1" }.Select(t => fx.Sql.Recipe.Get("R001", t).Value).ToArray();
        }

        void RestoreDipTimes()
        {
            // R001's three dip times go back to 60, the value the QR test's expectations start
            // from.
            fx.Sql.Recipe.ChgN(x => x.RcpID == "R001" && (x.RcpName == "NI1" || x.RcpName == "PD1" || x.RcpName == "AU1"), x => x.Value == 60);
        }

        void Qr(string code)
        {
            // The search covers FormBoot's whole control tree. Single throws unless exactly one
            // tbQR exists.
            var tb = (TextBox)fx.Boot.Controls.Find("tbQR", true).Single();
            // The handler is private, so it is found by reflection. Calling it directly with an
            // Enter key press stands in for typing the code.
            var handler = typeof(Desmear.Schedule.FormBoot).GetMethod("tbQR_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            // The text change and the handler call are made through fx.Ui, which is given both
            // steps as one action.
            fx.Ui(() =>
            {
                tb.Text = code;
                handler.Invoke(fx.Boot, new object[] { tb, new KeyPressEventArgs('\r') });
            });
        }

        /// <summary>A hand-made step: no carrier and an assign time far ahead, so the carrier threads and AllScheduleAdjust leave it alone.</summary>
        static ISchedule Step(string tank, int no, DateTime inTime, int sec, ISchedule.JOB_STATE state, int mat)
        {
            // OutTime is inTime plus sec. ProcSec, RcpValue and RcpMax all equal sec unless a test
            // changes them, as the dip-time test does with RcpMax.
            return new ISchedule
            {
                LotID = "HAND", MaterialID = mat, RcpID = "R001", TankID = tank, TankNo = no, InTime = inTime, OutTime = inTime.AddSeconds(sec),
                ProcSec = sec, RcpValue = sec, RcpMax = sec, JobState = state, CarAssignTime = DateTime.Now.AddDays(1),
            };
        }

        /// <summary>Waiting steps that make the loader's next input-able time about 2 x sec from now (GetInAbleTime).</summary>
        void Occupy(int sec)
        {
            // An AU1 step that began 1000 s ago and a loader step starting sec from now. Both are
            // waiting and belong to material 7.
            fx.Sql.ISchedule.AddN(Step("AU1", 4, DateTime.Now.AddSeconds(-1000), sec, ISchedule.JOB_STATE.WAIT, 7));
            fx.Sql.ISchedule.AddN(Step("LOADER", 1, DateTime.Now.AddSeconds(sec), 10, ISchedule.JOB_STATE.WAIT, 7));
        }

        /// <summary>Changes a setting until disposed.</summary>
        IDisposable Setting(AppConfig.ID_NAME id, string value)
        {
            // The same AppConfig object is changed and later changed back. The old value is
            // captured before the change, so Undo restores exactly what was there.
            AppConfig c = fx.Sql.AppConfig[id];
            string old = c.Value;
            c.Value = value;
            fx.Sql.AppConfig.ChgValue(c);
            return new Undo(() => { c.Value = old; fx.Sql.AppConfig.ChgValue(c); });
        }

        /// <summary>
        /// Undo runs its action once per Dispose call, so each using block restores its setting
        /// when it ends.
        /// </summary>
        class Undo : IDisposable
        {
            readonly Action act;
            public Undo(Action act) { this.act = act; }
            public void Dispose() { act(); }
        }
    }
}
