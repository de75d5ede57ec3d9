/*
 * Keeps the schedule records that move material between tanks on carriers, and plans their timing.
 * NextUnit picks a free tank for a time window. IsCarrierCrash and IsCarrierCross test whether a
 * carrier's move window overlaps, comes near or crosses other moves. GetAvailableCarrier uses
 * these checks to push a preceding schedule's OutTime until a carrier is clear, keeping the
 * process time inside recipe bounds. AllScheduleAdjust shifts running and later schedules forward
 * when carrier assignment times have passed. The injected DAOs and the two offset properties must
 * be set before the planning methods that read them are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desmear.Fw.MODEL;
using Floware.SQL;
using Floware.LINQ;
using Floware.Utils;

namespace Desmear.Fw.DAO
{
    /// <summary>
    /// Every store access goes through the inherited ListN, AddN, ChgN and DelN, the indexer, All
    /// and logger from NssTemplate&lt;ISchedule&gt;; the methods here only filter, sort and adjust
    /// the records those calls return.
    /// </summary>
    public class IScheduleDao : NssTemplate<ISchedule>
    {
        public TankDao TankDao { get; set; }
        /// <summary>
        /// RecipeDao is read by GetInAbleTime, CarrierDao and AppConfigDao by IsCarrierCrash and
        /// IsCarrierCross, and HisScheduleDao by Delete; each must be set before that method runs,
        /// or the call throws a null reference.
        /// </summary>
        public RecipeDao RecipeDao { get; set; }
        public CarrierDao CarrierDao { get; set; }
        public AppConfigDao AppConfigDao { get; set; }
        public HisScheduleDao HisScheduleDao { get; set; }

        /// <summary>
        /// Handed to Recipe.GetLowOffset and GetHighOffset in GetAvailableCarrier to derive the
        /// lowest and highest allowed ProcSec for the preceding schedule.
        /// </summary>
        public int RCP_MIN_OFFSET { get; set; }
        public int RCP_MAX_OFFSET { get; set; }

        #region DAO Control
        public void AddList(List<ISchedule> schList)
        {
            AddN(schList);
        }

        public void Clean()
        {
            DelN(null);
        }

        public void Delete(int materialID)
        {
            logger.I("Sechedule Delete, MaterialID={0}", materialID);
            // After removing every schedule of the material, HisScheduleDao.Delete is called with
            // no argument, so the history cleanup is not limited by MaterialID here.
            DelN(x => x.MaterialID == materialID);
            this.HisScheduleDao.Delete();
        }

        public void Chg(ISchedule job)
        {
            ChgN(job);
        }

        public List<ISchedule> List(string lot, int matID)
        {
            // Results come back ordered by SeqNo, so the first element is the earliest step of
            // that lot and material.
            return ListN(x => x.LotID == lot && x.MaterialID == matID).OrderBy(x=>x.SeqNo).ToList();
        }

        public ISchedule Get(int matID, int seqNo)
        {
            List<ISchedule> res = ListN(x => x.SeqNo == seqNo && x.MaterialID == matID);
            // Returns null when no record has that material and sequence; if duplicates exist, the
            // first one ListN returns is used.
            return (res.Count > 0) ? res.FirstOrDefault() : null;
        }

        public List<ISchedule> ListNextJobsForSim(string carID, int limitTime, DateTime baseTime)
        {
            // The window is anchored on the earliest CarAssignTime among this carrier's RUN jobs,
            // so a carrier with no running job yields an empty list.
            List<ISchedule> allCarrierSch = ListN(x => x.CarrierID == carID && x.JobState == ISchedule.JOB_STATE.RUN);
            if(allCarrierSch.Count == 0) {
                return new List<ISchedule>();
            }

            DateTime minDate = allCarrierSch.Min(x => x.CarAssignTime);
            DateTime maxDate = minDate.AddSeconds(limitTime);
            // The window runs from minDate to minDate+limitTime. Example: limitTime 60 and
            // baseTime 10:00:00; a first RUN assign at 10:00:30 gives a window of 10:00:30 to
            // 10:01:30, but a first assign at 10:01:10 is past 10:01:00 and returns empty.
            if(minDate>baseTime.AddSeconds(limitTime)) {
                return new List<ISchedule>();
            }
            
            // The final query is not limited to RUN, so any job on the carrier whose CarAssignTime
            // falls in the window is returned, sorted by OutTime.
            return ListN(x => x.CarAssignTime>=minDate && x.CarAssignTime<=maxDate && x.CarrierID == carID).OrderBy(x=>x.OutTime).ToList();
        }

        public DateTime GetLastInTime(string id)
        {
            // The value returned is the latest OutTime of any schedule on the tank; when the tank
            // has none, the current time is returned.
            List<ISchedule> schs = ListN(x => x.TankID == id).OrderByDescending(x => x.OutTime).ToList();
            return (schs.Count > 0) ? schs.First().OutTime : DateTime.Now;
        }

        public bool IsLoadSchedule(string id)
        {
            // True as soon as at least one RUN job is placed on the tank, whatever its times.
            List<ISchedule> run = ListN(x => x.TankID == id && x.JobState == ISchedule.JOB_STATE.RUN).ToList();
            return run.Count > 0;
        }

        /// <summary>
        /// Only tanks in the USED state are considered. A TANK-type tank qualifies if no schedule
        /// on it overlaps [baseTime, baseTime+rcpValue]. Jobs that only touch the edges from
        /// outside do not block; one inside that starts or ends on an edge does. For any other
        /// type, the key is the latest OutTime in (baseTime, baseTime+limitValue). Since that key
        /// is always after baseTime, such a tank survives only when no job leaves it inside that
        /// window. The lowest key wins, and null means no tank is free.
        /// </summary>
        public Tank NextUnit(List<ISchedule> allSch, List<Tank> units, DateTime baseTime, int limitValue, int rcpValue)
        {
            var listInUse = units.Where(x => x.Used == Tank.E_USED.USED).ToList();
            Dictionary<Tank, long> noJobsTank = new Dictionary<Tank, long>();

            foreach (var u in listInUse)
            {
                // A TankID that is null makes Equals throw here, so every schedule in allSch needs
                // a TankID.
                var sch = allSch.Where(x => x.TankID.Equals(u.ID)).ToList();
                if(sch.Count!=0)
                {
                    // Only the first matching schedule is logged, for tracing; it has no effect on
                    // the choice.
                    logger.I("Next Unit={0}, in={1},out={2},outmovesec={3} from->to {4},{5}", sch[0].CarrierID, sch[0].InTime, sch[0].OutTime, sch[0].OutMoveSec, sch[0].TankID, sch[0].ToTankID);
                }
                if (sch.Count() == 0)
                {
                    // A key of 0 always passes the filter below and sorts first, so an idle tank
                    // beats one whose last departure lies before baseTime.
                    noJobsTank.Add(u, 0);
                }
                else if(u.Type==Tank.E_TYPE.TANK)
                {
                    DateTime outTime = baseTime.AddSeconds(rcpValue);

                    // Example for a window 10:00 to 10:10 (rcpValue 600): a job 10:02 to 10:08 is
                    // caught here, 09:50 to 10:20 by the next check, 09:55 to 10:05 by the third,
                    // and 10:05 to 10:20 by the fourth.
                    var onUse = sch.Any(x => x.InTime >= baseTime && outTime >= x.OutTime);
                    if (onUse) { continue; }

                    onUse = sch.Any(x => x.InTime < baseTime && x.OutTime > outTime);
                    if (onUse) { continue; }

                    onUse = sch.Any(x => x.InTime < baseTime && x.OutTime > baseTime);
                    if (onUse) { continue; }

                    onUse = sch.Any(x => x.InTime < outTime && x.OutTime > outTime);
                    if (onUse) { continue; }

                    noJobsTank.Add(u, 0);
                }
                else
                {
                    // Both ends of this window are open. Example: baseTime 10:00:00 and limitValue
                    // 300; a job leaving at 10:03 gives a key past baseTime and is dropped below,
                    // while a departure at 09:59 or exactly 10:05 leaves the key at 0.
                    var moveBars = sch.Where(x => x.OutTime > baseTime && x.OutTime < baseTime.AddSeconds(limitValue)).ToList();
                    long lastOutTicks = (moveBars.Count() == 0) ? 0 : moveBars.Max(x => x.OutTime.Ticks);
                    noJobsTank.Add(u, lastOutTicks);
                }
            }

            Dictionary<Tank, long> res = new Dictionary<Tank, long>();
            foreach (var val in noJobsTank)
            {
                // Drops any tank whose key lies after baseTime; only keys of 0 or at or before
                // baseTime stay as candidates.
                if(val.Value > baseTime.Ticks) {
                    continue;
                }

                res.Add(val.Key, val.Value);
            }

            Tank unit = null;
            if(res.Count==0) {
                return null;
            }

            // The smallest key wins, so among the remaining tanks the one idle or freed earliest
            // is returned.
            var finded = from m in res orderby m.Value ascending select m;
            unit = finded.First().Key;
            return unit;
        }

        public void ChgSchedule(string id,string lot, int matID, int seq, DateTime inTime)
        {
            // The record is fetched by ID through the inherited indexer, and the lot and material
            // arguments are used only in the log lines.
            ISchedule sch = this[id];
            // Positive diff means the material went in earlier than planned, negative later. These
            // branches only pick the log level from whether the shifted process time would stay
            // within RcpMin and RcpMax; chgProc is never stored.
            double diff = (sch.InTime - inTime).TotalSeconds;
            if(diff>0)
            {
                int procDiff = (int)(sch.InTime - inTime).TotalSeconds;
                int chgProc = sch.RcpMin + procDiff;
                if (chgProc <= sch.RcpMax)
                {
                    logger.W("Put in early(Proc adjust), Lot={0} MaterialID={1} Real-InTime={2} Ori-InTime={3} ChgProc={4}", lot, matID, inTime, sch.InTime, sch.ProcSec);
                }
                else
                {
                    logger.E("Put in early(Proc adjust fail), Lot={0} MaterialID={1} Real-InTime={2} Ori-InTime={3} ChgProc={4}", lot, matID, inTime, sch.InTime, sch.ProcSec);
                }
            }
            else if(diff<0)
            {
                int procDiff = (int)(inTime - sch.InTime).TotalSeconds;
                int chgProc = sch.ProcSec - procDiff;
                if(chgProc >= sch.RcpMin)
                {
                    logger.W("Put in late(Proc adjust), Lot={0} MaterialID={1} Now={2} Ori-InTime={3} ChgProc={4}", lot, matID, inTime, sch.InTime, sch.ProcSec);
                }
                else
                {
                    logger.E("Put in late(Proc adjust fail), Lot={0} MaterialID={1} Now={2} Ori-InTime={3} ChgProc={4}", lot, matID, inTime, sch.InTime, sch.ProcSec);
                }
            }
            else
            {
                logger.W("Put in complete, Lot={0} MaterialID={1} Now={2} Ori-InTime={3} ChgProc={4}", lot, matID, inTime, sch.InTime, sch.ProcSec);
            }

            logger.I("In Time Before Chg {0}", sch.InTime);
            // OutTime is kept and ProcSec is rebuilt from it, so the process time absorbs the
            // shift. Example: planned 10:00:00 to 10:10:00, actual in 09:59:30 gives ProcSec 630,
            // and actual in 10:00:20 gives 580.
            sch.InTime = inTime;
            logger.I("In Time After Chg {0}", sch.InTime);
            sch.ProcSec = (int)(sch.OutTime - sch.InTime).TotalSeconds;

            ChgN(sch);
        }

        public bool IsCarrierCrash(List<Carrier> jigs, List<ISchedule> all, ISchedule cSch, int to, out Carrier car, out DateTime sTime, out DateTime eTime, out DateTime maxTime)
        {
            // A null list means the check runs against every stored schedule.
            if (all == null) all = this.All;

            List<Carrier> posibleCarriers = this.CarrierDao.GetPosible(cSch.TankNo, to);
            List<string> carIDs = posibleCarriers.Select(x => x.ID).ToList();

            // Min throws when GetPosible returns no carrier; GetAvailableCarrier catches this and
            // returns null.
            int minDist = posibleCarriers.Min(x => x.Distance);
            int minMoveTime = this.CarrierDao.GetFromMoveTime(minDist);
            float endTankTime = this.AppConfigDao[AppConfig.ID_NAME.TANK_END_TIME.ToString()].FloatValue;
            // The move window starts early enough for the shortest travel plus the configured tank
            // end time. It ends after the move itself. Example: OutTime 10:00:00, minMoveTime 20,
            // endTankTime 5, OutMoveSec 40 gives 09:59:35 to 10:00:40.
            DateTime startTime = cSch.OutTime.AddSeconds(-(minMoveTime + endTankTime));
            DateTime endTime = cSch.OutTime.AddSeconds(cSch.OutMoveSec);
            sTime = startTime;
            eTime = endTime;

            // Only moving jobs (OutMoveSec above 0) on candidate carriers count. The four tests
            // below treat a job as overlapping when its CarAssignTime to InAbleTime span starts
            // in, ends in, covers or lies inside the window.
            var inCarrier = all.Where(x => carIDs.Contains(x.CarrierID) && x.OutMoveSec > 0).ToList();
            var inTimes = inCarrier.Where(x => (x.CarAssignTime >= startTime && x.CarAssignTime <= endTime) ||
                                               (x.InAbleTime >= startTime && x.InAbleTime <= endTime) ||
                                               (x.CarAssignTime<=startTime && x.InAbleTime >= endTime) || 
                                               (x.CarAssignTime >= startTime && x.InAbleTime <= endTime)).ToList();

            var usedCar = inTimes.Select(x => x.CarrierID).Distinct().ToList();
            // All candidates are busy in the window, so there is a crash with no carrier. maxTime,
            // the latest InAbleTime among the overlapping jobs, tells the caller how far to shift.
            if(usedCar.Count >= posibleCarriers.Count)
            {
                car = null;
                maxTime = inTimes.Max(x => x.InAbleTime);
                return true;
            }
            else
            {
                if(inTimes.Count == 0)
                {
                    if(posibleCarriers.Count > 1)
                    {
                        //Do not use first carrier(Shorted distance). if no other carrier use shorted
                        car = posibleCarriers.Last();
                    }
                    else
                    {
                        car = posibleCarriers.FirstOrDefault();
                    }
                }
                else
                {
                    // Takes the first candidate, in GetPosible order, that has no overlapping job.
                    car = posibleCarriers.FirstOrDefault(x => !usedCar.Contains(x.ID));
                }

                // A free carrier can still be blocked by other carriers moving near or across the
                // same tanks, and that check supplies maxTime in this case.
                var crossMore = IsCarrierCross(all, startTime, cSch.OutMoveSec, cSch.TankNo, to, car, out maxTime);
                if (crossMore)
                {
                    car = null;
                    return true;
                }
                else
                {
                    // The chosen Carrier object is updated in place with its assign and load start
                    // times; maxTime is only meaningful when true is returned.
                    car.AssignTime = startTime;
                    car.LoadStartTime = cSch.OutTime.AddSeconds(-endTankTime);
                    maxTime = DateTime.Now;
                    return false;
                }
            }
        }

        public DateTime GetInAbleTime(string tankID)
        {
            // When the tank has no schedules, it counts as usable now.
            List<ISchedule> all = ListN(x => x.TankID == tankID).OrderBy(x => x.InTime).ToList();
            if (all.Count == 0) return DateTime.Now;

            Recipe maxRcp = RecipeDao.GetMaxTime(all.Last().RcpID);
            // The lookup matches TankID against the recipe's RcpName for the same material, and
            // First throws when no such schedule exists. Its ProcSec is added to the latest InTime
            // on the tank.
            ISchedule maxSchedule = ListN(x => x.TankID == maxRcp.RcpName && x.MaterialID == all.Last().MaterialID).OrderByDescending(x => x.InTime).First();

            return all.Last().InTime.AddSeconds(maxSchedule.ProcSec);
        }

        public List<ISchedule> ListNextJobs(string carID, int limitTime, out DateTime startDate, out DateTime endDate)
        {
            // Both out values default to now so callers get defined dates even when the carrier
            // has no RUN job.
            startDate = DateTime.Now;
            endDate = DateTime.Now;

            List<ISchedule> allCarrierSch = ListN(x => x.CarrierID == carID && x.JobState == ISchedule.JOB_STATE.RUN);
            if (allCarrierSch.Count == 0)
            {
                return new List<ISchedule>();
            }

            DateTime minDate = allCarrierSch.Min(x => x.CarAssignTime);

            DateTime maxDate = minDate.AddSeconds(limitTime);
            startDate = minDate;
            endDate = maxDate;

            // startDate and endDate keep the window even when it is refused. Example: limitTime
            // 120 and first RUN assign 45 s from now: that is beyond the 30 s lead, so the list is
            // empty but the dates are set.
            if (minDate > DateTime.Now.AddSeconds(30))
            {
                return new List<ISchedule>();
            }

            return ListN(x => x.CarAssignTime >= minDate && x.CarAssignTime <= maxDate && x.CarrierID == carID).OrderBy(x => x.OutTime).ToList();
        }

        public bool IsFinal(string lot, int matID, int seqNo)
        {
            List<ISchedule> all = this.ListN(x => x.LotID == lot && x.MaterialID == matID);
            // A material with no schedules is treated as finished; otherwise only the highest
            // SeqNo counts as final.
            if (all.Count == 0) return true;
            int maxVal = all.Max(x => x.SeqNo);
            return (maxVal == seqNo);
        }
        #endregion

        #region Private Utillity
        public DateTime GetLastInTime(int tankNo, int seqNo, int afterTime)
        {
            List<ISchedule> all = ListN(x => x.TankNo == tankNo && x.SeqNo == seqNo);
            // Returns the latest OutTime for that tank number and step, or now plus afterTime
            // seconds when none exists.
            return (all.Count == 0) ? DateTime.Now.AddSeconds(afterTime) : all.Max(x => x.OutTime);
        }

        bool IsCarrierCross(List<ISchedule> all, DateTime startTime, int moveSec, int fromNo, int toNo, Carrier car, out DateTime MaxTime)
        {
            int gap = AppConfigDao[AppConfig.ID_NAME.CARRIER_GAP_DISTANCE].IntValue;
            DateTime endTime = startTime.AddSeconds(moveSec);
            // Unlike IsCarrierCrash, this compares against moving jobs on every other carrier, so
            // car must not be null.
            List<ISchedule> inCarrier = all.Where(x => x.CarNo != car.No && x.OutMoveSec > 0).ToList();
            List<ISchedule> inTimes = inCarrier.Where(x => (x.CarAssignTime >= startTime && x.CarAssignTime <= endTime) ||
                                                           (x.InAbleTime >= startTime && x.InAbleTime <= endTime) ||
                                                           (x.CarAssignTime <= startTime && x.InAbleTime >= endTime) ||
                                                           (x.CarAssignTime >= startTime && x.InAbleTime <= endTime)).ToList();

            // A job counts as near when any endpoint lies within gap tank numbers of either
            // endpoint of this move. Example: gap 1 and move 3 to 7; a job from 8 to 12 is near
            // because 8 and 7 differ by 1.
            List<ISchedule> nearJob = inTimes.Where(x => (Math.Abs((x.TankNo - fromNo)) <= gap || Math.Abs((x.ToTankNo - toNo)) <= gap) ||
                                                         (Math.Abs((x.TankNo - toNo)) <= gap || Math.Abs((x.ToTankNo - fromNo)) <= gap)).ToList();
            if (nearJob.Count > 0)
            {
                logger.W("Near Job Occurs, StartTime={0} EndTime={1} From={2} To={3} Carrier={4}, NearJob={5}", startTime, endTime, fromNo, toNo, car.ID, string.Join("|", nearJob));
                MaxTime = nearJob.Max(x => x.InAbleTime);
                return true;
            }

            // Both moves are turned into inclusive tank-number ranges regardless of direction.
            // Example: move 3 to 7 covers 3..7, a job from 10 to 5 covers 5..10, and the shared 5
            // marks it as crossing.
            int srcFrom = (fromNo < toNo) ? fromNo : toNo;
            int srcTo = (fromNo > toNo) ? fromNo : toNo;
            List<int> srcRange = Enumerable.Range(srcFrom, (srcTo - srcFrom + 1)).ToList();

            List<ISchedule> crossJob = new List<ISchedule>();
            inTimes.FwEach(x =>
            {
                int tarFrom = (x.TankNo < x.ToTankNo) ? x.TankNo : x.ToTankNo;
                int tarTo = (x.TankNo > x.ToTankNo) ? x.TankNo : x.ToTankNo;
                List<int> tarRange = Enumerable.Range(tarFrom, (tarTo - tarFrom + 1)).ToList();
                bool isContain = srcRange.Any(z => tarRange.Contains(z));
                if(isContain)
                {
                    crossJob.Add(x);
                }
            });

            if(crossJob.Count > 0)
            {
                logger.W("Cross Job Occurs, StartTime={0} EndTime={1} From={2} To={3} Carrier={4}, NearJob={5}", startTime, endTime, fromNo, toNo, car.ID, string.Join("|", crossJob));
                // The latest InAbleTime among crossing jobs is returned, so the caller can delay
                // until all of them are out of the way.
                MaxTime = crossJob.Max(x => x.InAbleTime);
                return true;
            }

            MaxTime = DateTime.Now;
            return false;
        }

        /// <summary>
        /// 결과로 Schedule
        /// 으로 Schedule의 Tank 구분으로 1. 이동 Tank. 2. Process Tank
        /// </summary>
        public Carrier GetAvailableCarrier(List<Carrier> cars, List<ISchedule> all, ISchedule preSch, Tank preUnit, Tank toUnit, Recipe preRcp , int stageWait, bool isBarmove, bool isLogger , int currRcpValue)
        {
            Carrier car = null;
            try
            {
                DateTime startTime, endTime,MaxTime;
                // preSch is the schedule whose departure is being placed, and its OutTime and
                // ProcSec may be moved below. The shifts are not undone if a later check fails, so
                // callers see them even when null is returned.
                bool isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);

                if (isCrash)
                {
                    // The extra second moves the new window to start just after the latest
                    // conflicting InAbleTime. Example: startTime 10:00:00 and MaxTime 10:00:45
                    // give a wait of 46 s.
                    double waitTime = (MaxTime - startTime).TotalSeconds + 1;
                    int lowValue = preRcp.GetLowOffset(RCP_MIN_OFFSET);
                    int highValue = preRcp.GetHighOffset(RCP_MAX_OFFSET);

                    // For a stage tank or a bar move, only a single shift is tried; the stretched
                    // ProcSec must stay above lowValue and the recheck must be clear.
                    if(preUnit.Type == Tank.E_TYPE.STAGE || isBarmove)
                    {
                        preSch.OutTime = preSch.OutTime.AddSeconds(waitTime);
                        preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;
                        Assert.IsTrue(preSch.ProcSec > lowValue, "1.0 Available Carrier not found(Stage), FromTank={0}, ToTank={1}, OutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                        isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                        Assert.IsFalse(isCrash, "1.1 Available Carrier not found(Proc adjust), FromTank={0}, ToTank={1}, OutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                    }
                    else
                    {
                        logger.I("Crash Bound Check, Rcp={0} Value={1} Bound={2} OffMin={3} OffMax={4} Min={5} Max={6} Tank={7}",
                            preSch.RcpID, preSch.RcpValue, preSch.Bounds, RCP_MIN_OFFSET, RCP_MAX_OFFSET, lowValue, highValue, toUnit.ID);
                        preSch.OutTime = preSch.OutTime.AddSeconds(waitTime);
                        preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;
                        // If the shift pushes ProcSec out of [lowValue, highValue], OutTime falls
                        // back to the minimum process time. One more shift by the new wait is
                        // allowed there, and the result must stay in range and clear.
                        if (preSch.ProcSec < lowValue || preSch.ProcSec > highValue)
                        {
                            /// 6.20 according to requirement and test, first proc is assigned to lowest value
                            preSch.OutTime = preSch.InTime.AddSeconds(lowValue);
                            preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;
                            isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                            if (isCrash)
                            {
                                waitTime = (MaxTime - startTime).TotalSeconds+1;
                                Assert.IsTrue(waitTime > 0, "2.0 Available Carrier not found(waitTime < 0), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                                preSch.OutTime = preSch.OutTime.AddSeconds(waitTime);
                                preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;     
                                Assert.IsTrue(preSch.ProcSec >= lowValue && preSch.ProcSec <= highValue, "2.1 Available Carrier not found(LowValue Spec over), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}, WaitTime={4}, Low={5}, High={6}",
                                preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec, waitTime, lowValue, highValue);
                                isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                                Assert.IsFalse(isCrash, "2.2 Available Carrier not found(SpecOver, LowValue Fail), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                            }
                        }
                        else
                        {
                            // The shifted time stayed in range and is rechecked. If it still
                            // crashes, the same fallback to lowValue with one more shift follows.
                            isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                            if (isCrash)
                            {
                                /// 6.20 according to requirement and test, first proc is assigned to lowest value
                                preSch.OutTime = preSch.InTime.AddSeconds(lowValue);
                                preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;
                                isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                                if (isCrash)
                                {
                                    waitTime = (MaxTime - startTime).TotalSeconds+1;
                                    Assert.IsTrue(waitTime > 0, "3.0 Available Carrier not found(waitTime < 0), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                                    preSch.OutTime = preSch.OutTime.AddSeconds(waitTime);
                                    preSch.ProcSec = (int)(preSch.OutTime - preSch.InTime).TotalSeconds;  
                                    Assert.IsTrue(preSch.ProcSec >= lowValue && preSch.ProcSec <= highValue, "3.1 Available Carrier not found(LowValue Spec over), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}, WaitTime={4}, Low={5}, High={6}",
                                    preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec, waitTime, lowValue, highValue);
                                    isCrash = IsCarrierCrash(cars, all, preSch, toUnit.TankNo, out car, out startTime, out endTime, out MaxTime);
                                    Assert.IsFalse(isCrash, "3.2 Available Carrier not found(SpecOver, LowValue Fail), FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
                                }
                            }
                        }
                    }

                }

                // The destination tank must also be free from preSch.InAbleTime for currRcpValue
                // seconds. This runs whether or not a crash was found.
                var next = NextUnit(all, new List<Tank>() { toUnit }, preSch.InAbleTime, preSch.RcpMax, currRcpValue);
                Assert.NotNull(next, "4. Available Carrier Find, But next unit is run, FromTank={0} ToTank={1}, FromOutTime={2}, MoveSec={3}", preSch.TankNo, toUnit.TankNo, preSch.OutTime, preSch.OutMoveSec);
            }
            catch (Exception e)
            {
                // Any exception, including AssertException from the checks and errors from the
                // DAOs, gives a null carrier; assert messages are logged only when isLogger is
                // set, other exceptions always.
                car = null;
                if (e is AssertException)
                {
                    if (isLogger) logger.E(e.Message);
                }
                else
                {
                    logger.E(e);
                }
            }
            return car;
        }
        #endregion

        #region Contoller help

        public int GetFirstOutTime(string tankID)
        {
            List<ISchedule> all = ListN(x => x.TankID.Equals(tankID));
            if (all.Count == 0) return -1;
            // The result is the distance in whole seconds between now and the earliest InTime on
            // the tank, in either direction. Example: 90 s ago or 90 s ahead both give 90, and no
            // schedule gives -1.
            double res = (all.Min(x => x.InTime) - DateTime.Now).TotalSeconds;
            return Math.Abs(res.FwIntOf());
        }

        public bool IsMoveBar(string toTankID)
        {
            // True when any BAR-type job targets this tank.
            List<ISchedule> res = ListN(x => x.ToTankID.Equals(toTankID) && x.JobType == ISchedule.JOB_TYPE.BAR);
            return res.Count > 0;
        }

        public void AllScheduleAdjust(DateTime bastTime, out int delay)
        {
            DateTime now = DateTime.Now;
            int marginSec = 5;
            // Only RUN jobs whose carrier assign time has already passed trigger an adjustment.
            List<ISchedule> overdueJobs = ListN(x => x.JobState == ISchedule.JOB_STATE.RUN && x.CarAssignTime < now);
            if(overdueJobs.Count==0)
            {
                logger.I("No schedule adjustment required, AssignTime > Now");
                delay = 0;
                return;
            }

            /// 1. 시간 보정 되어야할 부분은를 판별한다. 보정된 값으로 초가 산장되여 반환된다.
            double overTime =  (now - overdueJobs.Min(x=>x.CarAssignTime)).TotalSeconds;
            overTime += marginSec;
            delay = overTime.FwIntOf();

            var loaded = ListN(x => x.JobState == ISchedule.JOB_STATE.RUN);
            loaded.FwEach(x =>
            {
                logger.I("====> Adjust Schedule(RUN JOB), MaterialID={0}, SeqNo={1}, AssignTime={2}, Diff={3}", x.MaterialID, x.SeqNo, x.CarAssignTime, overTime);
                /// 2. 보정 시간 만큼 Schedule조정 여부판단!.
                var currWholeSubSch = ListGTSeq(x.MaterialID, x.SeqNo);
                currWholeSubSch.FwEach(z =>
                {
                    logger.I("========> Adjust Item, Before MaterialID={0}, SeqNo={1}, AssignTime={2}, Obj={3}", z.MaterialID, z.SeqNo, z.CarAssignTime, z);
                    // The running job keeps its InTime and ProcSec, so only its assign and out
                    // times move. Later steps shift InTime too, and their ProcSec is recomputed so
                    // the duration stays the same.
                    if (x.ID.Equals(z.ID))
                    {
                        z.CarAssignTime = z.CarAssignTime.AddSeconds(overTime);
                        z.OutTime = z.OutTime.AddSeconds(overTime);
                        Chg(z);
                    }
                    else
                    {
                        z.CarAssignTime = z.CarAssignTime.AddSeconds(overTime);
                        z.OutTime = z.OutTime.AddSeconds(overTime);
                        z.InTime = z.InTime.AddSeconds(overTime);
                        z.ProcSec = (z.OutTime - z.InTime).TotalSeconds.FwIntOf();
                        Chg(z);
                    }
                    logger.I("========> Adjust Item, After MaterialID={0}, SeqNo={1}, AssignTime={2}, Obj={3}", z.MaterialID, z.SeqNo, z.CarAssignTime, z);
                });
            });
        }

        /// <summary>
        /// GT --> Great then
        /// 은 지정된 일자부터 현재 Job의 다음 Schedule이다.
        /// </summary>
        public List<ISchedule> ListGTSeq(int matID, int seqno)
        {
            // Includes the given step itself, since the test is greater than or equal.
            return ListN(x => x.MaterialID == matID && x.SeqNo >= seqno).OrderBy(x => x.CarAssignTime).ToList();
        }

        public ISchedule GetRun(int matID)
        {
            List<ISchedule> res = ListN(x => x.MaterialID == matID && x.JobState == ISchedule.JOB_STATE.RUN);
            // Returns null when the material has no RUN job, and the first one found when it has
            // several.
            return (res.Count == 0) ? null : res.FirstOrDefault();
        }

        public void ChgState(string id, ISchedule.JOB_STATE state)
        {
            ChgN(x => x.ID == id, x => x.JobState == state);
        }
        #endregion
    }
}
