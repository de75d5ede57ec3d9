using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    /// <summary>
    /// 진행이 완료된 스케줄을 보관
    /// Panel 별 경과 내역 추적을 위해 역추적시 사용함
    /// </summary>
    [NssModel(Table = "FWS_HISSCHEDULE", Key = "ID")]
    [Serializable]
    public class HisSchedule : Foco
    {
        /// <summary>
        /// Each history row gets a fresh GUID key and is stamped with local time when built.
        /// </summary>
        public HisSchedule()
        {
            ID = Guid.NewGuid().ToString();
            AddTime = DateTime.Now;
        }
        #region Property
        public string ID { get; set; }
        public string LotID { get; set; }       // Lot ID
        public int MaterialID { get; set; }       // Panel ID 
        public string RcpID { get; set; }       // Recipe ID
        public int RcpMin { get; set; }       // Recipe 최소 값
        public int RcpMax { get; set; }       // Recipe 최대 값
        public int RcpValue { get; set; }       // Recipe 값

        public string TankID { get; set; }    // Tank ID
        public int TankNo { get; set; }    // Tank No
        public string ToTankID { get; set; }    // To Tank ID
        public int ToTankNo { get; set; }    // To Tank No
        public int SeqNo { get; set; }    // 순번
        public DateTime InTime { get; set; }    // 진입시간
        /// <summary>
        /// Holds when the panel may leave the tank, while ActualOutStart and ActualOutEnd record
        /// the real transfer.
        /// </summary>
        public DateTime OutTime { get; set; }    // 진출가능시간
        public int ProcSec { get; set; }    // 소요시간
        public int OutMoveSec { get; set; }    // 진출시간
        public string CarrierID { get; set; }
        public ISchedule.JOB_STATE JobState { get; set; }

        public DateTime CarAssignTime { get; set; } //캐리어 배정시간
        public DateTime ActualOutStart { get; set; } //실제 이송시작 시간 
        public DateTime ActualOutEnd { get; set; } //실제 이송끝  시간
        public int ActualProcTime { get; set; } //실제 소요시간
        public int ActualProcPlcTime { get; set; } //실제 - 설비시간
        public DateTime AddTime { get; set; } //로그 시간  
        public ISchedule.JOB_TYPE JobType { get; set; } //스케줄 작업 유형 JOB/BAR
        #endregion

        /// <summary>
        /// Virtual members like this one are assumed to stay off the mapped table columns, unlike
        /// the auto-properties above.
        /// </summary>
        public virtual int Bounds { get; set; } //Recipe Value에 +/- 여유값
    
    }
}
