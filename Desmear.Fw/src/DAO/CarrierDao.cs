/*
 * Picks carriers whose inclusive MinNo..MaxNo span of tank numbers covers two positions, builds a
 * route of stage tanks across those spans, and estimates handling and travel times from AppConfig
 * values. The carrier choice in SelectCarrier and GetSourceMoveTime ranks carriers by how close
 * MinNo is to the source. Move times come from GetMoveTime and GetFromMoveTime, which reload the
 * config on each call. SelectCarrier, GetSourceMoveTime and GetPosible write Weight or Distance
 * onto the Carrier objects taken from All.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desmear.Fw.MODEL;
using Floware.LINQ;
using System.Linq.Expressions;
using static Floware.LINQ.FwLambda;

namespace Desmear.Fw.DAO {
  public class CarrierDao : Floware.SQL.NssTemplate<Carrier> {
    public TankDao TankDao { get; set; }
    public AppConfigDao AppConfigDao { get; set; }

    /// <summary>
    /// Both numbers must lie inside the span. For example, a carrier with MinNo 3 and MaxNo 8
    /// qualifies for (4, 7) but not for (2, 7). The result is empty when no carrier qualifies.
    /// </summary>
    public List<Carrier> List(int from, int to) {
      var jigList = All;
      var jigs = new List<Carrier>();
      FwEach(jigList, x => {
        var allJigNo = Enumerable.Range(x.MinNo, x.MaxNo - x.MinNo + 1).ToList();
        if (allJigNo.Contains(from) && allJigNo.Contains(to))
          jigs.Add(x);
      });
      return jigs;
    }
    public void ChgState(string id, Carrier.E_CAR_STATE state)
      => ChgN(x => x.ID == id, x => x.State == state);
    public void ChgStatus(string id, Carrier.E_CAR_STATUS status)
      => ChgN(x => x.ID == id, x => x.Status == status);
    public void CleanAllState()
      => ChgN(null, x => x.State == Carrier.E_CAR_STATE.IDLE);
    /// <summary>
    /// Uses the same span test as List. For source 5, a carrier with MinNo 4 (weight 1) beats one
    /// with MinNo 1 (weight 4). Returns null when no carrier covers both numbers.
    /// </summary>
    public Carrier SelectCarrier(int source, int dest) {
      var carList = List(source, dest);
      FwEach(carList, x => x.Weight = Math.Abs(x.MinNo - source));
      return carList.OrderBy(x => x.Weight).FirstOrDefault();
    }
    /// <summary>
    /// Runs the same span test as List and only reports whether any carrier passed.
    /// </summary>
    public bool IsSameCarrier(int source, int dest) {
      var carList = new List<Carrier>();
      var clist = All;
      FwEach(clist, x => {
        var allJigNo = Enumerable.Range(x.MinNo, x.MaxNo - x.MinNo + 1).ToList();
        if (allJigNo.Contains(source) && allJigNo.Contains(dest))
          carList.Add(x);
      });
      return carList.Count > 0;
    }
    /// <summary>
    /// Walks from the from tank, hopping carrier span by carrier span until it reaches to's number
    /// or runs out of unvisited stage tanks. The result always starts with from.
    /// </summary>
    public List<Tank> ListStageStep(Tank from, Tank to) {
      var possibele = TankDao.All;
      var step = new List<Tank>();
      step.Add(from);
      var loader = TankDao["LOADER"];
      var lastNo = TankDao.All.Where(x => x.ID != "LOADER").Max(x => x.TankNo);
      // The direction is forward unless LOADER holds the highest tank number.
      var isForw = lastNo != loader.TankNo;
      var allCars = All;
      for(; ; ) {
        var dicCar = new Dictionary<Carrier, int>();
        // Only carriers whose span contains the last tank added to the walk can carry it further.
        var cars = allCars
          .Where(x => {
            var startNo = step.Last().TankNo;
            return x.MinNo <= startNo && startNo <= x.MaxNo;
          }).ToList();
        // The key measures each carrier against the start tank, not the current one. Going forward
        // the carrier with the lowest MinNo wins, and going backward the one with the lowest MaxNo
        // wins.
        if (isForw) {
          cars.ForEach(x => dicCar.Add(x, x.MinNo - from.TankNo));
        }
        else {
          cars.ForEach(x => dicCar.Add(x, x.MaxNo - from.TankNo));
        }
        // First() throws when no carrier covers the current tank.
        var car = dicCar.OrderBy(x => x.Value).First();
        // The first stage tank in the span that the walk has not been to yet is taken, so a span
        // with two stage tanks cannot hop back and forth; the walk stops when none is left.
        var tank = possibele.Where(x => !step.Any(s => s.TankNo == x.TankNo)
            && x.TankNo >= car.Key.MinNo && x.TankNo <= car.Key.MaxNo
            && x.Type == Tank.E_TYPE.STAGE
            ).FirstOrDefault(); 

        if (tank == null)
          break;
        step.Add(tank);
        if (tank.TankNo == to.TankNo)
          break;
      }
      return step;
    }
    /// <summary>
    /// The total is rounded up. For example, load 10 minus end 2, move 7, unload 5, drip 3+3, wait
    /// 4×2 and extra 1 gives 8+7+5+6+8+1 = 35. Keys in allCfg are the ID_NAME names.
    /// </summary>
    public int GetJobMoveTime(Dictionary<string, AppConfig> allCfg, string src, string dest) {
      var loadTfVal = allCfg[AppConfig.ID_NAME.LOAD_TIME.ToString()].FloatValue;
      var unLoadTime = allCfg[AppConfig.ID_NAME.UNLOAD_TIME.ToString()].FloatValue;
      var dripCloseTime = allCfg[AppConfig.ID_NAME.DRIP_CLOSE_TIME.ToString()].FloatValue;
      var dripOpenTime = allCfg[AppConfig.ID_NAME.DRIP_OPEN_TIME.ToString()].FloatValue;
      var tankEndTime = allCfg[AppConfig.ID_NAME.TANK_END_TIME.ToString()].FloatValue;
      var srcTank = TankDao[src];
      var destTank = TankDao[dest];
      var dripTime = srcTank.DripUsed == Tank.E_DRIP_USED.USED ? dripCloseTime + dripOpenTime : 0F;
      var moveTime = GetMoveTime(srcTank.TankNo, destTank.TankNo);
      loadTfVal -= tankEndTime;
      // A LeanCount of 0 still counts the drip wait once.
      var waitTime = srcTank.LeanCount == 0 ? srcTank.DripWaitTime : srcTank.DripWaitTime * srcTank.LeanCount;
      return (int)Math.Ceiling(loadTfVal + moveTime + unLoadTime + dripTime + waitTime + destTank.ExtraTime);
    }
    /// <summary>
    /// The first hop runs at low speed and any further hops at high speed, once the distance
    /// reaches the split. For example, with split 3, high 2 and low 5, distance 4 gives 3×2+5 = 11
    /// and distance 2 gives 2×5 = 10.
    /// </summary>
    public int GetMoveTime(int src, int dest) {
      var allCfg = this.AppConfigDao.GetKeyVal();
      var splitRange = allCfg[AppConfig.ID_NAME.HIGH_LOW_SECTION.ToString()].IntValue;
      var highSpeedTime = allCfg[AppConfig.ID_NAME.HIGH_SPEED_TIME.ToString()].FloatValue;
      var lowSpeedTime = allCfg[AppConfig.ID_NAME.LOW_SPEED_TIME.ToString()].FloatValue;

      var distance = Math.Abs(src - dest);
      if (distance == 0) return 0;
      // A split of 1 is raised to 2, so a single-tank hop always uses the low-speed rate.
      splitRange = splitRange == 1 ? 2 : splitRange;
      if (distance >= splitRange) {
        return FwNumber.FwIntOf((distance - 1) * highSpeedTime + lowSpeedTime);
      }
      return FwNumber.FwIntOf(distance * lowSpeedTime);
    }
    /// <summary>
    /// Expects a tank with this number to exist, since a null tank fails on DripUsed. The sum is
    /// truncated by the int cast, not rounded.
    /// </summary>
    public int GetLoadingTime(int tankNo) {
      var allCfg = this.AppConfigDao.GetKeyVal();
      var loadTfVal = allCfg[AppConfig.ID_NAME.LOAD_TIME.ToString()].FloatValue;
      var dripCloseTime = allCfg[AppConfig.ID_NAME.DRIP_CLOSE_TIME.ToString()].FloatValue;
      var tanks = TankDao.ListN(x => x.TankNo == tankNo);
      var tank = tanks.FirstOrDefault();
      var dripTime = tank.DripUsed == Tank.E_DRIP_USED.USED ? dripCloseTime : 0F;
      return (int)(dripTime + loadTfVal);
    }
    /// <summary>
    /// Mirrors GetLoadingTime, but it adds the drip open time instead of the close time.
    /// </summary>
    public int GetUnLoadingTime(int tankNo) {
      var allCfg = this.AppConfigDao.GetKeyVal();
      var unLoadTime = allCfg[AppConfig.ID_NAME.UNLOAD_TIME.ToString()].FloatValue;
      var dripOpenTime = allCfg[AppConfig.ID_NAME.DRIP_OPEN_TIME.ToString()].FloatValue;
      var tanks = TankDao.ListN(x => x.TankNo == tankNo);
      var tank = tanks.FirstOrDefault();
      var dripTime = tank.DripUsed == Tank.E_DRIP_USED.USED ? dripOpenTime : 0F;
      return (int)(dripTime + unLoadTime);
    }
    /// <summary>
    /// Picks the carrier the same way SelectCarrier does, assumes it waits at the middle of its
    /// span, and times the trip to the source. For example, with MinNo 2 and MaxNo 7 the middle is
    /// 2 + 5/2 = 4. If no carrier covers both numbers, car is null.
    /// </summary>
    public int GetSourceMoveTime(int source, int dest) {
      var carList = List(source, dest);
      FwEach(carList, x => x.Weight = Math.Abs(x.MinNo - source));
      var car = carList.OrderBy(x => x.Weight).FirstOrDefault();
      var cpos = car.MinNo + (car.MaxNo - car.MinNo) / 2;
      return GetMoveTime(cpos, source);
    }
    public List<Carrier> GetPosible(int from, int to) {
      var carList = new List<Carrier>();
      FwEach(All, x => {
        var allJigNo = Enumerable.Range(x.MinNo, x.MaxNo - x.MinNo + 1).ToList();
        if (allJigNo.Contains(from) && allJigNo.Contains(to)) {
          // Distance is set to three quarters of the span's tank count. For example, a span of
          // 1..8 has 8 tanks, giving 6.
          x.Distance = FwNumber.FwIntOf((x.MaxNo - x.MinNo + 1) * 0.75);
          carList.Add(x);
        }
      });
      return carList;
    }
    /// <summary>
    /// Uses the same speed formula as GetMoveTime, but on a given distance. There is no early
    /// return for zero.
    /// </summary>
    public int GetFromMoveTime(int distance) {
      var allCfg = this.AppConfigDao.GetKeyVal();
      var splitRange = allCfg[AppConfig.ID_NAME.HIGH_LOW_SECTION.ToString()].IntValue;
      var highSpeedTime = allCfg[AppConfig.ID_NAME.HIGH_SPEED_TIME.ToString()].FloatValue;
      var lowSpeedTime = allCfg[AppConfig.ID_NAME.LOW_SPEED_TIME.ToString()].FloatValue;
      splitRange = splitRange == 1 ? 2 : splitRange;
      if (distance >= splitRange) {
        return FwNumber.FwIntOf((distance - 1) * highSpeedTime + lowSpeedTime);
      }
      return FwNumber.FwIntOf(distance * lowSpeedTime);
    }
  }
}
