/*
 * Handles the loader side of the line by polling PLC words and bits and the SQL-backed model.
 * _LoaderToTank registers the material waiting at the loader, then has _LoaderToTankCreate build
 * and save its chain of tank-to-tank schedule rows, with PLC handshake bits set around that work.
 * _InputAbleTime decides whether panel input may be enabled, or whether a bar should move to a
 * buffer or be output, by comparing the unloader's first out-time with the next in-able time.
 * GroupNormalCheck sets a PLC bit when a recipe's group ID contains one of the configured normal
 * names. Exceptions are caught and logged inside each method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desmear.Fw;
using Desmear.Fw.MODEL;
using Floware;
using Floware.Concurrent;
using Floware.LINQ;
using Floware.SQL;
using Floware.Utils;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms
{
    public partial class FormDesmear : FormEvent
    {
        /// <summary>
        /// 로더에서 탱크로 투입 가능할 경우, 재료 투입 스케쥴링 정보 생성
        /// </summary>
        private void _LoaderToTank()
        {
            // An exception from any PLC or database call ends this pass at that point and is
            // logged, so later steps of the pass are skipped rather than thrown to the caller.
            try
            {
                if (!plc.IsConnected) return;

                // MC On 일 경우 동작 안함
                Machine mch = sql.Machine.All[0];
                // Only the first machine row is consulted, and MaterialEnable must be true here,
                // while _InputAbleTime requires it to be false, so the two methods act in opposite
                // machine states.
                if (mch.State == Machine.E_STATE.MANUAL || !mch.MaterialEnable) return;

                // 기 생성된 스케쥴 정보
                List<ISchedule> schList = sql.ISchedule.All;
                // These lists are snapshots taken once, so the duplicate check and DummyCheck
                // below do not see rows added later in this pass.
                List<Material> materials = sql.Material.All;

                // 장비가 투입 가능한지 
                Tank loader = sql.Tank["LOADER"];
                
                // An empty loader has nothing to register.
                if (loader.Status == Tank.E_STATUS.EMPTY) return;
                Material topmat = materials.FirstOrDefault(x => x.TankNo == loader.TankNo);
                

                if (topmat != null)
                {
                    DateTime lastInTime = sql.ISchedule.GetLastInTime(loader.ID);
                    // Seconds left until the loader's last in-time; e.g. a last in-time 30 s ahead
                    // gives 30, while a time already past gives a negative count that is clamped
                    // to 0.
                    int inabletime = (int)(lastInTime - DateTime.Now).TotalSeconds;
                    
                    if (inabletime < 0)
                        inabletime = 0;
                    plc.WriteWord(WR_WORD.SCH_INPUT_ENABLE_TIME.ToString(), inabletime);
                }

                bool isLoadSchedule = sql.ISchedule.IsLoadSchedule(loader.ID);
                // If the loader already has a schedule, built-in input is disabled and no new
                // material is registered.
                if (isLoadSchedule)
                {
                    plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                    return;
                }

                string rcpId = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
                string bcr;

                // When the dummy-ready bit is on, the lot is registered as DUMMY_LOT instead of
                // the barcode word.
                if (plc.ReadBit(WR_BIT.EQP_LOAD_INPUT_READY_DUMMY.ToString()).IsBitOn)
                {
                    bcr = DUMMY_LOT;
                }
                else
                {
                    bcr = plc.ReadWord(WR_WORD.EQP_BCRID.ToString()).TrimValue;
                }

                int mto = plc.ReadWord(WR_WORD.EQP_MTO.ToString()).IntValue;

                // 중복 체크
                List<Material> matInTank = sql.Material.ListN(x => x.TankNo == loader.TankNo && x.LotID.Equals(bcr));
                // Only the first material on the loader tank with the same lot ID is checked
                // against the schedule snapshot; if it is not yet scheduled, a new material is
                // still registered.
                if (matInTank.Count > 0)
                {
                    bool isDup = schList.Any(z => z.MaterialID == matInTank.FirstOrDefault().ID);
                    if (isDup) return;
                }

                // RCP PARAMS 체크
                string rcpErrText = string.Empty;
                int min_offset = sql.ISchedule.RCP_MIN_OFFSET;
                int max_offset = sql.ISchedule.RCP_MAX_OFFSET;
                // ALARM_2 is read before each write so the bit is written only when it must
                // change; a failed check leaves it on and stops the pass, and a passing check
                // clears it.
                if (!sql.Recipe.IsRcpCheck(rcpId, min_offset, max_offset, ref rcpErrText))
                {
                    // 알람 처리
                    logger.W("Rcp Params Alarm. RCP Name : {0}, Error Text : {1}", rcpId, rcpErrText);
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_2.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_2.ToString(), true);
                    return;
                }
                else
                {
                    if (plc.ReadBit(WR_BIT.SCH_ALARM_2.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_2.ToString(), false);
                }

                // Same on/off pattern as the parameter check, with ALARM_3, for the tank-usage
                // check of the same recipe.
                if (!sql.Recipe.IsRcpAndDripUsedCheck(rcpId, ref rcpErrText))
                {
                    // 알람 처리
                    logger.W("Tank Used Check RCP Name : {0}, Error Text : {1}", rcpId, rcpErrText);
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_3.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_3.ToString(), true);
                    return;
                }
                else
                {
                    if (plc.ReadBit(WR_BIT.SCH_ALARM_3.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_3.ToString(), false);
                }


                // 재료 등록 정보 생성
                Material materialInfo = new Material();
                materialInfo.RecipeID = rcpId;
                materialInfo.LotID = bcr;
                materialInfo.TankNo = loader.TankNo;
                materialInfo.JobType = ISchedule.JOB_TYPE.JOB;
                materialInfo.MtoNo = mto;
                // The material is saved before scheduling, and its ID is later used as MaterialID
                // on every schedule row and written to the PLC.
                sql.Material.AddN(materialInfo);

                // PLC 입력 요청 비트 ON
                plc.WriteBit(WR_BIT.SCH_INPUT_ENABLE_SCHEDULING.ToString(), true);
                // The scheduling bit stays on and the complete bit stays off for the whole of
                // schedule creation, then both flip once it returns.
                plc.WriteBit(WR_BIT.SCH_SCHEDULE_COMPLETE.ToString(), false);

                // This call returns only after a schedule is saved, because _LoaderToTankCreate
                // retries until one succeeds.
                _LoaderToTankCreate(materialInfo);		// 신규 스케쥴 생성

                plc.WriteBit(WR_BIT.SCH_SCHEDULE_COMPLETE.ToString(), true);
                plc.WriteBit(WR_BIT.SCH_INPUT_ENABLE_SCHEDULING.ToString(), false);

                // Recipe ID and material ID are written only after the schedule is complete.
                plc.WriteWord(WR_WORD.SCH_RECIPE_ID.ToString(), rcpId);
                // GROUP 등록
                plc.WriteWord(WR_WORD.SCH_PANEL_ID_REQ.ToString(), materialInfo.ID);

                LoadSchCancelCheck();


                // Dummy 체크
                DummyCheck(schList, materialInfo);
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }

        /// <summary>
        /// Checks the first used recipe row for rcpId; if none is found, only a warning is logged
        /// and the bit is left as it was.
        /// </summary>
        private void GroupNormalCheck(string rcpId)
        {
            try
            {
                var rcpList = sql.Recipe.ListUsedByID(rcpId);
                Recipe rcp = rcpList.FirstOrDefault();

                if (rcp != null)
                {
                    string name1 = sql.AppConfig[AppConfig.ID_NAME.GRP_NORMAL_NAME_1].Value.Trim();
                    string name2 = sql.AppConfig[AppConfig.ID_NAME.GRP_NORMAL_NAME_2].Value.Trim();
                    string name3 = sql.AppConfig[AppConfig.ID_NAME.GRP_NORMAL_NAME_3].Value.Trim();
                    List<string> nml_grps = new List<string>();
                    nml_grps.Add(name1);
                    nml_grps.Add(name2);
                    nml_grps.Add(name3);

                    // Blank names are dropped and a match is a substring test; e.g. names "N1",
                    // "", "" with GroupID "GRP_N1" give true, and three blank names always give
                    // false.
                    bool is_normal = nml_grps.Where(x => x != string.Empty).Any(x => rcp.GroupID.Contains(x));
                    plc.WriteBit(WR_BIT.SCH_GRP_IS_NORMAL.ToString(), is_normal);
                }
                else
                {
                    logger.W("rcp grp normal check fail. rcp is null " + rcpId);
                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }

        /// <summary>
        /// 로더에서 탱크로 옮기는 재료 스케쥴 생성
        /// </summary>
        /// <param name="mat"></param>
        private void _LoaderToTankCreate(Material mat)
        {
            var appconfig = sql.AppConfig.GetKeyVal();
            int IN_MARGIN_TIME_SEC = appconfig[AppConfig.ID_NAME.IN_MARGIN_TIME_SEC.ToString()].IntValue;
            // LAST_WAIT_SEC is used as the fixed dwell time of the loader row.
            int LAST_WAIT_SEC = appconfig[AppConfig.ID_NAME.LAST_WAIT_SEC.ToString()].IntValue;

            // 스케쥴 시작시간
            DateTime baseTime = DateTime.Now;

            // 바코드 정보로 레시피 정보 추출
            List<Recipe> rcpList = sql.Recipe.ListUsedByID(mat.RecipeID);

            // 로더 탱크 정보
            Tank loader = sql.Tank[rcpList.First().RcpName];

            // 로더 투입 가능 시간
            var inabletime = sql.ISchedule.GetInAbleTime(loader.ID);

            // 현재 재료 정보 스케쥴 생성
            if (inabletime > baseTime)
            {
                baseTime = inabletime;
                logger.I("Schedule Start Time={0}", inabletime);
            }

            // 로더 이송 작업을 수행하기 위한 현재까지 스케쥴
            var schList = sql.ISchedule.All;
            // Schedule, tank and carrier snapshots are taken once and reused by every retry.
            var tankList = sql.Tank.All;
            var carrierList = sql.Carrier.All;
            logger.I("===============> Loader to Tank Schedule Start, BaseTime={0}, LotInfo={1}", baseTime, mat.ToString());
            // PART 별로 반복
            while (true)
            {
                // Reset on every attempt so a retry starts from the shifted baseTime.
                DateTime tempSchTime = baseTime;

                try
                {
                    int seq = 0;
                    List<ISchedule> newSch = new List<ISchedule>();
                    // PART 별로 스케쥴 진행. 기본 폭은 1개기 때문에 단일 PART 작업
                    foreach (var group in rcpList.FwGroupList(x => x.TankGroup))
                    {
                        // 최초는 로더에서만

                        if (newSch.Count == 0)
                        {
                            // The first group always yields the loader row; e.g. baseTime 10:00:00
                            // with LAST_WAIT_SEC 20 gives InTime 10:00:00 and OutTime 10:00:20,
                            // with min, max and value all fixed to that dwell.
                            var addSch = new ISchedule()
                            {
                                InTime = tempSchTime,
                                OutTime = tempSchTime.AddSeconds(LAST_WAIT_SEC),
                                TankID = loader.ID,
                                TankNo = loader.TankNo,
                                LotID = mat.LotID,
                                MaterialID = mat.ID,
                                RcpID = mat.RecipeID,
                                ProcSec = LAST_WAIT_SEC,
                                RcpMin = LAST_WAIT_SEC,
                                RcpMax = LAST_WAIT_SEC,
                                RcpValue = LAST_WAIT_SEC,
                                Mto = mat.MtoNo,
                                SeqNo = seq++,
                                JobState = ISchedule.JOB_STATE.RUN,
                                Bounds = group.Value.FirstOrDefault(x => x.RcpName.Equals(loader.ID)).Bounds,
                            };
                            newSch.Add(addSch);
                            continue;
                        }


                        // PRE 스케쥴 정보

                        tempSchTime = newSch.Last().InAbleTime;

                        var preSch = newSch.Last();
                        // Recipe row of the previous tank; its HighValue bounds how long the
                        // material may wait there when the next unit is picked.
                        Recipe preRcp = rcpList.FirstOrDefault(x => x.RcpID == mat.RecipeID && x.RcpName == preSch.TankID);

                        // DRIP 작업
                        // PRE 스윙 UNIT 정보					
                        var preTank = sql.Tank[preSch.TankID];
                        // 작업 가능 스윙 유닛 중에서 투입이 제일 빠른 유닛 검색

                        DateTime nTime = tempSchTime;

                        // Candidate units are the tanks named by this group's recipe rows.
                        var units = group.Value.Select(x => x.RcpName).ToList();
                        var unitTanks = tankList.Where(x => units.Contains(x.ID)).ToList();
                        
                        // A null unit makes Assert throw an AssertException, which the catch below
                        // turns into a retry 1 s later with the message logged.
                        var unit = sql.ISchedule.NextUnit(schList, unitTanks, nTime, preRcp.HighValue, group.Value.Max(x => x.HighValue));
                        Assert.NotNull(unit, "Loader Schedule Fail, Unit not found, Lot={0}, MaterialID={1}, InTime={2}, BaseTime={3}, Units={4}",
                            mat.LotID, mat.ID, baseTime, tempSchTime, string.Join(",", units));

                        // The previous row's destination and move time are filled in only now,
                        // once the next unit is known.
                        preSch.OutMoveSec = sql.Carrier.GetJobMoveTime(appconfig, preSch.TankID, unit.ID);
                        preSch.ToTankID = unit.ID;
                        preSch.ToTankNo = unit.TankNo;

                        //Carrier 재정의
                        var carrier = sql.ISchedule.GetAvailableCarrier(carrierList, schList, preSch, preTank, unit, preRcp, LAST_WAIT_SEC, isBarmove: false, isLogger: true, currRcpValue: group.Value.Max(x => x.Value));
                        // No free carrier also fails the attempt and triggers a retry.
                        Assert.NotNull(carrier, "Available Carrier not found, Lot={0}, MaterialID={1},  InTime={2}, BaseTime={3}, FromTank={4} ToTank={5}, FromOutTime={6}, MoveSec={7}",
                            mat.LotID, mat.ID, baseTime, tempSchTime, preSch.TankNo, unit.TankNo, preSch.OutTime, preSch.OutMoveSec);

                        preSch.CarrierID = carrier.ID;
                        preSch.CarNo = carrier.No;
                        preSch.CarAssignTime = carrier.AssignTime;
                        preSch.LoadStartTime = carrier.LoadStartTime;

                        var rcp = group.Value.FirstOrDefault(x => x.RcpName.Equals(unit.ID));

                        // The new row starts at the previous row's in-able time and lasts the
                        // recipe value; e.g. InAbleTime 10:01:00 with Value 120 gives OutTime
                        // 10:03:00.
                        var nSch = new ISchedule()
                        {
                            MaterialID = mat.ID,
                            LotID = mat.LotID,
                            TankID = unit.ID,
                            TankNo = unit.TankNo,
                            RcpID = mat.RecipeID,
                            InTime = preSch.InAbleTime,
                            OutTime = preSch.InAbleTime.AddSeconds(rcp.Value),
                            ProcSec = rcp.Value,
                            RcpMin = rcp.LowValue,
                            RcpMax = rcp.HighValue,
                            RcpValue = rcp.Value,
                            Mto = mat.MtoNo,
                            SeqNo = seq++,
                            Bounds = group.Value.FirstOrDefault(x => x.RcpName.Equals(unit.ID)).Bounds,
                        };
                        // Its destination and carrier stay unset until the next group or the final
                        // step below fills them.
                        newSch.Add(nSch);

                    }

                    // 언로더로 보내는 로봇 계산
                    var toLoaderSch = newSch.Last();
                    // The last row gets a carrier listed for its own tank number; First throws
                    // when there is none, which counts as a failed attempt.
                    var toLoaderCarrier = sql.Carrier.List(toLoaderSch.TankNo, toLoaderSch.TankNo).First();

                    toLoaderSch.ToTankNo = toLoaderSch.TankNo;
                    toLoaderSch.CarrierID = toLoaderCarrier.ID;
                    toLoaderSch.CarNo = toLoaderCarrier.No;
                    toLoaderSch.ProcSec = 0;
                    // Process time is zero and OutTime equals InTime, so the last row is a
                    // zero-length hand-off to the same tank.
                    toLoaderSch.OutTime = toLoaderSch.InTime;
                    toLoaderSch.CarAssignTime = toLoaderSch.InTime;
                    toLoaderSch.LoadStartTime = toLoaderSch.InTime;

                    // Rows are saved only after the whole chain succeeds; failed attempts save
                    // nothing because newSch is local to the attempt.
                    sql.ISchedule.AddList(newSch);
                    DlgUtils.Invoke<ISchedule, bool>(GanttChartUpdate, newSch.Last(), false);

                    logger.I("===============> Loader to Tank Schedule Complete, Lot={0} MaterialID={1}, StartTime={2}", mat.LotID, mat.ID, newSch.First().InTime);
                    newSch.FwEach(x =>
                    {
                        logger.I("SCH-RESULT Material={0}, Seq={1}, Rcp={2}, Tank={3}, Min={4}, Max={5}, Value={6}, Proc={7} OffMin={8} OffMax={9}",
                            x.MaterialID, x.SeqNo, x.RcpID, x.TankID, x.RcpMin, x.RcpMax, x.RcpValue, x.ProcSec, sql.ISchedule.RCP_MIN_OFFSET, sql.ISchedule.RCP_MAX_OFFSET);
                    });
                    logger.I("======================================================================================");

                    break;// 스케쥴 대기시간 가장 짧은 수준의 스케줄 확정   
                }
                catch (Exception ex)
                {
                    // 충돌 발생시 시간을 1초 증가시켜 스케쥴링 진행
                    baseTime = baseTime.AddSeconds(1);
                    if (ex is AssertException)
                        logger.E(ex.Message);
                }
                finally
                {
                    // LockUtils.Wait(1) runs after every attempt, including the successful one.
                    LockUtils.Wait(1);
                }
            }
        }


        /// <summary>
        /// 투입 가능시간 생성
        /// </summary>
        private void _InputAbleTime()
        {
            try
            {
                // Out margin added to the next in-able time in both timing checks below.
                int wait_time = sql.AppConfig[AppConfig.ID_NAME.OUT_MARGIN_TIME_SEC].SecValue; //s 로더에서 탱크로 이동 시간
                if (!plc.IsConnected) return;

                // MC On 일 경우 동작 안함
                Machine mch = sql.Machine.All[0];
                // Runs only in automatic state with InputEnable on and MaterialEnable off.
                if (mch.State == Machine.E_STATE.MANUAL || mch.InputEnable == false || mch.MaterialEnable) return;

                // 내부 배출 비트 확인 
                Tank loader = sql.Tank["LOADER"];
                Tank unloder = sql.Tank["UNLOADER"];


                bool isLoadSchedule = sql.ISchedule.IsLoadSchedule(loader.ID);
                // An existing loader schedule means nothing is decided in this pass.
                if (isLoadSchedule)
                {
                    return;
                }

                // 투입 불가능 3은 Bar Out 상태
                bool useBuiltIn = sql.AppConfig[AppConfig.ID_NAME.USE_BUILTIN_INPUT].BoolValue;
                
                if (useBuiltIn)
                {
                    // In built-in mode, input is enabled only for an empty loader; the bar logic
                    // below is skipped entirely.
                    if (loader.Status != Tank.E_STATUS.EMPTY)
                    {
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                        return;
                    }

                    // With built-in input, when loader and unloader share a tank number, input is
                    // allowed only if nothing waits at the unloader (-1) or the first unloader
                    // out-time is at least the next in-able time plus the out margin, so the
                    // shared position is free in time.
                    if (loader.TankNo == unloder.TankNo)
                    {
                        int nextts = _InAbleTimeCreate();

                        int outts = sql.ISchedule.GetFirstOutTime("UNLOADER");
                        // E.g. nextts 40 and wait_time 15 give 55, so a first unloader out-time of
                        // 50 disables input while 60 or -1 enables it.
                        int _outts = nextts + wait_time;
                        if (outts < _outts && outts != -1)
                        {
                            plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                        }
                        else
                        {
                            plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), true);
                        }
                    }
                    else
                    {
                        // With separate tank numbers, an empty loader is always enabled.
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), true);
                    }
                    
                    return;
                }


                // LOADER 준비 상태 확인 O
                if (loader.Status != Tank.E_STATUS.BAR) return;
                

                // RCP PARAMS 체크
                string bcr = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();                
                // Here bcr holds the recipe word, not a barcode; the same two alarm checks as
                // _LoaderToTank follow.
                string rcpErrText = string.Empty;
                int min_offset = sql.ISchedule.RCP_MIN_OFFSET;
                int max_offset = sql.ISchedule.RCP_MAX_OFFSET;
                if (!sql.Recipe.IsRcpCheck(bcr, min_offset, max_offset, ref rcpErrText))
                {
                    // 알람 처리
                    logger.W("Rcp Params Alarm. RCP Name : {0}, Error Text : {1}", bcr, rcpErrText);
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_2.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_2.ToString(), true);
                    return;
                }
                else
                {
                    if (plc.ReadBit(WR_BIT.SCH_ALARM_2.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_2.ToString(), false);
                }

                if (!sql.Recipe.IsRcpAndDripUsedCheck(bcr, ref rcpErrText))
                {
                    // 알람 처리
                    logger.W("Tank Used Check RCP Name : {0}, Error Text : {1}", bcr, rcpErrText);
                    if (!plc.ReadBit(WR_BIT.SCH_ALARM_3.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_3.ToString(), true);
                    return;
                }
                else
                {
                    if (plc.ReadBit(WR_BIT.SCH_ALARM_3.ToString()).IsBitOn)
                        plc.WriteBit(WR_BIT.SCH_ALARM_3.ToString(), false);
                }
                // 스케쥴 생성 요청비트 On

                plc.WriteBit(WR_BIT.SCH_INPUT_ENABLE_SCHEDULING.ToString(), true);

                // The scheduling bit is held on only while the next in-able time is computed.
                int nextTs = _InAbleTimeCreate();

                plc.WriteBit(WR_BIT.SCH_INPUT_ENABLE_SCHEDULING.ToString(), false);

                // 정지 요청 비트 확인
                loader = sql.Tank["LOADER"];
                // The loader is re-read because its status may have left BAR during that
                // computation.
                if (loader.Status != Tank.E_STATUS.BAR)
                    return;

                int outTs = sql.ISchedule.GetFirstOutTime("UNLOADER");

                // 바 투입 후 대기 시간 합
                int allTs = nextTs + wait_time;
                logger.I("BarOut Check, First-OutTime={0}, WaitTime={1}, InstTime={2}", outTs, nextTs, wait_time);
                // Input is possible when the unloader's first out-time comes after nextTs plus the
                // margin, or there is none; e.g. nextTs 40, wait_time 15 gives 55, so 70 passes
                // and 50 falls through to the buffer step.
                if (outTs > allTs || outTs == -1)
                {
                    // 1. BAR 있을 경우
                    Tank tankbar = GetNextbar();
                    if (tankbar != null)
                    {
                        int barInTime = sql.ISchedule.GetFirstOutTime(tankbar.ID);
                        int barAbleTime = NexBarinAbleTime(tankbar);
                        // A tank bar whose first out-time comes before its bar in-able time gets a
                        // bar output request instead of input.
                        if (barInTime < barAbleTime && barInTime != -1)
                        {
                            // INPUT 중
                            plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), true);
                            logger.I("BarOut, BarOutputReq On, Tankbar material in time={0}, Bar AbleTime={1}, TankID={2}", barInTime, barAbleTime, tankbar.ID);
                            return;
                        }
                    }

                    string curbcr = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
                    // Input is enabled only when the recipe word still matches the one checked
                    // above; otherwise the wait time is reset to 0 and input is disabled.
                    if (bcr.Trim().Equals(curbcr.Trim()))
                    {
                        // 바코드가 동일할 경우일때만 투입가능
                        eableWaitTime = nextTs;
                        // Out wait time 설정
                        if (plc.ReadBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString()).IsBitOn)
                            plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), false);

                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), true);

                    }
                    else
                    {
                        eableWaitTime = 0;
                        plc.WriteBit(WR_BIT.SCH_PANEL_BUILT_IN_ENABLE.ToString(), false);
                    }
                    return;
                }

                // 2. Local Buffer 있는지 확인
                var buffers = sql.Tank.ListN(x => x.Type == Tank.E_TYPE.BUFFER && x.Status == Tank.E_STATUS.EMPTY);
                if (buffers.Count > 0)
                {
                    // 가장 가까운 버퍼 찾기
                    var orderBuffers = buffers.OrderBy(x => Math.Abs(loader.TankNo - x.TankNo)).ToList();

                    Tank buffer = orderBuffers.FirstOrDefault();
                    // The dummy BAR material is handed to _BarScheduleCreate but saved only if the
                    // schedule is accepted below.
                    Material mat = new Material()
                    {
                        LotID = DUMMY_LOT,
                        TankNo = loader.TankNo,
                        TankID = loader.ID,
                        JobType = ISchedule.JOB_TYPE.BAR,
                    };

                    // 스케쥴 생성
                    List<ISchedule> barBufferSch = _BarScheduleCreate(mat, buffer.ID);

                    if (barBufferSch == null)
                    {
                        return;
                    }

                    // 1) barAbleTime <= outTs (Buffer가 BarOut이 가능할 경우 => 1000, 1001)
                    // 2) outTs < barAbleTime (Buffer로 Bar가 이동해서 TankBar로 가지 못할 경우 => 1000, 1001, 1000, 1001)

                    double barAbleTime = Math.Abs((barBufferSch.FirstOrDefault().InTime - DateTime.Now).TotalSeconds);
                    logger.I("Bar Move To Buffer, First-OutTime={0}, Buffer-SchTime={1}, Buffer={2}", outTs, barAbleTime, buffer.ID);
                    if (outTs > barAbleTime)
                    {
                        sql.Material.AddN(mat);
                        sql.ISchedule.AddList(barBufferSch);
                        DlgUtils.Invoke<ISchedule, bool>(GanttChartUpdate, barBufferSch.Last(), false);
                        logger.I("Bar Move To Buffer, Schedule Create, First-OutTime={0}, Buffer-SchTime={1}, Buffer={2}", outTs, barAbleTime, buffer.ID);
                        plc.WriteBit(WR_BIT.SCH_BAR_BUFFER_MOVE_REQ.ToString(), true);
                    }
                }

                // 3. TankBar 배출 요청
                else
                {
                    // No empty buffer leaves a bar output request as the only option.
                    plc.WriteBit(WR_BIT.SCH_BAR_OUTPUT_REQ.ToString(), true);
                    logger.I("BarOut, BarOutputReq On, First-OutTime={0}, WaitTime={1}, InstTime={2}", outTs, nextTs, wait_time);
                    return;
                }

            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
    }

}
