/*
 * Runs the automatic carrier schedule for the form. InitSchedule starts one worker loop for each
 * carrier whose Sch_Used is USED, plus the JobSchedule and JobTimeout loops. While the PLC is
 * connected and the machine is in auto, each carrier loop reads that carrier's next jobs from
 * ISchedule and runs them in order through a bit handshake with the PLC: write the job words,
 * raise a start request, wait for the equipment's completion bits, then acknowledge the end.
 * Carrier, tank, schedule and history rows in sql are the state the loops share, and plc carries
 * the per-carrier request and response words. When a step throws, the job list stops, the request
 * bits are reset and an alarm is raised, and the loop tries again after a short wait.
 */
using DevExpress.XtraEditors;
using Desmear.Fw;
using Desmear.Fw.MODEL;
using Desmear.Fw.SQL;
using Floware;
using Floware.Concurrent;
using Floware.LINQ;
using Floware.SQL;
using Floware.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using static Desmear.Fw.MODEL.Tank;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms
{
    public partial class FormDesmear : FormEvent
    {
        public void InitSchedule()
        {
            // Only carriers flagged USED get a worker. A carrier enabled later gets no loop until
            // InitSchedule runs again.
            List<Carrier> carriers = sql.Carrier.All.Where(x => x.Sch_Used == Carrier.E_CAR_SCH_USED.USED).ToList();
            carriers.FwEach(x =>
            {
                // Each carrier gets its own _CarrierTransfer loop. The loops never return, so
                // carriers are handled independently and only share state through sql and plc.
                ThreadUtils.Invoke<Carrier>(_CarrierTransfer, x);
            });

            ThreadUtils.InvokeEx(JobSchedule);
            ThreadUtils.InvokeEx(JobTimeout);
        }

        /// <summary>
        /// Runs forever, calling the three scheduling passes in a fixed order with a one-second
        /// pause between them. An exception in any pass is logged and skips the rest of that round,
        /// and the finally wait keeps a failing pass from spinning.
        /// </summary>
        private void JobSchedule()
        {
            while (true)
            {
                try
                {
                    _InputAbleTime();

                    LockUtils.Wait(1000);

                    _BarSchedule();

                    LockUtils.Wait(1000);


                    _LoaderToTank();
                }
                catch (Exception ex)
                {
                    logger.E(ex);
                }
                finally
                {
                    LockUtils.Wait(1000);
                }
            }
        }
        /// <summary>
        /// Per-carrier worker: each round re-reads the carrier and, in auto mode, executes its
        /// pending jobs one by one. Any break leaves the job list, and the outer finally waits 500
        /// ms before the next round. This includes the continue when the PLC is disconnected, so a
        /// lost link does not busy-loop.
        /// </summary>
        private void _CarrierTransfer(Carrier c)
        {
            while (true)
            {
                try
                {
                    if (!plc.IsConnected)
                        continue;

                    // Both values are overwritten by ListNextJobs below and are only used in the
                    // Job Start log line.
                    DateTime _StartTime = DateTime.Now;
                    DateTime _LimitTime = DateTime.Now;

                    if (sql.Machine.IsAuto())
                    {
                        // Re-reads the row so the RUN check sees the current state rather than the
                        // copy passed in at startup.
                        c = sql.Carrier[c.ID];
                        if (c.State == Carrier.E_CAR_STATE.RUN)
                        {
                            logger.I("Car State={0}", string.Join(",", c));
                            continue;
                        }

                        // Keeps the PLC's gap word in line with the CARRIER_GAP_DISTANCE config
                        // value, writing only when the two differ.
                        int move_gap = sql.AppConfig[AppConfig.ID_NAME.CARRIER_GAP_DISTANCE].IntValue;
                        int signal_move_gap = plc.ReadWord(FwString.FwFormat("SCH_CAR{0}_MOVE_GAP_REQ", c.No)).IntValue;
                        if (signal_move_gap != move_gap)
                        {
                            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_MOVE_GAP_REQ", c.No), move_gap);
                        }

                        // Jobs come back for this carrier only; the loop below handles them
                        // strictly in list order and stops at the first one that cannot proceed.
                        var list = sql.ISchedule.ListNextJobs(c.ID, 45, out _StartTime, out _LimitTime);
                        foreach (var x in list)
                        {
                            try
                            {
                                // A job whose own step is already final is skipped, and the next
                                // job in the list is tried.
                                bool _Final = sql.ISchedule.IsFinal(x.LotID, x.MaterialID, x.SeqNo);
                                if (_Final)
                                {
                                    continue;
                                }

                                Tank fTank = sql.Tank[x.TankID];
                                Tank tTank = sql.Tank[x.ToTankID];
                                // An empty source tank has nothing to pick up. Later jobs are not
                                // tried until the next round.
                                if (fTank.Status == Tank.E_STATUS.EMPTY)
                                {
                                    logger.I("fTank ID={0},Tank Status={1}", fTank.ID, fTank.Status);
                                    break;
                                }

                                // An occupied destination blocks the move. SCH_ALARM_7 is written
                                // only when it is not already on, so repeated rounds do not
                                // rewrite the bit.
                                if (tTank.Status != Tank.E_STATUS.EMPTY)
                                {
                                    logger.I("tTank ID={0},Tank Status={1}", tTank.ID, tTank.Status);
                                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_7.ToString()).IsBitOn)
                                        plc.WriteBit(WR_BIT.SCH_ALARM_7.ToString(), true);

                                    break;
                                }

                                // Re-read again because other loops may have changed the carrier
                                // since the top of the round.
                                c = sql.Carrier[c.ID];
                                if (c.State == Carrier.E_CAR_STATE.RUN)
                                {
                                    logger.I("Car={0} Lot={1} MaterialID={2},Carrier is Run(Wait), Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, MoveSec={7} CarState={8}", c.ID, x.LotID, x.MaterialID, x.TankID, c.Location, x.CarAssignTime, x.OutTime, x.OutMoveSec, c.State);
                                    break;
                                }

                                // Seconds until the job's assigned carrier time. For example, if
                                // CarAssignTime is 12 s ahead, diffsec is 12 and the thread sleeps
                                // 12000 ms. A past time gives zero or less and no wait.
                                int diffsec = FwNumber.FwIntOf((x.CarAssignTime - DateTime.Now).TotalSeconds);
                                if (diffsec > 0)
                                {
                                    logger.I("Car={0} Lot={1} MaterialID={2} AssignWait, Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, MoveSec={7}, AssignWait={8}", c.ID, x.LotID, x.MaterialID, x.TankID, c.Location, x.CarAssignTime, x.OutTime, x.OutMoveSec, diffsec);

                                    LockUtils.Wait(diffsec * 1000);
                                }

                                // Auto mode is checked again after each wait, since the operator
                                // may have left auto while this thread slept.
                                if (!sql.Machine.IsAuto())
                                {
                                    break;
                                }



                                // Confirms the schedule row still exists after the wait; another
                                // path may have removed it.
                                if (!sql.ISchedule.HasK(x.ID))
                                {
                                    logger.W("Not Exist JobID. {0}", x.MaterialID);
                                    break;
                                }

                                // Paired with the JobState false calls at the end of the job and
                                // in the catch, which bracket the time this carrier is busy with a
                                // job.
                                sql.Carrier.ChgK(x.CarrierID, y => y.JobState == true);

                                // The carrier first travels empty to the source tank when it is
                                // parked elsewhere, except for carriers marked Stage.
                                if (c.Location != x.TankNo && c.Sch_Used != Carrier.E_CAR_SCH_USED.Stage)
                                {
                                    logger.I("Car={0} Lot={1} MaterialID={2} FromMove Start, Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, MoveSec={7}", c.ID, x.LotID, x.MaterialID, x.TankID, c.Location, x.CarAssignTime, x.OutTime, x.OutMoveSec);

                                    CarrierFromMove(x);
                                }

                                // from move not normal => exception

                                int carpos = plc.ReadWord(FwString.FwFormat("EQP_CAR{0}_POS",c.No)).IntValue;
                                logger.I("Car={0} Lot={1} MaterialID={2} FromMove Complete, Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, MoveSec={7}",  c.ID, x.LotID, x.MaterialID, x.TankID, carpos, x.CarAssignTime, x.OutTime, x.OutMoveSec);


                                // The CAR_MOVE_DEL_TIME value is taken off the wait and added to
                                // the move time sent to the PLC. For example, with OutTime 20 s
                                // away and outDel 3, waitsec is 17, the thread sleeps about 17 s,
                                // and MOVE_TIME_REQ becomes OutMoveSec + 3.
                                float outDel = sql.AppConfig[AppConfig.ID_NAME.CAR_MOVE_DEL_TIME].FloatValue;
                                double waitsec = (x.OutTime - DateTime.Now).TotalSeconds;
                                waitsec = waitsec - outDel;
                                // Waits of one second or less are skipped, and the move starts at
                                // once.
                                if (waitsec > 1.0)
                                {
                                    logger.I("Waiting..Car={0} Lot={1} MaterialID={2} Wait, Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, WaitTime={7},Now={8}", c.ID, x.LotID, x.MaterialID, x.TankID, carpos, x.CarAssignTime, x.OutTime, waitsec, DateTime.Now);

                                    LockUtils.Wait(FwNumber.FwIntOf(waitsec) * 1000);
                                }

                                if (!sql.Machine.IsAuto())
                                {
                                    break;
                                }
                                logger.I("Car={0} Lot={1} MaterialID={2} Move Start, Unit={3}, CarPos={4}, AssignTime={5}, OutTime={6}, MoveSec={7}, WaitTime={8}", c.ID, x.LotID, x.MaterialID, x.TankID, carpos, x.CarAssignTime, x.OutTime, x.OutMoveSec, waitsec);


                                // NEXT Job Setting
                                bool finalNext = sql.ISchedule.IsFinal(x.LotID, x.MaterialID, x.SeqNo + 1);
                                // When a next step exists, its tank's process time and recipe
                                // min/max words are written before this move, so the destination
                                // tank has them when the panel arrives.
                                if (!finalNext)
                                {                                
                                    ISchedule nexsch = sql.ISchedule.ListN(z => z.SeqNo == x.SeqNo + 1 && z.MaterialID == x.MaterialID).FirstOrDefault();
                                    plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_REQ", nexsch.TankNo), nexsch.ProcSec);
                                    plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_MIN_REQ", nexsch.TankNo), nexsch.RcpMin);
                                    plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_MAX_REQ", nexsch.TankNo), nexsch.RcpMax);
                                }


                                // Each drip flag is sent as 1 when the tank's DripUsed is USED and
                                // 0 otherwise. Wait time and lean count come from the source tank
                                // only.
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_FROM_DRIP_USED_REQ", x.CarNo), fTank.DripUsed == E_DRIP_USED.USED ? 1 : 0);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_TO_DRIP_USED_REQ", x.CarNo), tTank.DripUsed == E_DRIP_USED.USED ? 1 : 0);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_DRIP_WAIT_TIME_REQ", x.CarNo), fTank.DripWaitTime);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_LEAN_CNT_REQ", x.CarNo), fTank.LeanCount);

                                // DUMMY_JUDGE is 0 for DUMMY_LOT jobs and 1 for all others.
                                int dummyJudge = x.LotID.Equals(DUMMY_LOT) ? 0 : 1;
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_DUMMY_JUDGE", x.CarNo), dummyJudge);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_FROM_TANK_REQ", x.CarNo), x.TankNo);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_TO_TANK_REQ", x.CarNo), x.ToTankNo);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_MOVE_TIME_REQ", x.CarNo), (x.OutMoveSec + outDel));
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_PANELID_KEY_IN_REQ", x.CarNo), x.MaterialID);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_RECIPE_REQ", x.CarNo), x.RcpID);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_LOTID_REQ", x.CarNo), x.LotID);

                                #region Load & Unload

                                // LOAD
                                plc.WriteBit(FwString.FwFormat("SCH_CAR{0}_JOB_START_REQ", x.CarNo), true);
                                // Start handshake: after JOB_START_REQ is raised, the PLC must set
                                // JOB_START_COMP within 5 s. The request is then dropped, and the
                                // source tank's IN_COMP bit must clear within 30 s.
                                bool isLoad = plc.WaitChgBit(true, 5000, FwString.FwFormat("EQP_CARRIER{0}_JOB_START_COMP", x.CarNo));
                                Assert.IsTrue(isLoad, "Carrier move fail, not bit on, Car={0} MaterialID={1} From={2} To={3}", x.CarrierID, x.MaterialID, x.TankNo, x.ToTankNo);
                                logger.I("Car={0} Lot={1} MaterialID={2} Job Start, Unit={3}, StartTime={4}, LimitTime={5}, OutTime={6} Now={7}",  c.ID, x.LotID, x.MaterialID, x.TankID, _StartTime, _LimitTime, x.OutTime, DateTime.Now);

                                plc.WriteBit(FwString.FwFormat("SCH_CAR{0}_JOB_START_REQ", x.CarNo), false);
                                bool isLoadComp = plc.WaitChgBit(false, 30 * 1000,
                                    FwString.FwFormat("EQP_TANK{0}_IN_COMP", x.TankNo));
                                Assert.IsTrue(isLoadComp, "Carrier Loading timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", x.CarrierID, x.MaterialID, x.TankNo, x.ToTankNo);

                                // _LoadTime marks the moment the panel left the source tank. It
                                // feeds the dwell check below and the history row.
                                DateTime _LoadTime = DateTime.Now;

                                x.ActualProcPlcTime = plc.ReadWord(FwString.FwFormat("EQP_TANK{0}_RUNNING_TIME", x.TankNo)).IntValue;
                                // Actual dwell in the source tank, from InTime to pickup, compared
                                // with the recipe minimum. For example, InTime 50 s before pickup
                                // with RcpMin 60 raises the alarm check.
                                TimeSpan tact = _LoadTime - x.InTime;

                                if (tact.TotalSeconds < x.RcpMin)
                                {
                                    logger.I("TANKID : {0} PROC : {1}, RCP MIN : {2}", x.TankID, tact.TotalSeconds, x.RcpMin);

                                    if (x.JobType == ISchedule.JOB_TYPE.JOB)
                                    {
                                        // SCH_ALARM_4 covers JOB-type moves only. It is skipped
                                        // when the panel leaves LOADER for any tank other than
                                        // LOADER itself.
                                        if (!x.TankID.Equals("LOADER") || x.ToTankID.Equals("LOADER"))
                                        {
                                            if (!plc.ReadBit(WR_BIT.SCH_ALARM_4.ToString()).IsBitOn)
                                                plc.WriteBit(WR_BIT.SCH_ALARM_4.ToString(), true);
                                        }
                                    }
                                }

                                // UNLOAD
                                logger.I("Car={0} Lot={1} MaterialID={2} Unload Complete, Unit={3}, OutTime={4}, OutSec={5}",
                                    c.ID, x.LotID, x.MaterialID, x.TankID, x.OutTime, x.OutMoveSec);

                                // The destination tank's IN_COMP bit must come on within 120 s.
                                // Only then is this step written as COMPLETE.
                                bool isUnLoadComp = plc.WaitChgBit(true, 120 * 1000,
                                    FwString.FwFormat("EQP_TANK{0}_IN_COMP", x.ToTankNo));
                                Assert.IsTrue(isUnLoadComp, "Carrier Unloading timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", x.CarrierID, x.MaterialID, x.TankNo, x.ToTankNo);
                                DateTime _UnloadTime = DateTime.Now;

                                sql.ISchedule.ChgState(x.ID, ISchedule.JOB_STATE.COMPLETE);

                                // Asks whether the following step is final. If it is, the
                                // material's schedule rows are removed and the Gantt chart is
                                // updated. A panel that reached UNLOADER also has its material row
                                // deleted and the UNLOADER tank's material cleared.
                                bool isFinal = sql.ISchedule.IsFinal(x.LotID, x.MaterialID, x.SeqNo + 1);
                                if (isFinal)
                                {
                                    sql.ISchedule.Delete(x.MaterialID);
                                    DlgUtils.Invoke<ISchedule, bool>(GanttChartUpdate, x, true);

                                    if(x.ToTankID.Equals("UNLOADER"))
                                    {
                                        logger.I("Car={0} Lot={1} MaterialID={2} Process End, Unit={3}",c.ID, x.LotID, x.MaterialID, x.ToTankID);

                                        sql.Material.DelK(x.MaterialID);
                                        sql.Tank.ChgMaterialID(x.ToTankID, 0);
                                    }
                                    else
                                    {
                                        logger.I("Car={0} Lot={1} MaterialID={2} Stage Move End, Unit={3}",c.ID, x.LotID, x.MaterialID, x.ToTankID);
                                    }
                                }
                                else
                                {
                                    // Otherwise the next step is rescheduled from the actual
                                    // unload time and set to RUN, so later steps follow real
                                    // timing rather than the plan.
                                    ISchedule nexsch = sql.ISchedule.ListN(z => z.SeqNo == x.SeqNo + 1 && z.MaterialID == x.MaterialID).FirstOrDefault();
                                    sql.ISchedule.ChgSchedule(nexsch.ID, nexsch.LotID, nexsch.MaterialID, nexsch.SeqNo, _UnloadTime);

                                    sql.ISchedule.ChgState(nexsch.ID, ISchedule.JOB_STATE.RUN);

                                    DlgUtils.Invoke<ISchedule, bool>(GanttChartUpdate, nexsch, false);

                                    logger.I("Car={0} Lot={1} MaterialID={2} ProcessStart, Unit={3}",c.ID, nexsch.LotID, nexsch.MaterialID, nexsch.TankNo);
                                }

                                logger.I("Car={0} Lot={1} MaterialID={2} Load Complete, Unit={3}, OutTime={4}, OutSec={5}",c.ID, x.LotID, x.MaterialID, x.ToTankID, x.OutTime, x.OutMoveSec);

                                // End handshake: wait up to 30 s for the PLC's JOB_END_REQ, clear
                                // the tank request words, raise JOB_END_COMP, wait up to 6 s for
                                // the request to drop, then lower COMP. CarrierFromMove uses the
                                // same sequence.
                                bool isMoveComp = plc.WaitChgBit(true, 30 * 1000,
                                    FwString.FwFormat("EQP_CARRIER{0}_JOB_END_REQ", x.CarNo));
                                Assert.IsTrue(isMoveComp, "Carrier move comp timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", x.CarrierID, x.MaterialID, x.TankNo, x.ToTankNo);

                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_FROM_TANK_REQ", x.CarNo), 0);
                                plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_TO_TANK_REQ", x.CarNo), 0);
                                plc.WriteBit(FwString.FwFormat("SCH_CARRIER{0}_JOB_END_COMP", x.CarNo), true);

                                bool already = plc.WaitChgBit(false, 6000,
                                    FwString.FwFormat("EQP_CARRIER{0}_JOB_END_REQ", x.CarNo));
                                Assert.IsTrue(already, "Carrier JobEnd timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", x.CarrierID, x.MaterialID, x.TankNo, x.ToTankNo);

                                logger.I("Job Comp Chg. {0}", x.ID);

                                plc.WriteBit(FwString.FwFormat("SCH_CARRIER{0}_JOB_END_COMP", x.CarNo), false);
                                // The source tank's material is cleared only after the end
                                // handshake, so the tank stays occupied for the whole transfer.
                                sql.Tank.ChgMaterialID(x.TankID, 0);


                                // History uses the pickup time as the load time.
                                sql.HisSchedule.Add(x, _LoadTime);

                                sql.Carrier.ChgK(x.CarrierID, y => y.JobState == false);
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the job resets this carrier's start and
                                // end-complete bits, raises SCH_ALARM_6 and clears JobState. The
                                // break then leaves the rest of the list to the next round.
                                logger.E(ex);
                                plc.WriteBit(FwString.FwFormat("SCH_CAR{0}_JOB_START_REQ", x.CarNo), false);
                                plc.WriteBit(FwString.FwFormat("SCH_CARRIER{0}_JOB_END_COMP", x.CarNo), false);
                                plc.WriteBit(WR_BIT.SCH_ALARM_6.ToString(), true);
                                sql.Carrier.ChgK(x.CarrierID, y => y.JobState == false);
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.E(e);
                }
                finally
                {
                    LockUtils.Wait(500);
                }
            }
        }

        /// <summary>
        /// Moves the carrier empty to the job's source tank, with TO_TANK_REQ as 0. It uses the
        /// same start and end handshake and timeouts as a full job, but without tank-in checks or
        /// schedule updates. A step that throws here reaches the caller's catch.
        /// </summary>
        private void CarrierFromMove(ISchedule sch)
        {
            // The gap word is written unconditionally here, unlike the compare-then-write in the
            // caller.
            int move_gap = sql.AppConfig[AppConfig.ID_NAME.CARRIER_GAP_DISTANCE].IntValue;
            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_MOVE_GAP_REQ", sch.CarNo), move_gap);
            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_FROM_TANK_REQ", sch.CarNo), sch.TankNo);
            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_TO_TANK_REQ", sch.CarNo), 0);
            plc.WriteBit(FwString.FwFormat("SCH_CAR{0}_JOB_START_REQ", sch.CarNo), true);
            bool isLoad = plc.WaitChgBit(true, 5000,
                FwString.FwFormat("EQP_CARRIER{0}_JOB_START_COMP", sch.CarNo));
            Assert.IsTrue(isLoad, "Carrier move fail, not bit on, Car={0} MaterialID={1} From={2} To={3}", sch.CarrierID, sch.MaterialID, sch.TankNo, sch.ToTankNo);

            plc.WriteBit(FwString.FwFormat("SCH_CAR{0}_JOB_START_REQ", sch.CarNo), false);
            bool isMoveComp = plc.WaitChgBit(true, 30 * 1000,
               FwString.FwFormat("EQP_CARRIER{0}_JOB_END_REQ", sch.CarNo));
            Assert.IsTrue(isMoveComp, "Carrier move comp timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", sch.CarrierID, sch.MaterialID, sch.TankNo, sch.ToTankNo);

            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_FROM_TANK_REQ", sch.CarNo), 0);
            plc.WriteWord(FwString.FwFormat("SCH_CAR{0}_TO_TANK_REQ", sch.CarNo), 0);
            plc.WriteBit(FwString.FwFormat("SCH_CARRIER{0}_JOB_END_COMP", sch.CarNo), true);
            bool already = plc.WaitChgBit(false, 6000,
                FwString.FwFormat("EQP_CARRIER{0}_JOB_END_REQ", sch.CarNo));
            Assert.IsTrue(already, "Carrier JobEnd timeout, not bit on, Car={0} MaterialID={1} From={2} To={3}", sch.CarrierID, sch.MaterialID, sch.TankNo, sch.ToTankNo);
            plc.WriteBit(FwString.FwFormat("SCH_CARRIER{0}_JOB_END_COMP", sch.CarNo), false);
        }
    }
}
