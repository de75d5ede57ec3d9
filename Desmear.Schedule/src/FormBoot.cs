/*
 * Hosts the main window. On load it reads recipe offsets and prepares database tables, then
 * switches four child screens through the bottom buttons and opens an SLMP link to the PLC, whose
 * bit and word maps come from an Excel workbook. PLC events are logged, and the connection state
 * is mirrored into a faked bit shown in the top bar. After each monitoring cycle, while the
 * machine is in AUTO, the schedule is adjusted and any delay is written back to the PLC. A QR text
 * box turns scanned codes into Ni, Pd and Au dip times and checks each recipe row before the
 * recipe updates are issued.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Desmear.Fw.MODEL;
using Desmear.Fw.MODEL.ENUM;
using Floware.Logging;
using Floware.SQL;
using Floware.LINQ;
using Ask.Forms;
using Floware;
using Floware.PLC;
using Floware.PLC.SLMP;
using Floware.PLC.MEW;
using System.Configuration;
using Ask.Const;
using Desmear.Fw;
using System.Linq.Expressions;
using Desmear.Schedule.Logic.PLC;
using Desmear.Fw.SQL;

namespace Desmear.Schedule
{
    public partial class FormBoot : AskFormParent
    {
        /// <summary>
        /// The values 0–3 line up with the order of names passed to AddChild in FormBoot_Load, so
        /// reordering either list changes which screen each button shows.
        /// </summary>
        enum FORM { Main, Schedule, Setting, Report }

        public static Logger logger = Logger.GetLogger();
        public static Logger loggerQR = Logger.GetLogger("QR");
        /// <summary>
        /// Must be assigned before the form loads, because FormBoot_Load and every later handler
        /// dereference it.
        /// </summary>
        public SqlManager sql { get; set; }

        public Button SelectedBtn = null;

        StandAloneNss xls = new StandAloneNss();

        public FormBoot()
        {
            InitializeComponent();
        }

        private void FormBoot_Load(object sender, EventArgs e)
        {
            // Both offsets take 0 as the fallback argument when the app setting is absent or
            // unusable.
            int min = FwNumber.FwIntOf(ConfigurationManager.AppSettings["MIN_OFFSET"], 0);
            int max = FwNumber.FwIntOf(ConfigurationManager.AppSettings["MAX_OFFSET"], 0);
            sql.ISchedule.RCP_MIN_OFFSET = min;
            sql.ISchedule.RCP_MAX_OFFSET = max;
            logger.I("INIT RCP OFFSET MIN:{0}, MAX:{1}", min, max);
            Text = FwString.FwFormat("{0}, {1}", Application.ProductName, Application.ProductVersion);
            // Each model found for "Desmear.Fw" goes through TableAdd and then TableAlter, and
            // TableChk runs only after all of them.
            NssUtils.ListNssModel("Desmear.Fw").FwEach(x => sql.Nss.TableAdd(x)).FwEach(x => sql.Nss.TableAlter(x));
            sql.Nss.TableChk("Desmear.Fw");

            AddChild(pnlBody, "formMain", "formDesmear", "formSetting", "formReport");

            Show((int)FORM.Main);
            // Set directly because there is no click sender at startup; the button handlers set it
            // from their sender.
            SelectedBtn = AskBottomB1;

            InitPlc();
            logger.I("ProductVersion = " + Application.ProductVersion);
        }

        private void AskBottomB1_Click(object sender, EventArgs e)
        {
            Show((int)FORM.Main);
            SelectedBtn = sender as Button;
        }

        private void AskBottomB2_Click(object sender, EventArgs e)
        {
            Show((int)FORM.Schedule);
            SelectedBtn = sender as Button;
        }

        private void AskBottomB3_Click(object sender, EventArgs e)
        {
            Show((int)FORM.Setting);
            SelectedBtn = sender as Button;
        }

        private void AskBottomB4_Click(object sender, EventArgs e)
        {
            Show((int)FORM.Report);
            SelectedBtn = sender as Button;
        }

        #region PLC
        private void InitPlc()
        {
            // The config settings below go through this cast, so plc is expected to be an
            // SlmpManager.
            SlmpManager mgr = plc as SlmpManager;

            // The workbook must be loaded before MakeBitMap and MakeWordMap, which query its
            // sheets.
            xls.InitXls(@"Config\Map_Desmear.xlsx");

            mgr.Config.IpAddress = sql.AppConfig[AppConfig.ID_NAME.PLC_IP_ADDR].Value;
            mgr.Config.Port = sql.AppConfig[AppConfig.ID_NAME.PLC_PORT].IntValue;
            mgr.Config.MonitorInterval = 200;
            mgr.Config.RollingCount = 1;

            // Bit tags from the three B sheets share the B device group, and word tags from the
            // two W sheets share the ZR group. Both groups are filled before AddGroup.
            SlmpGroup grpB = new SlmpGroup() { Name = "B1", Device = SlmpDevice.B };
            SlmpGroup grpZR = new SlmpGroup() { Name = "ZR1", Device = SlmpDevice.ZR };
            MakeBitMap(grpB, "B_EQ_ALARM");
            MakeBitMap(grpB, "B_EQ");
            MakeBitMap(grpB, "B_CIM");
            MakeWordMap(grpZR, "W_EQ");
            MakeWordMap(grpZR, "W_CIM");
            plc.AddGroup(grpB);
            plc.AddGroup(grpZR);

            // Handlers are attached before Connect so that a connect event raised during
            // connection already reaches plc_OnConnect.
            plc.OnConnect += new DlgID(plc_OnConnect);
            plc.OnDisconnect += new DlgID(plc_OnDisconnect);
            plc.OnBitChanged += new DlgBit(plc_OnBitChanged);
            plc.OnWordChanged += new DlgWord(plc_OnWordChanged);
            plc.OnWriteComplete += new DlgBlock(plc_OnWriteComplete);
            plc.OnLog += new DlgLog(plc_OnLog);
            plc.OnEveryContdCallbackEnd += new DlgCfg(plc_OnEveryContdCallbackEnd);
            plc.DelayAutoOff = 2000;
            plc.Connect();
            plc.HeartBeat("SCH_ALIVE", 1000);
        }

        private void plc_OnWriteComplete(Floware.PLC.Model.Block block)
        {
            logger.I("[SCH->PLC]{0}", block);
        }

        private void plc_OnEveryContdCallbackEnd(PFConfig cfg)
        {
            // Only the first machine row is consulted. Any other state skips both the adjustment
            // and the CHART_INIT bit.
            if (sql.Machine.All.FirstOrDefault().State == Machine.E_STATE.AUTO)
            {
                int delaySec;
                // delaySec is the delay that the schedule adjustment reports back. Zero means
                // there is nothing to signal to the PLC.
                sql.ISchedule.AllScheduleAdjust(DateTime.Now, out delaySec);

                // 스케쥴 1분 주기로 도는것을 채널 차트 그릴 때 1번만 주기 위하여 작동
                plc.FakeBitChgd(new MewBitBlock { Name = "CHART_INIT", IsBitOn = true, KindE = PlcKind.FAKED });

                if (delaySec != 0)
                {
                    // The delay value is written before the bit is raised. The bit is set true and
                    // then written false with a 2000 argument, so the PLC sees a short pulse that
                    // follows the word.
                    plc.WriteWord(WR_WORD.SCH_PROCESS_DELAY_TIME.ToString(), delaySec);
                    plc.WriteBit(WR_BIT.SCH_PROCESS_DELAY.ToString(), true);
                    plc.WriteBit(WR_BIT.SCH_PROCESS_DELAY.ToString(), false, 2000);
                }

            }
        }

        private void plc_OnLog(string log)
        {
            logger.I(log);
        }

        private void plc_OnWordChanged(Floware.PLC.Model.WordBlock block)
        {
            logger.I("[PLC->SCH]{0}", block);
        }

        private void plc_OnBitChanged(Floware.PLC.Model.BitBlock block)
        {
            logger.I("[PLC->SCH] {0}", block);
        }

        private void plc_OnDisconnect(string id)
        {
            // FAKE_PLC_COMM_B is the tag the designer binds to askDefineState1, so the top-bar PLC
            // CONNECT indicator follows this faked bit.
            FakeBit("FAKE_PLC_COMM_B", false, PlcKind.FAKED);
        }

        private void plc_OnConnect(string id)
        {
            FakeBit("FAKE_PLC_COMM_B", true, PlcKind.FAKED);
        }

        #region Init
        /// <summary>
        /// Row type for the bit-map sheets. Its properties are filled from a SELECT * over a sheet,
        /// so each property name has to match a column header in the workbook.
        /// </summary>
        class XlsB : Foco
        {
            public int Addr { get; set; }
            public string TagName { get; set; }
            public string SubText { get; set; }
            public int SubNo { get; set; }
            public int CallbackOrder { get; set; }
            public PlcKind Kind { get; set; }
            public string Comment { get; set; }
            public bool AutoOff { get; set; }
        }

        /// <summary>
        /// Row type for the word-map sheets, filled the same way as XlsB. MultipleV and
        /// MultipleFormat feed the block's Multiple and MultipleFormatter.
        /// </summary>
        class XlsW : Foco
        {
            public int Addr { get; set; }
            public string TagName { get; set; }
            public int Point { get; set; }
            public string SubText { get; set; }
            public string Format { get; set; }
            public int MultipleV { get; set; }
            public string MultipleFormat { get; set; }
            public bool Watch { get; set; }
            public int SubNo { get; set; }
            public int CallbackOrder { get; set; }
            public PlcKind Kind { get; set; }
            public string Comment { get; set; }
        }

        private void MakeBitMap(SlmpGroup grpB, string sheet)
        {
            // The sheet name is wrapped as [sheet$], the form an Excel worksheet takes in such a
            // query.
            List<XlsB> lists = xls.Nss.ListT<XlsB>(string.Format("SELECT * FROM [{0}$]", sheet));
            // Rows without a TagName, such as blank or spacer rows, are dropped so that no unnamed
            // block is registered.
            lists = lists.Where(x => !String.IsNullOrEmpty(x.TagName)).ToList();
            foreach (var item in lists)
            {
                grpB.AddBitBlock(new SlmpBitBlock
                {
                    Name = item.TagName,
                    Address = item.Addr,
                    IsAutoOff = item.AutoOff,
                    KindE = item.Kind,
                    SubText = item.SubText,
                    SubNo = item.SubNo,
                    CallbackOrder = item.CallbackOrder,
                    Comment = item.Comment,
                });
            }
        }

        private void MakeWordMap(SlmpGroup grpZR, string sheet)
        {
            // Reads one word sheet in the same way as MakeBitMap, including the filter that drops
            // rows without a tag name.
            List<XlsW> lists = xls.Nss.ListT<XlsW>(string.Format("SELECT * FROM [{0}$]", sheet));
            lists = lists.Where(x => !String.IsNullOrEmpty(x.TagName)).ToList();
            foreach (var item in lists)
            {
                grpZR.AddWordBlock(new SlmpWordBlock
                {
                    Name = item.TagName,
                    Address = item.Addr,
                    SubText = item.SubText,
                    SubNo = item.SubNo,
                    Point = item.Point,
                    Format = item.Format,
                    Multiple = item.MultipleV,
                    MultipleFormatter = item.MultipleFormat,
                    IsWatch = item.Watch,
                    KindE = item.Kind,
                    CallbackOrder = item.CallbackOrder,
                    Comment = item.Comment
                });
            }
        }

        #endregion //Init

        #endregion //PLC

        /// <summary>
        /// Only the Enter key is acted on, so a scanner that ends its input with Return triggers
        /// the update once.
        /// </summary>
        private void tbQR_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool clear = false;

            try
            {
                if (e.KeyChar == Convert.ToChar(Keys.Return))
                {
                    // Setting this first means the finally block clears the box after every Enter,
                    // whether the code returns early, succeeds or throws.
                    clear = true;

                    // For example, a code with 12 or more '/'-separated fields and fields 4 and 5
                    // of "1" and "30" gives Ni = 90 seconds. Field 3 is the recipe ID, and fields
                    // 6–9 hold the Pd and Au minutes and seconds.
                    var strs = tbQR.Text.Trim().ToUpper().Split('/');
                    if (strs.Count() < 12)
                    {
                        MessageBox.Show("QR Code Foramt 확인이 필요합니다.");
                        return;
                    }

                    string rcpid = strs[3];
                    // A non-numeric field makes totalSec throw, which the catch below logs and
                    // shows before anything is updated.
                    int secNi = totalSec(strs[4], strs[5]);
                    int secPd = totalSec(strs[6], strs[7]);
                    int secAu = totalSec(strs[8], strs[9]);

                    var dr = MessageBox.Show($"Recipe ID={rcpid}, Ni={secNi}, PD={secPd}, Au={secAu} 로 Value Update를 진행할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes)
                        return;

                    if (!sql.Recipe.HasRecipe(rcpid))
                    {
                        MessageBox.Show("없는 Recipe ID 입니다. ID=" + rcpid);
                        return;
                    }

                    // Dip Time 체크
                    foreach (var rcp in sql.Recipe.ListByID(rcpid))
                    {
                        // Each row gets its new value and is checked before any update call. The
                        // first failing row returns, so the ChgN calls below are not reached and
                        // no update is issued. Rows in other tank groups are left alone.
                        switch (rcp.TankGroup)
                        {
                            case (int)E_RECIPE_TANK_TYPE.NI: rcp.Value = secNi; if (!rcpChgEnable(rcp)) return; break;
                            case (int)E_RECIPE_TANK_TYPE.PD: rcp.Value = secPd; if (!rcpChgEnable(rcp)) return; break;
                            case (int)E_RECIPE_TANK_TYPE.AU: rcp.Value = secAu; if (!rcpChgEnable(rcp)) return; break;
                        }
                    }

                    // Each call selects the rows of this recipe and one tank group and passes an
                    // expression built on that group's new value.
                    sql.Recipe.ChgN(x => x.RcpID == rcpid && x.TankGroup == (int)E_RECIPE_TANK_TYPE.NI, x => x.Value == secNi);
                    sql.Recipe.ChgN(x => x.RcpID == rcpid && x.TankGroup == (int)E_RECIPE_TANK_TYPE.PD, x => x.Value == secPd);
                    sql.Recipe.ChgN(x => x.RcpID == rcpid && x.TankGroup == (int)E_RECIPE_TANK_TYPE.AU, x => x.Value == secAu);

                    string msg = "Dip time Update 완료." + Environment.NewLine + Environment.NewLine +
                                    $"RecipeID=" + rcpid + Environment.NewLine +
                                    $"Ni Dip time={secNi}(sec)" + Environment.NewLine +
                                    $"Pd Dip time={secPd}(sec)" + Environment.NewLine +
                                    $"Au Dip time={secAu}(sec)" + Environment.NewLine + Environment.NewLine +
                                    $"원본 QR" + Environment.NewLine + $"={tbQR.Text}";
                    // The message includes the raw scanned text, which the QR logger records
                    // alongside the resulting times.
                    loggerQR.I(msg);
                    MessageBox.Show(msg);
                }
            }
            catch (Exception ex)
            {
                loggerQR.E(ex);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clear)
                    tbQR.Text = string.Empty;
            }
        }

        /// <summary>
        /// Converts a minutes/seconds pair to total seconds, for example "3" and "30" give 210.
        /// Negative numbers parse and are not rejected here.
        /// </summary>
        public int totalSec(string min, string sec)
        {
            bool bMin = int.TryParse(min, out int iMin);
            bool bSec = int.TryParse(sec, out int iSec);
            if (!bMin || !bSec)
                throw new ArgumentException("레시피 입력값이 숫자가 아닙니다.");

            return (iMin * 60) + iSec;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which is shown to the user. A
        /// value of 0 requires Bounds 0. A nonzero Bounds requires LowValue, HighValue and Value to
        /// lie within the matching recipe group's limits. The MTO check runs in every case that
        /// gets that far.
        /// </summary>
        public bool rcpChgEnable(Recipe rcp)
        {
            // Value가 0일때 Bound도 0 이어야함.
            if (rcp.Value == 0 && rcp.Bounds != 0)
            {
                MessageBox.Show($"value가 0이면 Bound도 0이어야 합니다. 기존 recipe={rcp.RcpName}를 확인해주세요.");
                return false;
            }

            // With Bounds 0, the three limit checks below are skipped and only the MTO check
            // applies.
            bool noBounds = rcp.Bounds == 0 ? true : false;

            // Looks up the group row with the same GroupID and RcpName; its LimitMin and LimitMax
            // serve as the bounds.
            var rg = sql.RecipeGroup.GetN(x => x.GroupID == rcp.GroupID && x.RcpName == rcp.RcpName);

            // Limit값에 걸리는지 체크
            if (!noBounds)
            {
                if (rcp.LowValue < rg.LimitMin)
                {
                    string msg = FwString.FwFormat("{1}의 LowValue(Value - Range)는 {0} 보다 커야 합니다.", rg.LimitMin, rcp.RcpName);
                    MessageBox.Show(msg);
                    return false;
                }

                if (rcp.HighValue > rg.LimitMax)
                {
                    string msg = FwString.FwFormat("{1}의 HighValue(Value + Range)는 {0} 보다 작아야합니다.", rg.LimitMax, rcp.RcpName);
                    MessageBox.Show(msg);
                    return false;
                }

                if (rg.LimitMin > rcp.Value || rg.LimitMax < rcp.Value)
                {
                    string msg = FwString.FwFormat("{2}의 Value는 {0}~{1} 범위만 가능 합니다. : {1}", rg.LimitMin, rg.LimitMax, rcp.RcpName);
                    MessageBox.Show(msg);
                    return false;
                }
            }

            if (!mtoValueOverCheck(rcp, out string mtoMsg))
            {
                MessageBox.Show(mtoMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds each MTO offset to Value and rejects the first sum above the group's LimitMax, then
        /// the first sum below 0. For example, Value 50 with Mto1 10 and LimitMax 55 fails on MTO1
        /// because 60 &gt; 55.
        /// </summary>
        private bool mtoValueOverCheck(Recipe row, out string txt)
        {
            var rg = sql.RecipeGroup.GetN(x => x.GroupID == row.GroupID && x.RcpName == row.RcpName);
            if (row.Mto1 + row.Value > rg.LimitMax)
            {
                txt = "MTO1의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO1)";
                return false;
            }
            else if (row.Mto2 + row.Value > rg.LimitMax)
            {
                txt = "MTO2의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO2)";
                return false;
            }
            else if (row.Mto3 + row.Value > rg.LimitMax)
            {
                txt = "MTO3의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO3)";
                return false;
            }
            else if (row.Mto1 + row.Value < 0)
            {
                txt = "MTO1의 Value가 0이하 불가능 합니다.(Value+MTO1)";
                return false;
            }
            else if (row.Mto2 + row.Value < 0)
            {
                txt = "MTO2의 Value가 0이하 불가능 합니다.(Value+MTO2)";
                return false;
            }
            else if (row.Mto3 + row.Value < 0)
            {
                txt = "MTO3의 Value가 0이하 불가능 합니다.(Value+MTO3)";
                return false;
            }

            // An empty message comes back together with true, so callers read txt only when false
            // is returned.
            txt = string.Empty;
            return true;
        }

        private void tbQR_Click(object sender, EventArgs e)
        {
            // Clearing on click makes each new scan start in an empty box, so fragments of an
            // earlier code are not merged into the next one.
            tbQR.Text = string.Empty;
        }
    }
}
