/*
 * Tank record for FWS_TANK describing a station by type, use flag, load status, drip use,
 * numbering and the MaterialID it holds. ToArray packs part of these into a row.
 */
using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    [NssModel(Table = "FWS_TANK", Key = "ID")]
    [Serializable]
    public class Tank : Foco
    {
        /// <summary>
        /// USED comes first here, so Used defaults to USED.
        /// </summary>
        public enum E_USED { USED, NOTUSED, }
        public enum E_STATUS { EMPTY, BAR, PANEL, }
        public enum E_TYPE { TANK, STAGE, BUFFER, }
        public enum E_BAR_STATUS { NOTEXIST, EXIST, }

        /// <summary>
        /// Here NOTUSED comes first, so DripUsed defaults to NOTUSED.
        /// </summary>
        public enum E_DRIP_USED { NOTUSED, USED, }

        public const string LOADER = "LOADER";
        public const string UNLOADER = "UNLOADER";
        public const string NIKEL = "";

        #region Property
        public string ID { get; set; }
        public E_TYPE Type { get; set; }
        public E_USED Used { get; set; }
        public E_STATUS Status { get; set; }
        public E_DRIP_USED DripUsed { get; set; }
        public int DripWaitTime { get; set; } //대기열
        public int LeanCount { get; set; } //대기열

        //화면상 출력값

        public int GroupNo { get; set; }
        public int TankNo { get; set; }
        public int SubSeq { get; set; }
        public int MaterialID { get; set; }
        public int ExtraTime { get; set; } //RFID 구간에서 PANEL을 감지하지 못할경우
        public DateTime EndTime { get; set; }
        #endregion

        public virtual int OutTime { get; set; }    // 대기열 소비시간 Only Tank Property
        /// <summary>
        /// A MaterialID of zero or below counts as no material in the tank.
        /// </summary>
        public virtual bool IsTankOnMaterial { get { return MaterialID > 0; } }
        public virtual string PanelID { get; set; }

        public Tank() {
            // EndTime starts at the construction time rather than at DateTime.MinValue.
            EndTime = DateTime.Now;
        }

        internal object[] ToArray()
        {
            // Order is ID, TankNo, Status, GroupNo, SubSeq, MaterialID; Type, Used and the drip
            // fields are left out.
            return new object[] { ID, TankNo, Status, GroupNo, SubSeq, MaterialID};
        }
    }
}
