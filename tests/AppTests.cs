// The program's start and its views (FormPassword, formConfig, formCarrier, formIOMonitor,
// formHistory), through the forms as FormBoot, FormSetting and FormReport reach them.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Desmear.Fw.MODEL;
using Desmear.Schedule.Forms;
using Desmear.Schedule.Forms.Report;
using Desmear.Schedule.Forms.Setting;
using Xunit;

namespace Desmear.Tests
{
    /// <summary>
    /// Drives the running program through its forms on the UI thread via the shared AppFixture: the
    /// PLC link and heartbeat, the line view, the password dialog, config and carrier grid edits,
    /// the IO monitor and the history report. Every test in the App collection shares one program,
    /// database and simulator, so several tests put back what they change (CAR1's status, EQP_MTO,
    /// the added carrier, the history rows) and later tests can still rely on the seed.
    /// </summary>
    [Collection("App")]
    public class AppTests
    {
        readonly AppFixture fx;
        public AppTests(AppFixture fx) { this.fx = fx; }

        [Fact]
        public void Start_ConnectsThePlcBeatsAliveAndShowsTheSeedLine()
        {
            // Polls the connection label on the UI thread for up to 3 s until it reads CONNECT.
            Assert.True(AppFixture.Until(() => fx.Ui(() => fx.Boot.askDefineState1.Text) == "CONNECT", 3000));
            // Takes the heartbeat value now, then requires the program to write a different value
            // within 3 s.
            int alive = fx.Sim.GetInt("SCH_ALIVE");
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_ALIVE") != alive, 3000), "SCH_ALIVE does not toggle");

            // The second bottom button opens formDesmear, whose jig grid should list the 2 seeded
            // rows.
            fx.Ui(() => fx.Boot.AskBottomB2.PerformClick());
            var desmear = fx.View<FormDesmear>("formDesmear");
            Assert.True(fx.Ui(() => desmear.Visible));
            Assert.Equal(2, fx.Ui(() => ((DataGridView)desmear.Controls.Find("dgvJig", true)[0]).Rows.Count));

            // the line is laid out anew on a resize: the old controls are disposed, a carrier's colour follows its status
            var line = desmear.Controls.Find("pnlTank", true)[0];
            // Kept to prove the resize below throws the old controls away rather than reusing
            // them.
            var old = fx.Ui(() => line.Controls[0]);
            // Written straight to the database from the test thread, and set back to EMPTY in the
            // finally so the shared fixture keeps the seed state.
            fx.Sql.Carrier.ChgStatus("CAR1", Carrier.E_CAR_STATUS.PANEL);
            try
            {
                // Widening the panel triggers the new layout, which reads the PANEL status just
                // written and colours CAR1 Lime.
                fx.Ui(() => { line.Width += 10; });
                Assert.True(old.IsDisposed);
                Assert.Equal(System.Drawing.Color.Lime, fx.Ui(() => line.Controls["CAR1"].BackColor));
            }
            finally { fx.Sql.Carrier.ChgStatus("CAR1", Carrier.E_CAR_STATUS.EMPTY); }
        }

        /// <summary>
        /// Every grid view tested here names its grid control gc, and Find searches nested controls
        /// as well.
        /// </summary>
        static GridView Grid(Form view) { return (GridView)((GridControl)view.Controls.Find("gc", true)[0]).MainView; }

        static int Row(GridView gv, string id)
        {
            // Scans row handles 0 to 99 for an ID cell equal to id and gives 100 when none
            // matches; id.Equals compares against the boxed cell, so only a string cell can match.
            int i = 0;
            while (i < 100 && !id.Equals(gv.GetRowCellValue(i, "ID"))) i++;
            return i;
        }

        /// <summary>
        /// Builds a dialog step that types text into tbPassword and then clicks the named button.
        /// </summary>
        static Action<Form> Password(string text, string button)
        {
            return f => { f.Controls.Find("tbPassword", true)[0].Text = text; AppFixture.Click(button)(f); };
        }

        [Fact]
        public void Password_RefusesAWrongEntryAndOpensTheViewOnTheRightOne()
        {
            var setting = fx.View<FormSetting>("formSetting");
            var config = fx.View<FormConfig>("formConfig");
            // Opens the settings view so its menu buttons can be clicked.
            fx.Ui(() => fx.Boot.AskBottomB3.PerformClick());

            // Five dialogs in order: a wrong password and its message box, an empty password and
            // its message box, then Cancel on the third password prompt, so the steps expect the
            // prompt to come back after each refusal.
            fx.Answer(Password("0000", "OK"), AppFixture.Click("OK"), Password("", "OK"), AppFixture.Click("OK"), AppFixture.Click("Cancel"));
            fx.Ui(() => setting.btnMenu1.PerformClick());
            Assert.False(fx.Ui(() => config.Visible));

            // Only one step is needed this time, because the right password opens the view
            // directly.
            fx.Answer(Password("1234", "OK"));
            fx.Ui(() => setting.btnMenu1.PerformClick());
            Assert.True(fx.Ui(() => config.Visible));
        }

