/*
 * Reacts to handshake signals from the equipment PLC by updating the schedule, tank, material and
 * history tables held in sql, and by redrawing the Gantt chart. LoadSchCancelCheck answers a
 * loader input-cancel request by dropping running loader schedules, then pulses a reply bit in its
 * finally block. ScheduleAllClear empties the tables and raises a faked CHART_INIT bit change.
 * TankInCompCheck handles a tank-in-complete bit for tank SubNo, keyed by the panel ID that the
 * PLC reports for that tank. PLC tags are built as strings from enum names or tank numbers, so
 * these names must match the PLC tag map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraCharts;

using Floware;
using Floware.Concurrent;
using Floware.LINQ;
using Floware.PLC;
using Floware.PLC.MEW;
using Floware.PLC.Model;
using Floware.SQL;
using Floware.Utils;

using Ask.Forms;

using Desmear.Fw;
using Desmear.Fw.MODEL;
using Desmear.Fw.MODEL.ENUM;

using Desmear.Schedule.Forms.Common;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms
{
    public partial class FormDesmear : FormEvent
    {
        /*****************************************************************************/
        /*                                                                           */
        /*                                                                           */
        /*                                    업무 영역                              */
        /*                                                                           */
        /*                                                                           */
        /*****************************************************************************/
        #region>>> 업무 영역 <<<        
        private void LoadSchCancelCheck()
        {
            // Returns before the try, so no reply bit is written when no cancel request is
            // pending.
            if (!plc.ReadBit(WR_BIT.EQP_LOAD_INPUT_CANCEL_REQ.ToString()).IsBitOn) return;
            try
            {
                logger.W("Loader Schedule Clear Request, from EQP");

                plc.WriteBit(WR_BIT.SCH_SCHEDULE_COMPLETE.ToString(), false);

                int waitTime = plc.ReadWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString()).IntValue;

                Tank loader = sql.Tank["LOADER"];

                // The waitTime test sits inside the Where, so when the enable time is 60 or less
                // the list comes back empty and nothing is deleted. For example, 45 keeps every
                // loader schedule, while 61 drops each RUN one.
                List<ISchedule> loaderRunSch =
                    sql.ISchedule.ListN(x => x.TankID.Equals(loader.ID)).Where(x => x.JobState == ISchedule.JOB_STATE.RUN && 60 < waitTime).ToList();

                if (0 < loaderRunSch.Count)
                {
                    loaderRunSch.FwEach(x =>
                        {
                            sql.ISchedule.Delete(x.MaterialID);
                            logger.W("Loader Schedule Clear MaterialID={0}, from EQP", x.MaterialID);
                            sql.Material.DelK(x.MaterialID);

                            // Written once for each deleted schedule, so the enable time is reset
                            // whenever any loader schedule was dropped.
                            plc.WriteWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString(), 0);
                        });
                }
                else logger.I("No Have Schedule in Loader ");

                DlgUtils.Invoke(GanttChartUpdateAll);
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
            finally
            {
                // The reply is written on and then off, the second write with a 2000 argument.
                // Because this sits in finally, the PLC still gets an answer after an exception or
                // when nothing was deleted.
                plc.WriteBit(WR_BIT.SCH_PANEL_INPUT_CANCEL_REP.ToString(), true);
                plc.WriteBit(WR_BIT.SCH_PANEL_INPUT_CANCEL_REP.ToString(), false, 2000);
            }
        }

        private void ScheduleAllClear()
        {
            sql.ISchedule.Clean();
            sql.Tank.CleanAllStatus();
            sql.Material.Clean();

            // Raised only after the three tables have been cleared.
            plc.FakeBitChgd(new MewBitBlock { Name = "CHART_INIT", IsBitOn = true, KindE = PlcKind.FAKED });

            logger.W("Schedule All Clear Request, from EQP");
        }

        private void TankInCompCheck(BitBlock block)
        {
            if (block.FirstChgd) return; //복원이면 Pass !!

            // SubNo picks the tank tag, so SubNo 2 reads EQP_TANK2_PANEL_ID. That panel ID is the
            // key for the run schedule and is later matched as the MaterialID.
            int keyNo = plc.ReadWord($"EQP_TANK{block.SubNo}_PANEL_ID").IntValue;

            ISchedule runSch =
                    sql.ISchedule.GetRun(keyNo);
            
            if (runSch == null)
            {
                logger.W("Tank in Comp, Run Schedule not exist, Tank={0} Key={1}", block.SubNo, keyNo);
                return;
            }
            else
            {
                if (block.IsBitOn)
                {
                    // Only a bit-on from a tank other than the run schedule's tank is handled. A
                    // matching tank needs no action here.
                    if (runSch.TankNo != block.SubNo)
                    {
                        logger.W("Tank in Comp, Run Schedule Tank not equal, Tank={0} Key={1} RunTank={2}", block.SubNo, keyNo, runSch.TankNo);

                        //차져가 정상상황이면 LoaderEvent에서 이미 Noti나왔겠져.
                        Carrier car = sql.Carrier[runSch.CarrierID];
                        if (car.JobState) return;

                        logger.W("Tank in Comp, Carrier Abnormal move(Car JobState is false), Tank={0} RunSch={1}", block.SubNo, runSch);

                        // tankSch is this material's step at the reporting tank, and its RcpValue
                        // is sent as that tank's time request.
                        ISchedule tankSch = sql.ISchedule.GetN(x => x.MaterialID == keyNo && x.TankNo == block.SubNo);

                        plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_REQ", tankSch.TankNo), tankSch.RcpValue);

                        // ChgN first selects the run step by ID, then the same material's step at
                        // SeqNo + 1. For example, run step 3 and then step 4.
                        sql.ISchedule.ChgN(x => x.ID.Equals(runSch.ID), x => x.JobState == ISchedule.JOB_STATE.COMPLETE);
                        logger.W("Tank in Comp, Change Complete, Sch={0} ", runSch);

                        sql.ISchedule.ChgN(x => x.MaterialID == runSch.MaterialID && x.SeqNo == runSch.SeqNo + 1, x => x.JobState == ISchedule.JOB_STATE.RUN);

                        sql.HisSchedule.Add(runSch, runSch.OutTime);

                        // Copies the run step's ActualProcPlcTime onto the history rows for this
                        // material and tank, after the step was added to history with its OutTime.
                        sql.HisSchedule.ChgN(x => x.MaterialID == keyNo && x.TankNo == runSch.TankNo, y => y.ActualProcPlcTime == runSch.ActualProcPlcTime);
                        
                        Tank loader = sql.Tank["LOADER"];
                        Tank unload = sql.Tank["UNLOADER"];

                        // When the reporting tank is the loader or the unloader, the material's
                        // schedules and material row are removed and the chart is redrawn
                        // directly.
                        if (block.SubNo == loader.TankNo || block.SubNo == unload.TankNo)
                        {
                            sql.ISchedule.Delete(runSch.MaterialID);
                            sql.Material.DelK(runSch.MaterialID);
                            logger.W("Tank in Comp, Tank is (Loader/Unload) Clear Schedule, Tank={0}", block.SubNo, runSch);

                            GanttChartUpdateAll();
                        }
                    }
                }
                else
                {
                    //차져 미스 매치 상황 감지.
                    //늘상은 발생 안할듯하나 !!
                    Carrier runCar = sql.Carrier[runSch.CarrierID];
                    // A bit-off while the carrier is not in a job stores the tank's running time
                    // on the run schedule and saves it.
                    if (!runCar.JobState)
                    {
                        int runningTime = plc.ReadWord(FwString.FwFormat("EQP_TANK{0}_RUNNING_TIME", block.SubNo)).IntValue;
                        runSch.ActualProcPlcTime = runningTime;                        
                        sql.ISchedule.ChgN(runSch);
                        logger.I("Tank in Comp Bit Off, Get TankRunningTime={0}, runSch From={1} To={2} KeyNo={3}", 
                                                            runningTime, runSch.TankNo, runSch.ToTankNo, keyNo);
                    }                   
                }                             
            }
        }

        private void WriteRecipeTimeValue(Recipe x)
        {
            // The tag number is SeqNo + 1, so a recipe with SeqNo 0 writes SCH_TANK1_TIME_VALUE.
            plc.WriteWord(FwString.FwFormat("SCH_TANK{0}_TIME_VALUE", x.SeqNo + 1), x.Value);
        }
        #endregion
    }
}
