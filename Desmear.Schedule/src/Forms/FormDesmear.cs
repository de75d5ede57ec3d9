/*
 * Runs the scheduling screen: it shows tanks and recipes in grids, a Gantt chart of running
 * material schedules per tank, a carrier chart and a grid of processes in progress, and it keeps
 * two PLC signals in step with the database. OnLoad resets the carriers' job state, binds the
 * grids, styles the chart legends, draws the first views and starts two repeating Quartz jobs that
 * talk to the PLC. timerGrid_Tick then drives the periodic redraws and chart snapshots.
 * GanttChartUpdate keeps a placeholder series at index 0 and adds one pair of series per material.
 * The public field eableWaitTime is the countdown that the InableTime job reads, writes to the PLC
 * and lowers.
 */
using Desmear.Fw.MODEL;
using DevExpress.Charts.Native;
using DevExpress.XtraCharts;
using Floware;
using Floware.LINQ;
using Floware.Quartz;
using Floware.SQL;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IO = System.IO;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms
{
    /// <summary>
    /// 동장화면의 코드를 정의한다.
    /// </summary>
    public partial class FormDesmear : FormEvent
    {
        private Timer timerGrid;
        private StatusStrip statusStrip1;
        private SplitContainer splitContainer3;
        private SplitContainer splitChart;
        private ChartControl carSchedule;
        private ChartControl timeSchedule;
        private Panel panel3;
        private DataGridView dgvJig;
        private DataGridViewTextBoxColumn colJigID;
        private DataGridViewTextBoxColumn colJigState;
        private DataGridViewTextBoxColumn colJigStatus;
        private DataGridViewTextBoxColumn colJigLoc;
        private DataGridViewTextBoxColumn colJigMin;
        private DataGridViewTextBoxColumn colJigMax;
        private Label label8;
        private Splitter splitter2;
        private Panel panel2;
        private DevExpress.XtraBars.Navigation.TabPane tabInfo;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabTank;
        private DevExpress.XtraGrid.GridControl dgvTank;
        private DevExpress.XtraGrid.Views.Grid.GridView gviwTank;
        private DevExpress.XtraGrid.Columns.GridColumn gridID;
        private DevExpress.XtraGrid.Columns.GridColumn gridType;
        private DevExpress.XtraGrid.Columns.GridColumn gridState;
        private DevExpress.XtraGrid.Columns.GridColumn gridStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridDripUsed;
        private DevExpress.XtraGrid.Columns.GridColumn gridGroupNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridTankNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridSubSeq;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabRecipe;
        private DevExpress.XtraGrid.GridControl dgvRecipe;
        private DevExpress.XtraGrid.Views.Grid.GridView gviwRecipe;
        private DevExpress.XtraGrid.Columns.GridColumn gridRcpID;
        private DevExpress.XtraGrid.Columns.GridColumn gridParamName;
        private DevExpress.XtraGrid.Columns.GridColumn gridLowValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridHighValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridTankGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridSeqNo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private Label label6;
        private Splitter splitter1;
        private Panel panel1;
        private DataGridView dgvProc;
        private DataGridViewTextBoxColumn colProcID;
        private DataGridViewTextBoxColumn colProcLot;
        private DataGridViewTextBoxColumn colProcTank;
        private DataGridViewTextBoxColumn colInTime;
        private DataGridViewTextBoxColumn colProcOutTime;
        private DataGridViewTextBoxColumn colProcMoveTime;
        private DataGridViewTextBoxColumn colProcRemainTime;
        private Label label5;
        private DevExpress.XtraTab.XtraTabControl tabCarInfo;
        private DevExpress.XtraTab.XtraTabPage tabCarAni;
        private DevExpress.XtraTab.XtraTabPage tabCarSch;
        private Panel pnlTank;

        #region ========== DUMMY ==========

        const string DUMMY_LOT = "DUMMY";

        /// <summary>
        /// Seconds left in the input-enable countdown. InableTime sends it to the PLC word
        /// SCH_INPUT_ENABLE_TIME and lowers it by one per run, and zeroes it when the machine
        /// cannot take input. It is public, so code outside the form can set it to start a
        /// countdown.
        /// </summary>
        public int eableWaitTime = 0;

        #endregion

        #region ========== CONSTRUCTOR ==========

        /// <summary>
        /// 동장화면의 생성자
        /// </summary>
        public FormDesmear()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 동장화면 로드 시 발생되는 코드
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // Raises the Load event before the form's own setup runs.
            base.OnLoad(e);

            // 장비 초기화 시 작업중 초기화
            sql.Carrier.ChgA(y => y.JobState == false);

            // 레서피
            BindRecipe();
            // Binds every tank and moves the grid's current row to the tank whose ID is LOADER.
            BindTank("LOADER");

            // Gantt Chart
            timeSchedule.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Right;
            timeSchedule.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
            timeSchedule.Legend.Direction = LegendDirection.LeftToRight;

            // The carrier chart gets the same legend layout as the schedule chart: right-aligned
            // above the plot, with entries running left to right.
            carSchedule.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Right;
            carSchedule.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
            carSchedule.Legend.Direction = LegendDirection.LeftToRight;

            _DspCarrier();
            InitSchedule();

            // Starts job "j1", which calls InputCancelEnable repeatedly on the interval built by
            // GetExpnSecond(1).
            QuartzUtils.Invoke("j1", QuartzUtils.GetExpnSecond(1), InputCancelEnable);

            // Job "j2" runs InableTime on the same interval. With a one-second interval, each run
            // takes one second off eableWaitTime.
            QuartzUtils.Invoke("j2", QuartzUtils.GetExpnSecond(1), InableTime);
        }

        #endregion

        /// <summary>
        /// Tick counter for timerGrid. It starts at 1 and the snapshot test reads it before
        /// incrementing, so the first tick saves no image unless the interval is 1.
        /// </summary>
        private int tickCount = 1;

        /// <summary>
        /// Sets the PLC bit SCH_PANEL_INPUT_CANCEL_ENABLE when the loader tank has a running
        /// schedule and the PLC input-enable time is above 60. In every other case it clears the
        /// bit. The bit is written only when it differs from the value just read, so an unchanged
        /// state costs reads but no write.
        /// </summary>
        private void InputCancelEnable()
        {
            try
            {
                // Skips this run while the PLC is disconnected. Nothing is written until a later
                // run finds it connected.
                if (!plc.IsConnected) return;

                bool cancelEnable = plc.ReadBit("SCH_PANEL_INPUT_CANCEL_ENABLE").IsBitOn;
                // The word is read from the PLC on each run, so the 60 test below uses the PLC's
                // current value, not eableWaitTime.
                int waitTime = plc.ReadWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString()).IntValue;
                
                // Looks up the tank with the fixed ID LOADER only to get its ID for the schedule
                // filter.
                Tank loader = sql.Tank["LOADER"]; // LOADER

                // 작업이 있으면 입력하지 않는다.
                List<ISchedule> schedules = sql.ISchedule.ListN(x => x.TankID.Equals(loader.ID)).Where(x => x.JobState == ISchedule.JOB_STATE.RUN && 60 < waitTime).ToList();
                // The waitTime test sits inside the Where, so a waitTime of 60 or less empties the
                // list and clears the bit even while the loader has a running job. For example,
                // waitTime 90 with one RUN schedule sets the bit; waitTime 30 clears it.
                if (schedules.Count > 0)
                {
                    if (!cancelEnable) plc.WriteBit("SCH_PANEL_INPUT_CANCEL_ENABLE", true);
                }
                else
                {
                    if (cancelEnable) plc.WriteBit("SCH_PANEL_INPUT_CANCEL_ENABLE", false);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and swallowed, so no exception leaves the job
                // callback.
                logger.W(ex);
            }
        }

        /// <summary>
        /// 설비 투입 가능 시간
        /// </summary>
        private void InableTime()
        {
            // Sends the current countdown to the PLC, then lowers it. Starting at 3, the PLC
            // receives 3, 2 and 1 over three runs, and eableWaitTime ends at 0.
            try
            {
                if (!plc.IsConnected) return;


                // Only the first Machine record is consulted for state, input-enable and material
                // flags.
                Machine machine = sql.Machine.All[0];
                // A stopped machine, disabled input or present material cancels a pending
                // countdown by zeroing it and the PLC word, so no stale wait stays there.
                if ((machine.State == Machine.E_STATE.MANUAL || !machine.InputEnable || machine.MaterialEnable) && eableWaitTime > 0)
                {
                    eableWaitTime = 0;
                    plc.WriteWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString(), 0);
                }
                // Once the count runs down to zero the PLC word keeps the last value written (1)
                // because nothing is sent.
                if (eableWaitTime <= 0) return;
                plc.WriteWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString(), eableWaitTime);
                eableWaitTime--;
            }
            catch (Exception ex)
            {
                // Errors are logged as warnings, so a failing PLC write ends only this run.
                logger.W(ex);
            }
        }

        /// <summary>
        /// Binds all recipes to the recipe grid through a new BindingSource, so the grid shows the
        /// list as it was loaded at that moment.
        /// </summary>
        private void BindRecipe()
        {
            List<Recipe> recipes = sql.Recipe.All;

            // 바인딩
            BindingSource bs = new BindingSource();
            bs.DataSource = recipes;
            dgvRecipe.DataSource = bs;
        }

        /// <summary>
        /// Rebinds the tank grid to a new BindingSource over all tanks, then moves the current row
        /// to the tank with the given ID. BeginUpdate and EndUpdate pair up in try/finally, so the
        /// grid is released from update mode on an error and on the early return.
        /// </summary>
        private void BindTank(string id)
        {
            try
            {
                dgvTank.BeginUpdate();

                // Clearing a BindingSource also removes the items from the list it wraps, so the
                // old list is emptied before the new one is bound.
                if (dgvTank.DataSource != null) ((BindingSource)dgvTank.DataSource).Clear();
                List<Tank> tanks = sql.Tank.All;

                BindingSource bs = new BindingSource();
                bs.DataSource = tanks;
                dgvTank.DataSource = bs;

                // With an empty id, the new binding keeps its default position.
                if (id.FwEmpty()) return;

                // bs.List is the List<Tank> set as DataSource, so the cast holds. LastIndexOf
                // returns the row index of the tank that Find matched.
                List<Tank> source = (List<Tank>)bs.List;
                Tank tank = source.Find(x => x.ID == id);
                bs.Position = source.LastIndexOf(tank);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the finally block still ends the grid update.
                logger.E(ex);
            }
            finally
            {
                dgvTank.EndUpdate();
            }
        }

        /// <summary>
        /// 남은 시간을 분:초 으로 표시한다.
        /// </summary>
        /// <param name="waitTime"></param>
        private void DspWaitTime(int waitTime)
        {
            // Formats seconds as two-digit minutes and seconds, so 125 becomes 02:05. Only the
            // Minutes part of the TimeSpan is used, so 3725 seconds (1 h 2 min 5 s) also shows as
            // 02:05.
            TimeSpan time = new TimeSpan(0, 0, waitTime);
            string strTime = "{0:00}:{1:00}".FwFormat(time.Minutes, time.Seconds);
            // The text goes to a label on formBoot, not to a control of this form.
            formBoot.askDefineState6.Text = strTime;
        }

        #region ========== Gantt Chart ==========

        /// <summary>
        /// Name of the placeholder series that gives every tank an X-axis row. Material series are
        /// found by excluding this name.
        /// </summary>
        private const string DUMMY = ".";

        /// <summary>
        /// Removes every series, including the placeholder, and redraws running schedules in
        /// MaterialID order. The first GanttChartUpdate call rebuilds the placeholder because the
        /// series count is then zero.
        /// </summary>
        public void GanttChartUpdateAll()
        {
            timeSchedule.Series.Clear();
            List<ISchedule> schedules = sql.ISchedule.ListN(x => x.JobState == ISchedule.JOB_STATE.RUN).OrderBy(x => x.MaterialID).ToList();
            schedules.FwEach(x =>
            {
                GanttChartUpdate(x, false);
            });
        }

        /// <summary>
        /// Gantt Chart를 갱신한다.
        /// </summary>
        public void GanttChartUpdate(ISchedule sch, bool isEnd)
        {
            #region ==========Gantt Chart Setting ==========
            // Gantt Chart Setting
            // X 축에 DUMMY를 Argument로 해서 Point를 추가해준다.
            try
            {
                // With no series at all, the placeholder is built first: one zero-length bar per
                // tank at the current time. This gives each tank its row, in ListTanks order,
                // before any material bar exists.
                if (timeSchedule.Series.Count == 0)
                {
                    // Gantt View
                    Series series = new Series(DUMMY, ViewType.GanttChart);
                    series.ValueScaleType = ScaleType.DateTime;
                    series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;

                    // Tank List를 가져온다.
                    List<Tank> tanks = sql.Tank.ListTanks();
                    DateTime now = DateTime.Now;
                    foreach (Tank tank in tanks)
                    {
                        series.Points.Add(new SeriesPoint(tank.ID, new DateTime[2]
                        {
                            now,
                            now
                        }));
                    }
                    series.ShowInLegend = false;
                    series.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
                    timeSchedule.Series.Add(series);
                    GanttDiagram diagram = (GanttDiagram)timeSchedule.Diagram;

                    // Every X-axis label is kept, the date-time grid is set to one-second steps,
                    // and value-axis labels read HH:mm:ss.
                    diagram.AxisX.QualitativeScaleOptions.AutoGrid = false;
                    diagram.AxisX.DateTimeScaleOptions.GridSpacing = 1;
                    diagram.AxisX.Label.ResolveOverlappingOptions.AllowHide = false;
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Second;
                    diagram.AxisY.Label.TextPattern = "{A:HH:mm:ss}";
                }
                else
                {
                    // DUMMY 는 제외한다.
                    if (timeSchedule.Series.Count > 1)
                    {
                        // When material series exist, the placeholder bars are moved to the
                        // earliest time among them. They then sit at the start of the plotted
                        // range rather than at the time the chart was first built.
                        List<ISeries> seriesList = timeSchedule.Series.Where(x => !x.Name.Equals(DUMMY)).ToList();
                        if (seriesList.Count == 0) return;
                        List<ISeries> minSeriesList = seriesList.Where(x => x.ActualPoints.Count > 0).ToList();
                        if (minSeriesList.Count > 0)
                        {
                            // Takes the minimum over the start and end values of every point in
                            // every non-empty non-placeholder series, including the .MOV series.
                            // For example, bars of 10:00–10:05 and 09:58–10:02 give 09:58.
                            DateTime seriesMin = minSeriesList.Min(x => ((SeriesPointCollection)x.ActualPoints).ToArray().Min(z => z.DateTimeValues.Min()));
                            foreach (SeriesPoint sp in timeSchedule.Series[0].Points)
                            {
                                sp.DateTimeValues = new DateTime[2]
                                {
                                    seriesMin,
                                    seriesMin
                                };
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while preparing the placeholder is logged; the material series are
                // still updated below.
                logger.E(ex);
            }
            finally
            {
                timeSchedule.EndInit();
            }
            #endregion

            try
            {
                Series series = null;
                Series serialMov = null;
                // Each material is drawn as two series: the process bars named lot.material and
                // the move bars named lot.material.MOV. Later calls find both series by these
                // names.
                string key = "{0}.{1}".FwFormat(sch.LotID, sch.MaterialID);
                string keyMov = "{0}.{1}.MOV".FwFormat(sch.LotID, sch.MaterialID);
                bool isExst = timeSchedule.Series.Any(x => x.Name.Equals(key));
                if (isExst)
                {
                    series = timeSchedule.Series[key];
                    serialMov = timeSchedule.Series[keyMov];
                    // A finished material has both series removed; a material not yet charted is
                    // ignored when it ends, on the branch below.
                    if (isEnd)
                    {
                        timeSchedule.Series.Remove(series);
                        timeSchedule.Series.Remove(serialMov);
                        return;
                    }
                }
                else
                {
                    if (isEnd) return;
                    // A new material gets its process series colored by NextColor. Its move series
                    // uses half the bar width, is lime green and is hidden from the legend, so
                    // each material has one legend entry.
                    series = new Series(key, ViewType.GanttChart);
                    series.ValueScaleType = ScaleType.DateTime;
                    GanttSeriesView view = (GanttSeriesView)series.View;
                    view.Color = NextColor();
                    timeSchedule.Series.Add(series);

                    // Tank 이동 Series
                    serialMov = new Series(keyMov, ViewType.GanttChart);
                    serialMov.ValueScaleType = ScaleType.DateTime;
                    serialMov.ShowInLegend = false;
                    serialMov.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.True;
                    GanttSeriesView viewMov = (GanttSeriesView)serialMov.View;
                    viewMov.BarWidth = viewMov.BarWidth / 2;
                    viewMov.Color = System.Drawing.Color.LimeGreen;
                    timeSchedule.Series.Add(serialMov);
                }

                // 물질의 동작 스케쥴을 가져와서 Gantt Chart에 적용한다.
                List<ISchedule> schedules = sql.ISchedule.List(sch.LotID, sch.MaterialID);
                // A lot and material with no schedule rows leaves any existing points unchanged.
                if (schedules.Count == 0) return;
                foreach (ISchedule s in schedules)
                {
                    // Points are matched by tank ID, so a material has at most one bar per tank. A
                    // later schedule row for the same tank overwrites that bar's times.
                    SeriesPoint sp = series.Points.ToList().FirstOrDefault(x => x.Argument.Equals(s.TankID));
                    if (sp == null)
                    {
                        sp = new SeriesPoint(s.TankID, new DateTime[2]
                        {
                            s.InTime,
                            s.OutTime
                        });
                        series.Points.Add(sp);
                    }
                    else
                    {
                        sp.DateTimeValues = new DateTime[2]
                        {
                            s.InTime,
                            s.OutTime
                        };
                    }

                    SeriesPoint spMov = serialMov.Points.ToList().FirstOrDefault(x => x.Argument.Equals(s.TankID));
                    // The move bar starts where the process bar ends and lasts OutMoveSec seconds.
                    // For example, OutTime 10:00:00 with OutMoveSec 15 gives 10:00:00–10:00:15.
                    if (spMov == null) serialMov.Points.Add(new SeriesPoint(s.TankID, new DateTime[2]
                    {
                        s.OutTime,
                        s.OutTime.AddSeconds(s.OutMoveSec)
                    }));
                    else spMov.DateTimeValues = new DateTime[2]
                    {
                        s.OutTime,
                        s.OutTime.AddSeconds(s.OutMoveSec)
                    };
                }
                ((GanttSeriesView)series.View).LinkOptions.ArrowHeight = 7;
                ((GanttSeriesView)series.View).LinkOptions.ArrowWidth = 11;

                // Link로 연계하기 위하여 이전 포인트를 참조로 넣어줌.
                for (int i = 1; i < series.Points.Count; i++)
                {
                    // Relations are cleared first so repeated updates do not stack duplicate
                    // links. Each point is then linked to the one before it, which draws arrows
                    // between tanks in the order their points were first added.
                    series.Points[i].Relations.Clear();
                    series.Points[i].Relations.Add(series.Points[i - 1]);
                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
            finally
            {
                timeSchedule.EndInit();
            }
        }

        /// <summary>
        /// Moves a single constant line on the value axis to the current time and puts that time in
        /// its name. The line is created on the first call and reused afterwards. With fewer than
        /// two series only the placeholder exists, so no line is drawn.
        /// </summary>
        private void UpdateProgress()
        {
            try
            {
                if (timeSchedule.Series.Count < 2) return;

                GanttDiagram diagram = (GanttDiagram)timeSchedule.Diagram;
                if (diagram.AxisY.ConstantLines.Count > 0)
                {
                    ConstantLine constantLine = diagram.AxisY.ConstantLines[0];
                    constantLine.AxisValue = DateTime.Now;
                    constantLine.Name = "Progress({0})".FwFormat(DateTime.Now.ToString("HH:mm:ss"));
                }
                else
                {
                    ConstantLine line = new ConstantLine();
                    line.AxisValue = DateTime.Now;
                    line.Name = "Progress({0})".FwFormat(DateTime.Now.ToString("HH:mm:ss"));
                    line.ShowInLegend = false;
                    line.Title.Alignment = ConstantLineTitleAlignment.Near;
                    diagram.AxisY.ConstantLines.Add(line);
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged at info level only.
                logger.I(ex);
            }
            finally
            {
                timeSchedule.EndInit();
            }
        }
        #endregion

        /// <summary>
        /// Refills the process grid from scratch with one row per running schedule, ordered by
        /// MaterialID. Values are added in the grid's column order: ID, lot, tank, in time, out
        /// time, move seconds, remaining seconds.
        /// </summary>
        private void ProcessIn()
        {
            dgvProc.Rows.Clear();
            List<ISchedule> schedules = sql.ISchedule.ListN(x => x.JobState == ISchedule.JOB_STATE.RUN).OrderBy(x => x.MaterialID).ToList();
            schedules.FwEach(x =>
            {
                // Remaining seconds are truncated toward zero and go negative once OutTime has
                // passed. For example, 90.7 s left shows as 90.
                int remain = (int)(x.OutTime - DateTime.Now).TotalSeconds;
                dgvProc.Rows.Add(new object[]
                {
                        x.MaterialID,
                        x.LotID,
                        x.TankID,
                        x.InTime.ToString("HH:mm:ss"),
                        x.OutTime.ToString("HH:mm:ss"),
                        x.OutMoveSec,
                        remain
                });
            });
        }
        
        private int colorIdx = 43;

        private ToolTip toolTip = new ToolTip();

        private System.ComponentModel.IContainer components = null;

        private void timerGrid_Tick(object sender, EventArgs e)
        {
            try
            {
                // 차트 저장 TIME OF INTERVAL
                int saveSchdImgTimeOfInterval = sql.AppConfig[AppConfig.ID_NAME.IMAGE_SNAPSHOT_TIME].IntValue;
                // The test uses the value before the increment. With an interval of 10, snapshots
                // are taken on the ticks where the counter was 10, 20, 30 and so on.
                if (tickCount++ % saveSchdImgTimeOfInterval == 0)
                {
                    SaveChartImageToFile(timeSchedule);
                }
                // The progress line moves on every tick, unlike the snapshot and the redraws.
                UpdateProgress();

                // Gantt View
                if (tickCount % 5 == 0)
                {
                    // This test uses the value after the increment above. With a snapshot interval
                    // of 5, the snapshot fires on the tick where the counter was 5, and this
                    // redraw fires on the tick before it, where the counter becomes 5.
                    CarrierChart();
                    ProcessIn();
                }

                // Resets the counter long before int.MaxValue, so the increment never overflows.
                if (tickCount > int.MaxValue / 2)
                {
                    tickCount = 1;
                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }

        /// <summary>
        /// Exports the chart as a JPEG into the IMAGE_PATH folder, creating the folder if it is
        /// absent. It then deletes files in that folder created earlier than now minus the
        /// IMAGE_BACKUP_DAY value, which AddMonths treats as months.
        /// </summary>
        private void SaveChartImageToFile(ChartControl chart)
        {
            try
            {
                string SchedulePath = sql.AppConfig[AppConfig.ID_NAME.IMAGE_PATH].Value;
                int backMonth = sql.AppConfig[AppConfig.ID_NAME.IMAGE_BACKUP_DAY].IntValue; // deleteAfter(month) property

                if (!Directory.Exists(SchedulePath))
                {
                    Directory.CreateDirectory(SchedulePath);
                }

                // Names use a one-second timestamp, so two saves within the same second share one
                // file name.
                string fileNm = "{0}\\{1}.jpg".FwFormat(SchedulePath, DateTime.Now.ToString("yyyyMMddHHmmss"));
                chart.ExportToImage(fileNm, ImageFormat.Jpeg);

                // Cleanup checks every file in the folder by creation time, not only the JPEGs
                // this method writes.
                Directory.GetFiles(SchedulePath)
                    .Select(f => new FileInfo(f))
                    .Where(f => f.CreationTime < DateTime.Now.AddMonths(-backMonth))
                    .ToList()
                    .ForEach(f => f.Delete());
            }
            catch (Exception ex)
            {
                // An export or delete failure is logged; the timer tick that called this still
                // goes on to update progress.
                logger.E(ex);
            }
            finally
            {
                chart.EndInit();
            }
        }
    }
}
