/*
 * Decides when a bar is sent to the loader and builds the schedule rows for that move.
 * _BarSchedule first passes a chain of gates: PLC connected, semi-line setting off, machine state,
 * loader empty, and no bar already moving. It then picks a bar tank, taking GetNextbar's choice
 * first and buffer tanks second. It weighs the unloader's first out time against a lead time that
 * includes the wait returned by _InAbleTimeCreate. _InAbleTimeCreate and _BarScheduleCreate both
 * build a chain of ISchedule rows from a base time, and after a failed pass they move that time
 * one second later and retry after a pause. A found bar schedule is stored and drawn on the Gantt
 * chart; a failed one raises the SCH_ALARM_5 bit, which the next success clears.
 */
using Desmear.Fw.MODEL;
using Desmear.Fw.SQL;
using Floware.Concurrent;
using Floware.LINQ;
using Floware.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms
{
    public partial class FormDesmear
    {
        /// <summary>
        /// Returns how many seconds from now until a lot with the PLC's input recipe could enter
        /// the recipe's first tank. For each tank group after the first, it chains schedule rows
        /// and picks a tank and a carrier. Any exception makes the pass restart one second later.
        /// The loop never gives up, so a chain that can never be built keeps the caller here.
        /// </summary>
        public int _InAbleTimeCreate()
        {
            // The recipe ID is trimmed and upper-cased before ListUsedByID looks it up.
            String rcpID = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
            Dictionary<String, AppConfig> appConfigDic = sql.AppConfig.GetKeyVal();
            int minTime = appConfigDic[AppConfig.ID_NAME.SCH_BLANK_HOLD_TIME.ToString()].IntValue;
            int procSec = appConfigDic[AppConfig.ID_NAME.SCH_BLANK_UNIT_PROC_SEC.ToString()].IntValue;

            DateTime baseTime = DateTime.Now;
            List<Tank> allUnits = sql.Tank.All;

            List<Recipe> lRcp = sql.Recipe.ListUsedByID(rcpID);
            // RcpName holds a tank ID here and at every other use in this method. An empty recipe
            // list makes First() throw before the retry loop begins, so that exception reaches the
            // caller.
            Tank firstUnit = sql.Tank[lRcp.First().RcpName];
            List<ISchedule> allSch = sql.ISchedule.All;
            List<Carrier> listCar = sql.Carrier.All;

            // The search starts at the later of now and the first tank's in-able time.
            DateTime lastInTime = sql.ISchedule.GetInAbleTime(firstUnit.ID);

            if (lastInTime > baseTime)
            {
                baseTime = lastInTime;
                logger.I("Last In Time, lastInTime={0}", lastInTime);
            }

            logger.I("===============> Inable Schedule Start, StartTime={0}", baseTime);

            // The loop ends only through the return in the try block.
            while (true)
            {
                try
                {
                    List<ISchedule> lPostSch = new List<ISchedule>();
                    DateTime nextSchTime = baseTime;
                    // Each TankGroup is one step, and any tank in that group may take the lot. The
                    // first group yields only the fixed first-tank row, which lasts procSec.
                    foreach (var item in lRcp.FwGroupList(x => x.TankGroup))
                    {
                        if (lPostSch.Count == 0)
                        {
                            ISchedule inAbleSch = new ISchedule
                            {
                                InTime = nextSchTime,
                                OutTime = nextSchTime.AddSeconds(procSec),
                                TankID = firstUnit.ID,
                                TankNo = firstUnit.TankNo,
                                RcpID = rcpID,
                                ProcSec = procSec,
                            };
                            lPostSch.Add(inAbleSch);
                            continue;
                        }
                        else
                        {
                            // Each later step starts when the previous row's InAbleTime allows
                            // entry.
                            nextSchTime = lPostSch.Last().InAbleTime;
                        }

                        ISchedule preSch = lPostSch.Last();
                        // This finds the recipe row for the previous tank, and its HighValue
                        // limits the NextUnit search. If no row matches, the
                        // NullReferenceException is logged and the pass is retried.
                        Recipe nextRcp = lRcp.FirstOrDefault(x => x.RcpID == rcpID && x.RcpName == preSch.TankID);


                        Tank curTank = sql.Tank[preSch.TankID];
                        List<string> units = item.Value.Select(x => x.RcpName).ToList();
                        List<Tank> listTank = allUnits.Where(x => units.Contains(x.ID)).ToList();

                        // A null result trips the Assert below. The catch then shifts baseTime by
                        // one second and rebuilds the whole chain from its first row.
                        Tank nextTank = sql.ISchedule.NextUnit(allSch, listTank, nextSchTime, nextRcp.HighValue, item.Value.Max(x => x.Value));
                        Assert.NotNull(nextTank, "===Inable Fail, Find Unit Fail ==> AllUnit={0}, BaseTime={1}", string.Join(",", units), nextSchTime);

                        // OutMoveSec is set on preSch before preSch is handed to
                        // GetAvailableCarrier.
                        preSch.OutMoveSec = sql.Carrier.GetJobMoveTime(appConfigDic, preSch.TankID, nextTank.ID);
                        Carrier availCar = sql.ISchedule.GetAvailableCarrier(listCar, allSch, preSch, curTank, nextTank, nextRcp, procSec, false, false, item.Value.Max(x => x.Value));
                        Assert.NotNull(availCar, "===Inable Fail, Available Carrier not found, FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, nextTank.TankNo, preSch.OutTime, preSch.OutMoveSec);

                        // The carrier that moves the lot out of a tank is recorded on that tank's
                        // row, the previous one, and not on the new row.
                        preSch.CarrierID = availCar.ID;
                        preSch.CarNo = availCar.No;
                        preSch.CarAssignTime = availCar.AssignTime;
                        preSch.LoadStartTime = availCar.LoadStartTime;

                        // The chosen tank's recipe row gives this step's process seconds (Value),
                        // which set its OutTime.
                        Recipe curRcp = item.Value.FirstOrDefault(x => x.RcpName.Equals(nextTank.ID));

                        ISchedule curSch = new ISchedule
                        {
                            TankID = nextTank.ID,
                            RcpID = curRcp.RcpID,
                            TankNo = nextTank.TankNo,
                            InTime = preSch.InAbleTime,
                            OutTime = preSch.InAbleTime.AddSeconds(curRcp.Value)
                        };

                        lPostSch.Add(curSch);
                    }
                    // A slot that began in the past counts as no wait, so a start 5 s ago gives 0
                    // and one 5 s ahead gives 5.
                    double waittime = Math.Max(0, lPostSch.First().InTime.Subtract(DateTime.Now).TotalSeconds);
                    logger.I("===============> Inable Search Complete,  RCP={0} WaitTime={1}", rcpID, waittime);
                    // With both rows in the past the result is 0. A first InTime 12.6 s ahead
                    // yields whatever FwIntOf returns for 12.6.
                    return waittime.FwIntOf();
                }
                catch (Exception e)
                {
                    // An AssertException means no unit or carrier fitted at this time, and it is
                    // not logged. Any other exception is logged, but it is also retried.
                    baseTime = baseTime.AddSeconds(1);

                    if (!(e is AssertException))
                    {
                        logger.E(e);
                    }
                }
                finally
                {
                    // A finally block also runs on the successful return, so every pass, including
                    // the last, pauses first.
                    LockUtils.Wait(1);
                }
            }
        }

        /// <summary>
        /// 바 스케쥴 동작(Busy 상태가 아닌 경우 에만)
        /// </summary>
        void _BarSchedule()
        {
            try
            {
                // Runs only when connected, not in semi mode, the machine is not in MANUAL with input
                // disabled, the loader is empty, and no bar is already headed for the loader.
                if (!plc.IsConnected) return;

                List<ISchedule> allSch = sql.ISchedule.All;

                bool isSemiMode = sql.AppConfig[AppConfig.ID_NAME.P_COM_SEMI_LINE].BoolValue;
                if (isSemiMode) return;

                Machine mac = sql.Machine.All[0];
                // Either condition alone stops the cycle: a machine in MANUAL state, or one with
                // InputEnable set.
                if (mac.State == Machine.E_STATE.MANUAL || mac.InputEnable)
                {
                    return;
                }

                Tank loader = sql.Tank["LOADER"];
                if (loader.Status != Tank.E_STATUS.EMPTY)
                {
                    return;
                }

                bool isMove = sql.ISchedule.IsMoveBar(loader.ID);

                if (isMove)
                {
                    return;
                }

                List<Tank> lTank = new List<Tank>();
                // A bar tank from GetNextbar is preferred. Buffer tanks holding a bar are used
                // only when it returns null.
                Tank nextBar = GetNextbar();

                if (nextBar != null)
                {
                    lTank.Add(nextBar);
                }

                if (lTank.Count == 0)
                {
                    lTank = sql.Tank.ListN(x => x.Status == Tank.E_STATUS.BAR && x.Type == Tank.E_TYPE.BUFFER);

                    if (lTank.Count == 0)
                    {
                        // Negative means nothing is due at the unloader; the check below lets that
                        // through to the request.
                        int firstOutTime = sql.ISchedule.GetFirstOutTime("UNLOADER");
                        int barMinTime = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_MIN_TIME].SecValue;
                        int barMinTimeWaitInstTime = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_MIN_TIME_WAIT_INST].SecValue;


                        // The minimum lead time includes the inst wait, for example 60 + 30 = 90
                        // seconds.
                        barMinTime = barMinTime + barMinTimeWaitInstTime;

                        logger.I($"Bar not exist, First-OutTime={firstOutTime}, Bar-MinTime={barMinTime}, InstTime={barMinTimeWaitInstTime}");

                        // With barMinTime 90 and firstOutTime 50, the method returns here and
                        // leaves the request bit as it is. A value of -1 passes on to the next
                        // check.
                        if (firstOutTime < barMinTime && firstOutTime != -1)
                        {
                            return;
                        }

                        bool isBarInReq = plc.ReadBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString()).IsBitOn;

                        // When nothing is due, the request is raised without computing a wait, and
                        // the bit is written only if it is off.
                        if (firstOutTime < 0)
                        {
                            if (!isBarInReq)
                            {
                                plc.WriteBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString(), true);
                                logger.I($"Bar and Output material not exist, BarInputReq On, First-OutTime={firstOutTime}, Bar-MinTime={barMinTime}");
                            }
                            return;
                        }

                        // For example, firstOutTime 200, barMinTime 90 and waitTime 40 give 130,
                        // and 200 > 130 turns the request on. A firstOutTime of 120 would turn it
                        // off. Each write happens only when the bit's state changes.
                        int waitTime = _InAbleTimeCreate();
                        int calcBarMinTime = barMinTime + waitTime;

                        logger.I($"Bar not exist, First-OutTime={firstOutTime}, WaitTime={waitTime}, Bar-MinTime={barMinTime}(+inst)");


                        if (firstOutTime > calcBarMinTime)
                        {
                            if (!isBarInReq)
                            {
                                plc.WriteBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString(), true);
                                logger.I($"Bar not exist, BarInputReq On, First-OutTime={firstOutTime}, WaitTime={waitTime}, Bar-MinTime={barMinTime}(+inst), ");
                            }
                        }
                        else
                        {
                            if (isBarInReq)
                            {
                                plc.WriteBit(WR_BIT.SCH_BAR_INPUT_REQ.ToString(), false);
                                logger.I($"Bar not exist, BarInputReq Off, First-OutTime={firstOutTime}, WaitTime={waitTime}, Bar-MinTime={barMinTime}, ");
                            }
                        }


                        return;
                    }
                }
                // firstTank is either GetNextbar's tank or the first buffer tank that ListN
                // returned.
                Tank firstTank = lTank.FirstOrDefault();

                // Only a bar taken from a buffer must fit before the unloader's next output. The
                // needed time here is wait 20 + stage 30×2 + inst 10 + sch 80 + move 15 + safety 5
                // + 5, which gives 195. A firstOutTime of 150 then holds the bar back.
                if (firstTank.Type == Tank.E_TYPE.BUFFER)
                {
                    int firstOutTime = sql.ISchedule.GetFirstOutTime("UNLOADER");
                    int waitTime = _InAbleTimeCreate();
                    int stageWaitTime = sql.AppConfig[AppConfig.ID_NAME.SCH_BLANK_UNIT_PROC_SEC.ToString()].IntValue;
                    int instTime = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_MIN_TIME_WAIT_INST].SecValue;
                    int loaderSafeTime2nd = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_2ND].IntValue;
                    int loaderSafeTime3rd = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_3RD].IntValue;
                    int schTime = sql.AppConfig[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_SCH_TIME].IntValue;
                    int moveTime = sql.Carrier.GetMoveTime(loader.TankNo, firstTank.TankNo);
                    int needTime = waitTime + stageWaitTime * 2 + instTime + schTime + moveTime + loaderSafeTime2nd + loaderSafeTime3rd;

                    logger.I($"Buffer to Loader, OutTime={firstOutTime}, NeedTime={needTime}, WaitTime={waitTime}, StageWait={stageWaitTime}, InstTime={instTime}, MoveTime={moveTime}, SchTime=80");

                    // Nothing due at the unloader (-1) does not hold the bar back.
                    if (firstOutTime < needTime && firstOutTime != -1)
                    {
                        logger.I($"Buffer to Loader, Can not output, OutTime={firstOutTime}, NeedTime={needTime}");

                        return;
                    }
                }

                // The loader is read again because the wait and schedule searches above take time,
                // and its status can change in the meantime.
                loader = sql.Tank["LOADER"];
                if (loader.Status != Tank.E_STATUS.EMPTY)
                {
                    logger.W($"Bar Schedule Fail, Loader is Full");
                    return;
                }

                // The bar travels as a material with the DUMMY_LOT lot ID. It starts at firstTank
                // and carries the BAR job type.
                Material bar = new Material
                {
                    LotID = DUMMY_LOT,
                    TankNo = firstTank.TankNo,
                    TankID = firstTank.ID,
                    JobType = Desmear.Fw.MODEL.ISchedule.JOB_TYPE.BAR
                };

                // A null result comes only from an exception other than AssertException inside
                // _BarScheduleCreate. Assertion failures there keep retrying instead.
                var toOutSch = _BarScheduleCreate(bar, "LOADER");

                if (toOutSch == null)
                {
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_5.ToString()).IsBitOn)
                    {
                        plc.WriteBit(WR_BIT.SCH_ALARM_5.ToString(), true);
                    }
                    return;
                }
                else
                {
                    if (plc.ReadBit(WR_BIT.SCH_ALARM_5.ToString()).IsBitOn)
                    {
                        plc.WriteBit(WR_BIT.SCH_ALARM_5.ToString(), false);
                    }
                }

                // The material row is added before its schedule rows. The Gantt update receives
                // only the last row of the new schedule.
                sql.Material.AddN(bar);
                sql.ISchedule.AddList(toOutSch);

                DlgUtils.Invoke<ISchedule, bool>(GanttChartUpdate, toOutSch.Last(), false);
            }
            catch (Exception e)
            {
                // Any failure ends this cycle after it is logged, and nothing is rolled back.
                logger.E(e);
            }
        }

        /// <summary>
        /// Builds a two-row bar schedule. The first row lasts procSec at the material's tank, and
        /// the second lasts minTime at toTankID. It then turns the second row into a zero-length
        /// stay that owns its own tank's carrier. An AssertException retries one second later. Any
        /// other exception returns null.
        /// </summary>
        public List<ISchedule> _BarScheduleCreate(Material mat, string toTankID)
        {
            Dictionary<String, AppConfig> appConfigDic = sql.AppConfig.GetKeyVal();
            int minTime = appConfigDic[AppConfig.ID_NAME.SCH_BLANK_HOLD_TIME.ToString()].IntValue;
            int procSec = appConfigDic[AppConfig.ID_NAME.SCH_BLANK_UNIT_PROC_SEC.ToString()].IntValue;

            List<ISchedule> allSch = sql.ISchedule.All;
            List<Carrier> listCar = sql.Carrier.All;

            List<Tank> lSchUnit = new List<Tank>();
            lSchUnit.Add(sql.Tank[mat.TankID]);
            lSchUnit.Add(sql.Tank[toTankID]);
            DateTime baseTime = DateTime.Now;

            logger.I("===============> Bar Schedule Start, StartTime={0}, LotInfo={1}, ToTank={2}", baseTime, mat, toTankID);

            while (true)
            {
                // tryTime is reset from baseTime on every pass, so a retry starts the whole chain
                // one second later.
                DateTime tryTime = baseTime;
                try
                {
                    int seqNo = 0;
                    List<ISchedule> lPostSch = new List<ISchedule>();
                    // The source tank comes first and the target tank second, so exactly two rows
                    // are made, with SeqNo 0 and 1.
                    foreach (Tank x in lSchUnit)
                    {
                        if (lPostSch.Count == 0)
                        {
                            ISchedule inAbleSch = new ISchedule
                            {
                                InTime = tryTime,
                                OutTime = tryTime.AddSeconds(procSec),
                                TankID = x.ID,
                                TankNo = x.TankNo,
                                LotID = mat.LotID,
                                MaterialID = mat.ID,
                                RcpID = mat.RecipeID,
                                ProcSec = procSec,
                                RcpMin = procSec,
                                RcpMax = procSec,
                                RcpValue = procSec,
                                SeqNo = seqNo++,
                                JobType = ISchedule.JOB_TYPE.BAR,
                                JobState = ISchedule.JOB_STATE.RUN
                            };
                            lPostSch.Add(inAbleSch);
                            continue;
                        }
                        else
                        {
                            tryTime = lPostSch.Last().InAbleTime;
                        }

                        Tank toTank = sql.Tank[x.ID];
                        // The target is re-read on every pass. A full loader therefore fails the
                        // assert, and the search keeps retrying until the loader is empty.
                        Assert.IsTrue(toTank.Status == Tank.E_STATUS.EMPTY, @"Stage Move Fail, Unit is full, Lot={0} MaterialID={1} Unit={2} StartTime={3}", mat.LotID, mat.ID, x.ID, baseTime);

                        ISchedule preSch = lPostSch.Last();
                        preSch.OutMoveSec = sql.Carrier.GetJobMoveTime(appConfigDic, preSch.TankID, toTank.ID);
                        preSch.ToTankID = toTank.ID;
                        preSch.ToTankNo = toTank.TankNo;

                        Tank curTank = sql.Tank[preSch.TankID];
                        // No recipe is passed, and the previous row's OutMoveSec is the last
                        // argument.
                        Carrier availCar = sql.ISchedule.GetAvailableCarrier(listCar, allSch, preSch, curTank, toTank, null, procSec, true, true, preSch.OutMoveSec);
                        Assert.NotNull(availCar, @"Available Carrier not found, Lot={0}, MaterialID={1}, StartTime={2}, FromTank={3} ToTank={4}, FromOutTime={5}, MoveSec={6}", mat.LotID, mat.ID, baseTime, preSch.TankNo, toTank.TankNo, preSch.OutTime, preSch.OutMoveSec);

                        preSch.CarrierID = availCar.ID;
                        preSch.CarNo = availCar.No;
                        preSch.CarAssignTime = availCar.AssignTime;
                        preSch.LoadStartTime = availCar.LoadStartTime;

                        ISchedule curSch = new ISchedule
                        {
                            LotID = mat.LotID,
                            MaterialID = mat.ID,
                            TankID = toTank.ID,
                            TankNo = toTank.TankNo,
                            RcpID = mat.RecipeID,
                            InTime = preSch.InAbleTime,
                            OutTime = preSch.InAbleTime.AddSeconds(minTime),
                            ProcSec = minTime,
                            RcpMin = minTime,
                            RcpMax = minTime,
                            RcpValue = minTime,
                            JobType = ISchedule.JOB_TYPE.BAR,
                            SeqNo = seqNo++,
                        };

                        lPostSch.Add(curSch);
                    }

                    ISchedule lastSchData = lPostSch.Last();

                    // An empty carrier list makes First() throw a non-assert exception, so the
                    // method returns null.
                    Carrier car = sql.Carrier.List(lastSchData.TankNo, lastSchData.TankNo).First();
                    lastSchData.ToTankNo = lastSchData.TankNo;
                    lastSchData.CarrierID = car.ID;
                    lastSchData.CarNo = car.No;
                    // The final row has zero length: out, assign and load-start times all equal
                    // InTime, and the row targets its own tank.
                    lastSchData.ProcSec = 0;
                    lastSchData.OutTime = lastSchData.InTime;
                    lastSchData.CarAssignTime = lastSchData.InTime;
                    lastSchData.LoadStartTime = lastSchData.InTime;

                    logger.I("===============> Bar Search Complete({0}->{1}), Lot={2} MaterialID={3}, StartTime={4}", mat.TankID, toTankID, mat.LotID, mat.ID, lPostSch.First().InTime);
                    return lPostSch;
                }
                catch (Exception e)
                {
                    baseTime = baseTime.AddSeconds(1);
                    // An assert failure logs only its message and retries. Any other exception
                    // ends the search with null.
                    if (e is AssertException)
                    {
                        logger.E(e.Message);
                    }
                    else
                    {
                        logger.E(e);
                        return null;
                    }
                }
                finally
                {
                    // Every pass waits here, including the one that returns a result.
                    LockUtils.Wait(10);
                }
            }
        }

        // 다음 BAR 계산
        Tank GetNextbar()
        {
            // Candidates are bar tanks other than buffers and the loader. A tank is kept when its
            // material has no record or has no schedule row yet.
            Tank loader = sql.Tank["LOADER"];
            List<Tank> llbar = new List<Tank>();
            List<Tank> lbar = sql.Tank.ListN(x => x.Status == Tank.E_STATUS.BAR && x.Type != Tank.E_TYPE.BUFFER && x.TankNo != loader.TankNo);
            lbar.FwEach(x =>
            {
                var material = sql.Material[x.MaterialID];
                if (material == null)
                    llbar.Add(x);
                else
                {
                    if (sql.ISchedule.HasN(z => z.MaterialID.Equals(x.MaterialID)) == false)
                    {
                        llbar.Add(x);
                    }
                }
            });

            if (llbar.Count == 0) return null;

            // DBAR 배출 예상 시간 추가
            llbar.FwEach(x =>
            {
                // Each candidate's OutTime is overwritten with its first out time, and -1 means
                // nothing is due.
                x.OutTime = sql.ISchedule.GetFirstOutTime(x.ID);
            });

            // When no candidate has an out time, the candidate with the lowest TankNo is returned.
            // With the loader at 10 and candidates 3 and 7, the distance is 7 and tank 3 is
            // chosen.
            if (llbar.Count == llbar.Count(x => x.OutTime == -1))
            {
                int distance = llbar.Max(x => loader.TankNo - x.TankNo);
                return llbar.FirstOrDefault(x => x.TankNo == loader.TankNo + -distance);
            }

            // 배출 예상이 가장 적게 걸리는 BAR 전달
            return llbar.Where(x => x.OutTime != -1).OrderBy(x => x.OutTime).FirstOrDefault();
        }

        // 다음 BAR가 올 때까지 DESMEAR 시간
        int NexBarinAbleTime(Tank bar)
        {
            // Adds the two loader safety times, the inst wait, the move from bar to loader, twice
            // procSec and twice the sch time. For example, 5 + 5 + 10 + 15 + 60 + 160 = 255
            // seconds.
            Tank loader = sql.Tank["LOADER"];
            Dictionary<String, AppConfig> appConfigDic = sql.AppConfig.GetKeyVal();
            float loaderSafty2St = appConfigDic[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_2ND.ToString()].FloatValue;
            float loaderSafty3St = appConfigDic[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_3RD.ToString()].FloatValue;
            float instTime = appConfigDic[AppConfig.ID_NAME.SCH_BAR_MIN_TIME_WAIT_INST.ToString()].FloatValue;
            int moveTime = sql.Carrier.GetMoveTime(bar.TankNo, loader.TankNo);
            float procTime = appConfigDic[AppConfig.ID_NAME.SCH_BLANK_UNIT_PROC_SEC.ToString()].FloatValue * 2;
            int schTime = appConfigDic[AppConfig.ID_NAME.SCH_BAR_TO_LOADER_SCH_TIME.ToString()].IntValue * 2;

            float result = loaderSafty2St + loaderSafty3St + instTime + moveTime + procTime + schTime;

            return result.FwIntOf();
        }

    }
}
