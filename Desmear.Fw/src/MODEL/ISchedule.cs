using System;
using Floware;
using Floware.LINQ;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    /// <summary>
    /// 설비별 진행할 스케줄 정보 서정
    /// </summary>
    [NssModel(Table = "FWS_SCHEDULE", Key = "ID")]
    [Serializable]
    public class ISchedule : Foco
    {
        public enum JOB_STATE { WAIT, COMPLETE, RUN, }
        public enum JOB_TYPE { JOB, BAR, }

        /// <summary>
        /// New schedules start as WAIT and JOB with a unique GUID key.
        /// </summary>
        public ISchedule()
        {
            ID = Guid.NewGuid().ToString();
            JobState = JOB_STATE.WAIT;
            JobType = JOB_TYPE.JOB;
        }

        #region Property
        public string ID { get; set; }
        public string LotID { get; set; }       // Lot ID
        public int MaterialID { get; set; }       // Panel ID
        public string RcpID { get; set; }       // Recipe ID
        public int RcpMin { get; set; }       // Recipe 최소 값
        public int RcpMax { get; set; }       // Recipe 최대 값
        public int RcpValue { get; set; }       // Recipe 값
        public int ProcSec { get; set; }        // Tank 진입 후 시간
       
        public string TankID { get; set; }    // Tank ID
        public int TankNo { get; set; }    // Tank No
        public string ToTankID { get; set; }    // To Tank ID
        public int ToTankNo { get; set; }    // To Tank No

        public int SeqNo { get; set; }    // 순번
        public int Mto { get; set; }        // Maxbath 구분의 천이시간
        public DateTime InTime { get; set; }    // 진입시간
        public DateTime OutTime { get; set; }    // 진출시간
        public int OutMoveSec { get; set; }    // 진출이송시간
        public string CarrierID { get; set; }

        public int CarNo { get; set; }      // car에 고정 할당된경우 CarNo
        public JOB_TYPE JobType { get; set; }   // JOB, BAR

        public DateTime CarAssignTime { get; set; } //캐리어 배정시간
        public DateTime LoadStartTime { get; set; } //Panel상으로 올린 시간
        public JOB_STATE JobState { get; set; }

        public int ActualProcPlcTime { get; set; } //실제 - 설비시간
        #endregion

        public virtual int Bounds { get; set; } //Recipe Value에 +/- 여유값
        /// <summary>
        /// Next tank can take the panel once it may leave plus the move time, e.g. OutTime 10:00:00
        /// with OutMoveSec 30 gives 10:00:30.
        /// </summary>
        public virtual DateTime InAbleTime { get { return OutTime.AddSeconds(OutMoveSec); } } //투입가능시간
        /// <summary>
        /// The cast applies to TotalSeconds before multiplying, so fractions are dropped first, and
        /// 2.7 s gives 2000 ms.
        /// </summary>
        public virtual int ProcTime { get { return (int)(OutTime - InTime).TotalSeconds * 1000; } }     // Process time ms
        public virtual int JobMoveTime //Panel투입 시간
        { 
            get { 
                // Seconds from carrier assignment to load start, and negative if CarAssignTime was
                // never set after LoadStartTime.
                double assignToLoadSec = (LoadStartTime - CarAssignTime).TotalSeconds;
                double loadToOutSec = (OutTime - LoadStartTime).TotalSeconds;

                // Sum spans CarAssignTime to OutTime plus the move, e.g. 5 s + 20 s + 30 = 55.
                return (int)(assignToLoadSec + loadToOutSec + OutMoveSec); 
            }
        }
        public virtual int LoadWaitTime {
            get { 
                double assignToLoadSec = (LoadStartTime - CarAssignTime).TotalSeconds;
                
                // Only the wait between carrier assignment and load start, in seconds.
                return assignToLoadSec.FwIntOf(); 
            }
        }               // Proceess time SEC
    }
}
