/*
 * Carrier record mapped to table FWS_CARRIER with key ID. It holds the carrier's number, X range,
 * location, run state, load status and scheduling use. ToArray packs part of these into a row.
 */
using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    /// <summary>
    /// 설비별 Carrier 서정
    /// </summary>
    [NssModel(Table = "FWS_CARRIER", Key = "ID")]
    [Serializable]
    public class Carrier : Foco
    {
        public enum E_CAR_STATUS
        {
            EMPTY = 0,
            BAR = 1,
            PANEL = 2,
        }
        public enum E_CAR_STATE
        {
            IDLE = 0,
            RUN = 1,
        }
        /// <summary>
        /// USED is 0, so a Carrier whose Sch_Used was never set counts as USED, just as State
        /// defaults to IDLE and Status to EMPTY.
        /// </summary>
        public enum E_CAR_SCH_USED
        {
            USED = 0,
            NOT_USED = 1,
            Stage = 2,
        }
        #region Property
        public string ID { get; set; }		// CarrierID
        public int No { get; set; }		// Carrier No
        public int MinNo { get; set; }      // Carrier Min X
        public int MaxNo { get; set; }      // Carrier Max X
        public int Location { get; set; }
        public E_CAR_STATE State { get; set; }
        public E_CAR_STATUS Status { get; set; }
        public E_CAR_SCH_USED Sch_Used { get; set; }
        public bool JobState { get; set; }  // 설비 상황에 따른 Diable 처리
        #endregion

        /// <summary>
        /// Order is ID, State, Status, Location, MinNo, MaxNo; No, Sch_Used and JobState are left
        /// out.
        /// </summary>
        public virtual object[] ToArray()
        {
            return new object[] { ID, State, Status, Location, MinNo, MaxNo };
        }

        public virtual int Weight { get; set; }
        public virtual DateTime AssignTime { get; set; }
        public virtual DateTime LoadStartTime { get; set; }
        public virtual int Distance { get; set; }
    }
}