        [Fact]
        public void Config_ValueEditedInTheGridIsSavedAndReadBack()
        {
            var config = fx.View<FormConfig>("formConfig");
            // Show(0) on the settings view brings up formConfig, and Show(1) in the carrier test
            // brings up formCarrier.
            fx.Ui(() => { fx.Boot.AskBottomB3.PerformClick(); fx.View<FormSetting>("formSetting").Show(0); });
            // The ID column holds the enum name, so the row is found by that text.
            string key = AppConfig.ID_NAME.IMAGE_SNAPSHOT_TIME.ToString();
            fx.Ui(() =>
            {
                var gv = Grid(config);
                int h = Row(gv, key);
                gv.SetRowCellValue(h, "Value", "75");
                // True means the grid accepted the edited row and passed it on to be saved.
                Assert.True(gv.UpdateCurrentRow());
            });
            // Read back two ways, as a number through the keyed indexer and as text through a
            // query, so both forms hold 75.
            Assert.Equal(75, fx.Sql.AppConfig[AppConfig.ID_NAME.IMAGE_SNAPSHOT_TIME].IntValue);
            Assert.Equal("75", fx.Sql.AppConfig.GetN(x => x.ID == key).Value);
        }

        [Fact]
        public void Carrier_AddedAndRemovedThroughTheGrid()
        {
            var carrier = fx.View<FormCarrier>("formCarrier");
            fx.Ui(() => { fx.Boot.AskBottomB3.PerformClick(); fx.View<FormSetting>("formSetting").Show(1); });
            fx.Ui(() =>
            {
                var gv = Grid(carrier);
                gv.SetRowCellValue(GridControl.NewItemRowHandle, "ID", "CAR1");
                // CAR1 already exists in the seed, so a new row with that ID is refused.
                Assert.False(gv.UpdateCurrentRow());
                // The same new row gets a fresh ID plus No and MaxNo and is then accepted.
                gv.SetRowCellValue(GridControl.NewItemRowHandle, "ID", "CAR9");
                gv.SetRowCellValue(GridControl.NewItemRowHandle, "No", 9);
                gv.SetRowCellValue(GridControl.NewItemRowHandle, "MaxNo", 5);
                Assert.True(gv.UpdateCurrentRow());
            });
            Assert.Equal(5, fx.Sql.Carrier["CAR9"].MaxNo);

            // Answers Yes to the confirmation that the navigator's Remove opens.
            fx.Answer(AppFixture.Click("Yes"));
            fx.Ui(() =>
            {
                var gv = Grid(carrier);
                // Focusing CAR9 first makes Remove act on that row and not on a seeded one.
                gv.FocusedRowHandle = Row(gv, "CAR9");
                ((GridControl)carrier.Controls.Find("gc", true)[0]).EmbeddedNavigator.Buttons.Remove.PerformClick();
            });
            Assert.False(fx.Sql.Carrier.HasK("CAR9"));
            // After the removal the 2 seeded carriers are all that is left.
            Assert.Equal(2, fx.Sql.Carrier.All.Count);
        }

        [Fact]
        public void IOMonitor_ListsEveryTagAndFollowsItsValue()
        {
            var grid = (DataGridView)fx.View<FormIOMonitor>("formIOMonitor").Controls.Find("dgvIO", true)[0];
            // Column 0 of the IO grid holds the tag name and column 5 its shown value; this reads
            // EQP_MTO's value on the UI thread.
            Func<string> mto = () => fx.Ui(() => grid.Rows.Cast<DataGridViewRow>().First(r => "EQP_MTO".Equals(r.Cells[0].Value)).Cells[5].Value.ToString());
            // Waits until the grid has at least one row for each simulator tag.
            Assert.True(AppFixture.Until(() => fx.Ui(() => grid.Rows.Count) >= fx.Sim.Tags.Count, 3000));
            fx.Sim.Set("EQP_MTO", "3");
            Assert.True(AppFixture.Until(() => mto() == "3", 3000));
            // Reset so the shared simulator leaves the tag at 0 for later tests.
            fx.Sim.Set("EQP_MTO", "0");
        }

        [Fact]
        public void Report_ShowsHistoryNewestFirstAndHistoryClearEmptiesIt()
        {
            foreach (string lot in new[] { "OLD", "NEW" })
            {
                fx.Sql.HisSchedule.Add(new ISchedule { LotID = lot, TankID = "NI1", InTime = DateTime.Now.AddSeconds(-60) }, DateTime.Now);
                // The pause makes the two add times differ, so newest first gives a fixed order.
                System.Threading.Thread.Sleep(20);
            }
            // The fourth bottom button opens formHistory.
            fx.Ui(() => fx.Boot.AskBottomB4.PerformClick());
            var history = fx.View<FormHistory>("formHistory");
            Assert.True(fx.Ui(() => history.Visible));
            Assert.Equal(new object[] { "NEW", "OLD" }, fx.Ui(() => new[] { Grid(history).GetRowCellValue(0, "LotID"), Grid(history).GetRowCellValue(1, "LotID") }));

            fx.Answer(AppFixture.Click("Yes"));
            // Menu button 8 of the settings view clears history after the Yes answered above.
            fx.Ui(() => { fx.Boot.AskBottomB3.PerformClick(); fx.View<FormSetting>("formSetting").btnMenu8.PerformClick(); });
            Assert.Empty(fx.Sql.HisSchedule.All);
        }
    }
}
