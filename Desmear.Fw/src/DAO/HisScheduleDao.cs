/*
 * Archives finished schedules into history rows and trims the history table. Each Add overload
 * copies an ISchedule, gives the copy a fresh GUID ID and stamps the out times before storing it.
 * Delete removes rows older than the configured number of backup days.
 */
using System;
using Desmear.Fw.MODEL;
using static Floware.LINQ.FwLambda;
using System.Linq.Expressions;

namespace Desmear.Fw.DAO {
  public class HisScheduleDao : Floware.SQL.NssTemplate<HisSchedule> {

    public AppConfigDao AppConfigDao { get; set; }

    public void Add(ISchedule sch, DateTime outTime) {
      var his = Copy(sch);
      his.ID = Guid.NewGuid().ToString();
      his.ActualOutStart = outTime;
      his.ActualOutEnd = DateTime.Now;
      his.ActualProcPlcTime = sch.ActualProcPlcTime;
      his.Bounds = sch.Bounds;
      // Processing time is counted from InTime to outTime here. The other overload counts it up to
      // the current time instead.
      his.ActualProcTime = (int)(outTime - sch.InTime).TotalSeconds;
      AddN(his);
    }
    public void Add(ISchedule sch, DateTime outTime, int runTime) {
      var his = Copy(sch);
      his.ID = Guid.NewGuid().ToString();
      his.ActualOutStart = outTime;
      his.ActualOutEnd = DateTime.Now;
      his.Bounds = sch.Bounds;
      his.ActualProcTime = (int)(his.ActualOutEnd - sch.InTime).TotalSeconds;
      AddN(his);
    }
    public void Clean() =>
      DelN(null);
    internal void Delete() {
      try {
        var backupDays = AppConfigDao[AppConfig.ID_NAME.HISTORY_BACKUP_DAY].IntValue;
        var baseTime = DateTime.Now.AddDays(-1 * backupDays);
        // Rows whose AddTime is older than now minus HISTORY_BACKUP_DAY days are removed.
        DelN(x => x.AddTime < baseTime);
      }
      catch (Exception e) {
        logger.E(e);
      }
    }
  }
}
