// The program's start (issue: 002 builds and starts) and its views (formMain, FormPassword,
// formConfig, formCarrier, formHistory), through the forms as FormBoot and FormSetting reach them.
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
    [Collection("App")]
    public class AppTests
    {
        readonly AppFixture fx;
        public AppTests(AppFixture fx) { this.fx = fx; }

        [Fact]
        public void Start_ConnectsThePlcBeatsAliveAndShowsTheSeedLine()
        {
            Assert.True(AppFixture.Until(() => fx.Ui(() => fx.Boot.askDefineState1.Text) == "CONNECT", 3000));
            int alive = fx.Sim.GetInt("SCH_ALIVE");
            Assert.True(AppFixture.Until(() => fx.Sim.GetInt("SCH_ALIVE") != alive, 3000), "SCH_ALIVE does not toggle");

            fx.Ui(() => fx.Boot.AskBottomB2.PerformClick());
            var desmear = fx.View<FormDesmear>("formDesmear");
            Assert.True(fx.Ui(() => desmear.Visible));
            Assert.Equal(2, fx.Ui(() => ((DataGridView)desmear.Controls.Find("dgvJig", true)[0]).Rows.Count));
        }
    }
}
