/*
 * Bridges the PLC and the schedule database for the desmear form. Bit and word change events from
 * the PLC are routed by kind and by name into updates of tank, carrier, machine and material
 * records. The scheduler writes reply bits, recipe times and alarm bits back to the PLC.
 * JobTimeout is an endless loop that checks every two seconds for running jobs that have stayed in
 * a tank past their recipe maximum, and it raises or clears SCH_ALARM_1. Operator recipe requests
 * are answered by validating the recipe and writing per-tank time values before the pass, fail or
 * change-ok bit. Both change handlers call the base handler first, and a return inside a case also
 * skips every later switch in the same handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Desmear.Fw.MODEL;
using Desmear.Fw.MODEL.ENUM;
using Desmear.Fw.SQL;
using Floware.LINQ;
using Floware.PLC.Model;
using Floware.SQL;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using static Desmear.Fw.MODEL.Carrier;
using System.Windows.Forms;
using DevExpress.Charts.Native;
using Floware.Concurrent;
using static Desmear.Fw.MODEL.Tank;
using static Desmear.Fw.MODEL.ISchedule;
using Floware.Utils;
using DevExpress.XtraCharts;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms {
    public partial class FormDesmear : FormEvent {

        #region Schedule Gantt Chart Timeout -->
        /// <summary>
        /// Endless polling loop that raises SCH_ALARM_1 when a running job stays too long in a
        /// process tank while the PLC reports that tank's in-complete bit. It clears the alarm once
        /// no job is overdue, and every pass, including failures, waits 2000 ms in finally.
        /// </summary>
        private void JobTimeout() {
            while (true) {
                try {
                    
                    // The continue still runs the finally block, so while the PLC is disconnected
                    // the loop waits 2000 ms per check instead of spinning.
                    if (!plc.IsConnected) { 
                        continue;
                    }

                    // Only process tanks are timed; the LOADER and UNLOADER stations are excluded
                    // by ID.
                    List<string> tanks = sql.Tank.All.Where(x => x.Type == Tank.E_TYPE.TANK && !x.ID.Equals("UNLOADER") && !x.ID.Equals("LOADER")).Select(x => x.ID).ToList();
                    DateTime now = DateTime.Now;

                    // Candidates are production jobs still in RUN whose planned OutTime has
                    // already passed.
                    List<ISchedule> runJob = sql.ISchedule.ListN(x => x.JobType == ISchedule.JOB_TYPE.JOB && x.JobState == ISchedule.JOB_STATE.RUN && (x.OutTime < now));
                    // Overdue means the seconds since InTime exceed RcpMax; for example InTime
                    // 10:00:00, RcpMax 300 and now 10:05:01 give 301 > 300, so the job is flagged.
                    List<ISchedule> outJobList = runJob.Where(x => tanks.Contains(x.TankID) && (now - x.InTime).TotalSeconds > x.RcpMax).ToList();

                    outJobList.FwEach(x => {
                        logger.I("Dip Time Over={0} > {1}, {2}, TankNo={3}", (now - x.InTime).TotalSeconds, x.RcpMax, ((now - x.InTime).TotalSeconds > x.RcpMax), x.TankNo);
                        // The alarm is raised only when the PLC confirms the tank's entry is
                        // complete, and the bit is read first so an alarm that is already set is
                        // not rewritten.
                        if (plc.ReadBit(FwString.FwFormat("EQP_TANK{0}_IN_COMP", x.TankNo)).IsBitOn) {
                            if (!plc.ReadBit(WR_BIT.SCH_ALARM_1.ToString()).IsBitOn)
                                plc.WriteBit(WR_BIT.SCH_ALARM_1.ToString(), true);
                        }
                    });

                    // The alarm is cleared only when no job is overdue at all; overdue jobs whose
                    // tank lacks the in-complete bit neither raise nor clear it.
                    if (outJobList.Count == 0) {
                        if (plc.ReadBit(WR_BIT.SCH_ALARM_1.ToString()).IsBitOn) plc.WriteBit(WR_BIT.SCH_ALARM_1.ToString(), false);
                    }

                } catch (Exception e) {
                    logger.E(e);
                }
                finally {
                    Floware.Concurrent.LockUtils.Wait(2000);
                }
            }
        }
        #endregion


        /// <summary>
        /// Dispatches a PLC bit change in four passes: by kind and then by name for every change,
        /// then by kind and by name again only when the bit is on. A return inside a case ends the
        /// whole handler and skips the later passes.
        /// </summary>
        protected override void _OnBitChgd(BitBlock block) {
            base._OnBitChgd(block);

            #region PLC Bit Block Change Event
            switch (block.KindE) {
                case PlcKind.EQP_CAR_JOB_START_COMP: break;
                case PlcKind.EQP_CAR_JOB_END_REQ: break;
                case PlcKind.EQP_TANK_IN_COMP: TankInCompCheck(block); break;

                case PlcKind.EQP_TANK_USED: //7. Tank Used
                       // TankDupliCheck returns null when no tank has this number; returning here
                       // also skips the name switches below.
                       Tank tnkused= TankDupliCheck(block.SubNo);
                    if (tnkused == null) return;
                    // A PLC bit that is on marks the tank NOTUSED and a bit that is off marks it
                    // USED in the database, before TankUsed gets the raw bit.
                    sql.Tank.ChgK(tnkused.ID, x => x.Used == (block.IsBitOn == true ? Tank.E_USED.NOTUSED : Tank.E_USED.USED));
                    TankUsed(block.SubNo, block.IsBitOn);
                    break;

                case PlcKind.SCH_CAR_JOB_START_REQ: break;
                case PlcKind.SCH_CAR_JOB_END_COMP: break;

                case PlcKind.EQP_ALARM:
                    // The first change of a block is not logged, so the initial read of alarm bits
                    // produces no Alarm SET or Clear entries; this return also ends the handler.
                    if (block.FirstChgd) return;
                    if (block.IsBitOn) logger.I(FwString.FwFormat("Alarm SET : {0}", block.Comment));
                    else logger.I(FwString.FwFormat("Alarm Clear : {0}", block.Comment));
                    break;

                case PlcKind.EQP_RCP_INFO_REQ: break;
                case PlcKind.EQP_RCP_CHANGE_REQ: break;
            }
            #endregion

            #region Event of Name 
            switch (block.Name) {
                case "EQP_MAIN_EQ_STATUS":
                    // The word value is cast straight to Machine.E_STATE with no range check.
                    Machine.E_STATE state = (Machine.E_STATE)FwNumber.FwIntOf(block.Value);

                    if (state == Machine.E_STATE.MANUAL) {
                        // In MANUAL the schedule is shifted to now. A nonzero delay from
                        // AllScheduleAdjust is sent as SCH_PROCESS_DELAY_TIME and announced by
                        // setting SCH_PROCESS_DELAY, which is then written false with a 2000
                        // argument.
                        int computeDelayTime = 0;
                        sql.ISchedule.AllScheduleAdjust(DateTime.Now, out computeDelayTime);
                        if (computeDelayTime != 0) {
                            plc.WriteWord(WR_WORD.SCH_PROCESS_DELAY_TIME.ToString(), computeDelayTime);
                            plc.WriteBit(WR_BIT.SCH_PROCESS_DELAY.ToString(), true);
                            plc.WriteBit(WR_BIT.SCH_PROCESS_DELAY.ToString(), false, 2000);
                        }
                    }
                    else {
                        // In any other state, each tank except UNLOADER gets its
                        // SCH_TANK{n}_RUN_PANEL bit: true when some RUN job is on that tank
                        // number, false otherwise.
                        List<ISchedule> runJob = sql.ISchedule.ListN(x => x.JobState == ISchedule.JOB_STATE.RUN);
                        IEnumerable<Tank> ls = sql.Tank.All.Where(x => !x.ID.Equals("UNLOADER"));
                        ls.FwEach(x => {
                            bool isRunPanel = runJob.Any(z => z.TankNo == x.TankNo);
                            plc.WriteBit(FwString.FwFormat("SCH_TANK{0}_RUN_PANEL", x.TankNo), isRunPanel);
                        });

                    }

                    // Whatever the new state, pending bar input and output requests are withdrawn
                    // before the state is stored and the chart is redrawn.
                    plc.WriteBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString(), false);
                    plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), false);
                    sql.Machine.ChgState(state);
                    GanttChartUpdateAll();
                    break;

                case "EQP_LOAD_INPUT_ENABLE":
                    sql.Machine.ChgInputEnable(block.IsBitOn);
                    // When input is disabled, built-in enable and both bar requests are reset so
                    // no supply request outlasts the enable.
                    if (!block.IsBitOn) {
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                        plc.WriteBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString(), false);
                        plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), false);
                    }
                    break;

                case "EQP_LOAD_INPUT_READY_PANEL":
                    if (block.IsBitOn) {
                        sql.Machine.ChgInputReadyState(Machine.E_INPUT_READY.PANEL);
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                        sql.Machine.ChgBulitIn(true);
                    }
                    else {
                        // The panel and dummy ready bits mirror each other: dropping one returns
                        // the input to EMPTY and built-in false only if the other is also off. For
                        // example, panel going off while dummy is on keeps the DUMMY state.
                        if (!plc.ReadBit("EQP_LOAD_INPUT_READY_DUMMY").IsBitOn) {
                            sql.Machine.ChgInputReadyState(Machine.E_INPUT_READY.EMPTY);
                            sql.Machine.ChgBulitIn(false);
                        }
                    }
                    break;

                case "EQP_LOAD_INPUT_READY_DUMMY":
                    if (block.IsBitOn) {
                        sql.Machine.ChgInputReadyState(Machine.E_INPUT_READY.DUMMY);
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                        sql.Machine.ChgBulitIn(true);
                    }
                    else {
                        if (!plc.ReadBit("EQP_LOAD_INPUT_READY_PANEL").IsBitOn) {
                            sql.Machine.ChgInputReadyState(Machine.E_INPUT_READY.EMPTY);
                            sql.Machine.ChgBulitIn(false);
                        }
                    }
                    break;

                case "SCH_PANEL_BUILT_IN_ENABLE":
                    break;

                case "CHART_INIT":
                    GanttChartUpdateAll();
                    break;

                case "EQP_LOAD_INPUT_CANCEL_REQ":
                // Cancel and all-clear react only to the bit turning on; the bit going off does
                // nothing.
                if (block.IsBitOn) {
                    LoadSchCancelCheck();
                }
                   break;
                case "EQP_SCH_ALL_CLEAR_REQ":
                    if (block.IsBitOn)
                    {
                        ScheduleAllClear();
                    }
                    break;

            }
            #endregion

            // From here on only bits that turned on are handled, so the following switches act as
            // request triggers.
            if (!block.IsBitOn) return;

            #region Data Request Signal
            switch (block.KindE) {
                case PlcKind.EQP_CAR_JOB_START_COMP: break;

                case PlcKind.EQP_CAR_JOB_END_REQ:
                    // The block's Comment holds the name of the bit that is written true as the
                    // answer to a carrier job end request.
                    plc.WriteBit(block.Comment, true);
                    break;

                case PlcKind.EQP_TANK_USED: break;
                case PlcKind.SCH_CAR_JOB_START_REQ: break;
                case PlcKind.SCH_CAR_JOB_END_COMP: break;

                case PlcKind.EQP_RCP_INFO_REQ:
                    OperatorRcpCheck(block);
                    break;

                case PlcKind.EQP_RCP_CHANGE_REQ:
                    OperatorRcpChange(block);
                    break;
            }
            #endregion

            #region Event of Trigger for Name
            switch (block.Name) {


                case "": break;
            }
            #endregion

        }

        /// <summary>
        /// Dispatches a PLC word change by kind and then by name; as with bits, a return inside a
        /// case skips the name switch.
        /// </summary>
        protected override void _OnWordChgd(WordBlock block) {
            base._OnWordChgd(block);

            #region PLC Block Change Event
            switch (block.KindE) {
                case PlcKind.EQP_CAR_BAR_NO: break;
                case PlcKind.EQP_CAR_STATUS: // 3. Carrier Status
                    // CarDupliCheck yields null for an unknown or duplicated carrier number, and
                    // in that case the change is dropped.
                    Carrier c1 = CarDupliCheck(block);
                    if (c1 == null) return;
                    // Values above 2 are rejected before the enum cast; negative values are not
                    // checked.
                    if (block.IntValue > 2) { logger.W("The value is incorrect. range: 0 ~ 2, Current value : {0}", block.IntValue); return; }
                    Carrier.E_CAR_STATUS carsts = (Carrier.E_CAR_STATUS)block.IntValue;
                    sql.Carrier.ChgStatus(c1.ID, carsts);
                    _DspCarrier();
                    CarrierStatus(block.SubNo, block.IntValue);
                    break;

                case PlcKind.EQP_CAR_RECIPE_NO: break;
                case PlcKind.EQP_CAR_STATE: // 5. Carrier State
                    Carrier c2 = CarDupliCheck(block);
                    if (c2 == null) return;
                    if (block.IntValue > 2) { logger.W("The value is incorrect. range: 0 ~ 2, Current value : {0}", block.IntValue); return; }

                    sql.Carrier.ChgState(c2.ID, (Carrier.E_CAR_STATE)block.IntValue);
                    _DspCarrier();
                    CarrierState(block.SubNo, block.IntValue);
                    break;

                case PlcKind.EQP_CAR_POS: // 9. Carrier Location Tank No
                    Carrier c3 = CarDupliCheck(block);
                    if (c3 == null) return;

                    // The position word is stored as the carrier's Location without a range check.
                    sql.Carrier.ChgK(c3.ID, x => x.Location == block.IntValue);
                    CarrierPos(block.SubNo, block.IntValue);
                    break;

                case PlcKind.EQP_CAR_MOVE_TIME: break;

                case PlcKind.EQP_TANK_BAR_NO: break;
                case PlcKind.EQP_TANK_STATUS: //6. Tank Status
                    Tank t1 = TankDupliCheck(block.SubNo);
                    if (t1 == null) return;
                    if (block.IntValue > 2) { logger.W("The value is incorrect. range: 0 ~ 2, Current value : {0}", block.IntValue); return; }
                    Tank.E_STATUS sts = (Tank.E_STATUS)block.IntValue;
                    sql.Tank.ChgStatus(t1.ID, sts);
                    TankStatus(block.SubNo, block.IntValue);
                    BindTank(t1.ID);
                    Tank loaderTnk = sql.Tank["LOADER"];
                    Tank unloaderTnk = sql.Tank["UNLOADER"];
                    // When LOADER and UNLOADER share one tank number, a status change on that tank
                    // is copied to the UNLOADER record as well.
                    if (loaderTnk.TankNo == block.SubNo) {
                        if (loaderTnk.TankNo == unloaderTnk.TankNo)
                            sql.Tank.ChgStatus(unloaderTnk.ID, sts);
                    }

                    // A panel in the loader tank cancels any pending bar output or buffer move
                    // request.
                    if (sts == Tank.E_STATUS.PANEL && loaderTnk.TankNo == block.SubNo) {
                        plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), false);
                        plc.WriteBit(WR_BIT.SCH_BAR_BUFFER_MOVE_REQ.ToString(), false);
                    }
                    break;

                case PlcKind.EQP_TANK_RECIPE: break;
                case PlcKind.EQP_TANK_RUNNING_TIME: break;
                case PlcKind.EQP_TANK_PANEL_ID: //8. Tank Panel ID

                    // The word value is read as the material ID now reported for tank SubNo.
                    int tankNo = block.SubNo;
                    int matid = block.IntValue;

                    // Any tank still holding this material gets MaterialID -1 and an empty
                    // PanelID, so the ID is not left on a previous tank.
                    IEnumerable<Tank> tankforMaterial = sql.Tank.All.Where(x => x.IsTankOnMaterial && x.MaterialID == matid);
                    tankforMaterial.FwEach(x => {
                        sql.Tank.ChgK(x.ID, y => {
                            y.MaterialID = -1;
                            y.PanelID = string.Empty;
                        });
                    });

                    // A known material of job type BAR is deleted outright; any other type keeps
                    // its record, passed to ChgK with TankNo compared to the reporting tank.
                    if (sql.Material.HasK(matid)) {
                        Material material = sql.Material[matid];
                        if (material.JobType == ISchedule.JOB_TYPE.BAR) {
                            sql.Material.DelK(matid);
                        }
                        else {
                            sql.Material.ChgK(matid, x => x.TankNo == tankNo);
                        }
                    }
                    break;

                case PlcKind.SCH_PANELID_KEY_IN_REQ: break;
                case PlcKind.SCH_CAR_FROM_TANK_REQ: break;
                case PlcKind.SCH_CAR_TO_TANK_REQ: break;
                case PlcKind.SCH_CAR_MOVE_TIME_REQ: break;
                case PlcKind.SCH_CAR_RECIPE_REQ: break;
                case PlcKind.SCH_TANK_TIME_REQ: break;

            }
            #endregion

            #region Event of Trigger for Name
            switch (block.Name) {

                case "SCH_INPUT_ENABLE_TIME": //Panel Supply Time 
                    DspWaitTime(block.IntValue);
                    break;

                // Any change of the input recipe word resets SCH_PANEL_BUILT_IN_ENABLE.
                case "EQP_INPUT_RECIPE": // Reset Panel Supply
                    plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                    break;
            }
            #endregion
        }

        #region Function of Carrier or Tank Duplication Check
        /// <summary>
        /// Returns the carrier whose No equals the block's SubNo, or null when there is none or
        /// more than one; duplicates are logged as a warning.
        /// </summary>
        private Carrier CarDupliCheck(WordBlock block) {
            var carlist = sql.Carrier.All;
            var c = carlist.Where(x => x.No == block.SubNo).ToList();
            if (c.Count == 0) return null;
            else if (c.Count > 1) {
                logger.W("SubNo of Carrier is duplicated. No : {0}", c[0].No);
                return null;
            }
            return c[0];
        }

        /// <summary>
        /// Returns the first tank with the given TankNo, or null when none matches; unlike
        /// CarDupliCheck, several matches are not rejected.
        /// </summary>
        private Tank TankDupliCheck(int no) {
            var tnklist = sql.Tank.All;
            var c = tnklist.Where(x => x.TankNo == no).ToList();
            if (c.Count == 0) return null;
            return c[0];
        }
        #endregion

        #region Operator Request Recipe Check Before Loading
        private void OperatorRcpCheck(BitBlock bit) { //작업자가 판넬을 투입하기 전 Recipe Check 요구
            // The first change is skipped, so a request bit already on at startup is not answered.
            if (bit.FirstChgd) return;
            try {
                // The recipe ID is trimmed and upper-cased before lookup.
                string rcpID = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
                var rcplist = sql.Recipe.ListByID(rcpID);

                // Any exception thrown in this block, from these checks or from the PLC writes,
                // lands in the catch, which replies fail and raises SCH_ALARM_2 instead of pass.
                Assert.IsTrue(rcplist.Count > 0, "Recipe not exist, RcpID={0}", rcpID);

                GroupNormalCheck(rcpID);

                rcplist.FwEach(x => {
                    // Recipe steps are zero-based and PLC tanks one-based: SeqNo 0 writes
                    // SCH_TANK1_TIME_VALUE and SeqNo 2 writes SCH_TANK3_TIME_VALUE.
                    plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_VALUE", (x.SeqNo + 1)), x.Value);
                });

                // The pass reply is written only after all tank times have been sent.
                plc.WriteBit(WR_BIT.SCH_RCP_CHECK_PASS_REPLY.ToString(), true);
                logger.I("[SCH->PLC] Recipe Info Reply Pass, RcpID={0} ", rcpID);
            }
            catch (Exception e) {
                plc.WriteBit(WR_BIT.SCH_RCP_CHECK_FAIL_REPLY.ToString(), true);
                plc.WriteBit(WR_BIT.SCH_ALARM_2.ToString(), true);
                logger.E(e);
            }
        }


        /// <summary>
        /// Validates and saves new automatic NI, PD and AU times read from the PLC for the input
        /// recipe. SCH_ALARM_16 reports any failure and is cleared after a successful save.
        /// </summary>
        private void OperatorRcpChange(BitBlock bit) {
            if (bit.FirstChgd) return;
            try {
                string rcpID = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
                var rcplist = sql.Recipe.ListByID(rcpID);

                Assert.IsTrue(rcplist.Count > 0, "Recipe not exist, RcpID={0}", rcpID);

                GroupNormalCheck(rcpID);               

                string errrmsg = string.Empty;
                int autoRNI = plc.ReadWord(WR_WORD.EQP_AUTO_RCP_NI_TIME.ToString()).IntValue;
                int autoRPD = plc.ReadWord(WR_WORD.EQP_AUTO_RCP_PD_TIME.ToString()).IntValue;
                int autoRAu = plc.ReadWord(WR_WORD.EQP_AUTO_RCP_AU_TIME.ToString()).IntValue;

                // When validation fails, the alarm is set once, nothing is saved and no reply bit
                // is written.
                if (!sql.Recipe.IsAutoRcpCheck(rcpID, autoRNI, autoRPD, autoRAu, out errrmsg)) {
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_16.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_16.ToString(), true);
                    logger.W("Recipe Change validate error, RcpID={0}, Error={1}", rcpID, errrmsg);
                }
                else {
                    logger.I("Recipe Change validate pass, RcpID={0} ", rcpID);

                    if (sql.Recipe.ChgAutoRcpUpdate(rcpID, autoRNI, autoRPD, autoRAu)) {
                        if (plc.ReadBit(WR_BIT.SCH_ALARM_16.ToString()).IsBitOn)
                            plc.WriteBit(WR_BIT.SCH_ALARM_16.ToString(), false);

                        // The list is read again after the update so the PLC receives the saved
                        // times, not those loaded before the change.
                        rcplist = sql.Recipe.ListByID(rcpID);
                        rcplist.FwEach(x => {
                            plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_VALUE", (x.SeqNo + 1)), x.Value);
                        });

                        plc.WriteBit(WR_BIT.SCH_RECIPE_CHANGE_OK.ToString(), true);
                        logger.I("Recipe save pass, RcpID={0} ", rcpID);
                    }
                    else {
                        if (!plc.ReadBit(WR_BIT.SCH_ALARM_16.ToString()).IsBitOn)
                            plc.WriteBit(WR_BIT.SCH_ALARM_16.ToString(), true);
                        logger.I("Recipe save fail, RcpID={0} ", rcpID);
                    }
                }
            }
            catch (Exception e) {
                // Unlike the branches above, the catch writes the alarm without reading it first.
                plc.WriteBit(WR_BIT.SCH_ALARM_16.ToString(), true);
                logger.E(e);
            }
        }
        #endregion

        #region Ni Dummy Queueing 
        /// <summary>
        /// Raises SCH_ALARM_8 when the material's NI step has RcpValue 400 or less and either no
        /// continue-dummy is scheduled in the NI tanks of the given list or the NI step would end
        /// after the last of them.
        /// </summary>
        private void DummyCheck(List<ISchedule> sch, Material mat) {
            try {
                // Returns quietly if the material is no longer in the database.
                if (!sql.Material.HasK(mat.ID)) return;
                // The NI group excludes tanks marked NOTUSED.
                List<Tank> group = sql.Tank.ListByGroupNo((int)E_RECIPE_TANK_TYPE.NI).Where(x => x.Used != Tank.E_USED.NOTUSED).ToList();

                var niSch = sql.ISchedule.ListN(x => x.MaterialID.Equals(mat.ID))
                    .Where(x => group.Any(y => y.ID.Equals(x.TankID))).FirstOrDefault();
                // An exception thrown here, or anywhere else in the block, is logged by the catch
                // and no alarm is written.
                FwAssert.assertNotNull(niSch, "[DummyCheck] Ni information is not on the current schedule, Lot=" + mat.LotID + " Rcp=" + mat.RecipeID);
                // NI steps with RcpValue above 400 need no dummy check.
                if (niSch.RcpValue > 400) return;

                List<ISchedule> compareList = sch.Where(x => (x.RcpID.Equals("CONTINUEDUMMY") || x.RcpID.Equals("CONTINUEDUMMY01"))
                    && group.Any(y => y.TankNo == x.TankNo)).ToList();

                // For example, a latest dummy OutTime of 10:20 with an NI OutTime of 10:25 raises
                // the alarm, while an NI OutTime of 10:15 does not.
                if ((compareList == null) || (compareList.Count == 0) || (niSch.OutTime > compareList.OrderBy(x => x.OutTime).LastOrDefault().OutTime)) { 
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_8.ToString()).IsBitOn) {
                        logger.I("before CONTINUEDUMMY end, Must be input CONTINUEDUMMY");
                        plc.WriteBit(WR_BIT.SCH_ALARM_8.ToString(), true);
                    }
                    return;
                }
            }
            catch (Exception e) {
                logger.E(e);
            }
        }
        #endregion
    }
}
