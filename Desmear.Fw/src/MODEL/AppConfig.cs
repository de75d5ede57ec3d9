using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    /// <summary>
    /// 설비별 설정값 설정
    /// </summary>
    [NssModel(Table = "FWS_APPCONFIG", Key = "ID")]
    [Serializable]
    public class AppConfig
    {
        /// <summary>
        /// Names are stored through ToString() as row IDs, so renaming a member orphans its saved
        /// row.
        /// </summary>
        public enum ID_NAME
        {
            LOAD_TIME,          // 이적재 시간
            UNLOAD_TIME,        // 이적재 시간
            DRIP_OPEN_TIME,     // DRIP TANK OPEN 시간
            DRIP_CLOSE_TIME,    // DRIP TANK CLOSE 시간
            LOW_SPEED_TIME,     // LOW  BAR 이송 시간
            HIGH_SPEED_TIME,    // HIGH BAR 이송 시간
            HIGH_LOW_SECTION,   // HIGH LOW 구분
            LOAD_SET_TIME,      // 이적재 셋팅 시간
            CARRIER_GAP_DISTANCE,   // 운전 캐리어 배수 간섭거리
            STAGE_MIN_WAIT_TIME,    // STAGE MIN WAIT 시간
            IMAGE_PATH,         // 이미지 저장 경로
            IMAGE_BACKUP_DAY,   // 이미지 보관 날짜
            IMAGE_SNAPSHOT_TIME,    // 이미지 센드 주기
            BAR_IN_MIN_TIME,    // BAR 이적재 가능시간
            BAR_OUT_MIN_TIME,   // BAR 이적재 가능시간
            MATERIAL_INSTALL_TIME,  // 이적재후 센서 감지시간
            HISTORY_BACKUP_DAY, // 데이터 보관 일수

            PLC_IP_ADDR,        // PLC IP ADDRESS
            PLC_PORT,           // PLC PORT

            TANK_END_TIME,      // 단수량 완료
            SCHEDULE_TIME,      // 스케줄러 주기
            PASSWORD,           // JOGPGM 암호
            ROLL_END_TIME,      // 단수 DUMMY 
            BAR_ALL_IN_ONE,     // 트레이 일괄투여
            GRP_NORMAL_NAME_1,  // NORMAL 레시피 조건1
            GRP_NORMAL_NAME_2,  // NORMAL 레시피 조건2
            GRP_NORMAL_NAME_3,  // NORMAL 레시피 조건3
            CAR_MOVE_DEL_TIME,
            SCH_BLANK_HOLD_TIME,
            SCH_BLANK_UNIT_PROC_SEC,
            P_COM_SEMI_LINE,
            SCH_BAR_MIN_TIME,
            SCH_BAR_MIN_TIME_WAIT_INST,
            SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_2ND,
            SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_3RD,
            SCH_BAR_TO_LOADER_SCH_TIME,
            IN_MARGIN_TIME_SEC,
            LAST_WAIT_SEC,
            OUT_MARGIN_TIME_SEC,
            USE_BUILTIN_INPUT,
        }
        #region Property
        public string ID { get; set; }
        public string Value { get; set; }
        public int MinValue { get; set; }
        public string Section { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }          // 단위
        #endregion

        /// <summary>
        /// Value is stored as text, so each typed accessor parses it on every read and throws if it
        /// is null or not a plain integer or float.
        /// </summary>
        public virtual int IntValue { get { return int.Parse(Value); } }
        public virtual float FloatValue { get { return float.Parse(Value); } }
        /// <summary>
        /// Treats Value as minutes and returns seconds, for example "5" gives 300.
        /// </summary>
        public virtual int SecValue { get { return int.Parse(Value) * 60; } }
        /// <summary>
        /// Any non-zero integer reads as true, so "0" is false and "2" is true.
        /// </summary>
        public virtual bool BoolValue { get { return int.Parse(Value) != 0; } }
    }
}
