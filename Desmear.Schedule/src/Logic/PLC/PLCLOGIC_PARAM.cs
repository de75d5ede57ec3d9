namespace Desmear.Schedule.Logic.PLC
{
    /// <summary>
    /// Signals the scheduler trades with the line controllers; member order fixes each value, so
    /// insert new members only at the end or every later signal shifts onto another address.
    /// </summary>
    public enum PlcKind
    {
        /// <summary>
        /// 가짜 PLC
        /// </summary>
        FAKED,

        /// <summary> (EQP->SCH) 에지 Car(반송장치) 작업 시작 완료 </summary>
        EQP_CAR_JOB_START_COMP,

        /// <summary> (EQP->SCH) 에지 Car(반송장치) 작업 완료 요청 </summary>
        EQP_CAR_JOB_END_REQ,

        /// <summary> (EQP->SCH) 에지 Tank 투입 완료 </summary>
        EQP_TANK_IN_COMP,

        /// <summary> (EQP->SCH) 에지 Tank 사용 통보 </summary>
        EQP_TANK_USED,

        /// <summary> (EQP->SCH) 에지 Recipe Level 설정값 확인요청(5대) </summary>
        EQP_RCP_INFO_REQ,

        /// <summary>
        /// Declared among the EQP-&gt;SCH edge events, next to the recipe check request, with no
        /// explicit value, so its number comes from this position.
        /// </summary>
        EQP_RCP_CHANGE_REQ,

        /// <summary> (SCH->EQP) 에지 Car(반송장치) 작업 시작 요청 </summary>
        SCH_CAR_JOB_START_REQ,

        /// <summary> (SCH->EQP) 에지 Car(반송장치) 작업 완료 </summary>
        SCH_CAR_JOB_END_COMP,

        /// <summary>
        /// Car status values that follow the edge signals; keep this group in order because each
        /// member takes its number from the one before.
        /// </summary>
        EQP_CAR_BAR_NO,
        EQP_CAR_STATUS,
        EQP_CAR_RECIPE_NO,
        EQP_CAR_STATE,
        EQP_CAR_POS,
        EQP_CAR_MOVE_TIME,

        EQP_TANK_BAR_NO,
        EQP_TANK_STATUS,
        EQP_TANK_RECIPE,
        EQP_TANK_RUNNING_TIME,
        EQP_TANK_PANEL_ID,
        EQP_TANK_ROLL,

        /// <summary>
        /// Controller log and alarm signals sit after the tank values and before the scheduler
        /// requests, so moving them renumbers everything below.
        /// </summary>
        EQP_PLC_LOG,
        EQP_ALARM,

        SCH_PANELID_KEY_IN_REQ,
        SCH_CAR_FROM_TANK_REQ,
        SCH_CAR_TO_TANK_REQ,
        SCH_CAR_MOVE_TIME_REQ,
        SCH_CAR_RECIPE_REQ,
        SCH_TANK_TIME_REQ,
        SCH_TANK_TIME_MIN_REQ,
        SCH_TANK_TIME_MAX_REQ,

        SCH_CAR_MOVE_CONFIG,
        SCH_CAR_DRIP_USED,
        SCH_CAR_DRIP_WAIT_TIME,
        SCH_CAR_LEAN_CNT,
        SCH_CAR_DUMMY_JUDGE,
        SCH_TANK_RUN_PANEL,
        SCH_ALARM,

        SCH_RCP_TIME_VALUES,

        SCH_CAR_LOTID_REQ
    }

    /// <summary>
    /// Bit outputs the scheduler writes; each member's position gives its bit offset, so reordering
    /// moves a signal onto another controller bit.
    /// </summary>
    public enum WR_BIT
    {
        /// <summary> (SCH->EQP) Bar Input 요청 : 1=요청, 0=초기화 </summary>
        SCH_BAR_INPUT_REQ,

        /// <summary> (SCH->EQP) Bar Output 요청 : 1=요청, 0=초기화 </summary>
        SCH_BAR_OUTPUT_REQ,

        /// <summary> (SCH->EQP) 내장형 (Inbuilt) 인 경우 body내에 Panel이 있는 상태에서만 Send 해준다 : 1=Panel내장, 0=Panel없음 </summary>
        SCH_PANEL_BUILT_IN_ENABLE,
        
        /// <summary> (SCH->EQP) 절점 Bar 버퍼 이송 요청 : 1=이송요청, 0=초기화 </summary>
        SCH_BAR_BUFFER_MOVE_REQ,

        /// <summary> (SCH->EQP) Load 대기 PNL ID 입력취소 응답 : 1=Bar받지않음, 0=초기화 </summary>
        SCH_PANEL_INPUT_CANCEL_REP,

        /// <summary> (SCH->EQP) 투입가능 상태 : 1=가능, 0=초기화 </summary>
        SCH_INPUT_ENABLE_SCHEDULING,

        /// <summary> (SCH->EQP) 제작지시서 (Schedule) 완료여부 : 1=완료, 0=초기화 </summary>
        SCH_SCHEDULE_COMPLETE,

        /// <summary> (SCH->EQP) Bar 미입력시 후속공정 투입 지연 : 1=Loading Delay, 0=초기화 </summary>
        SCH_PROCESS_DELAY,

        EQP_LOAD_INPUT_READY_DUMMY,
        EQP_LOAD_INPUT_CANCEL_REQ,

        EQP_RECIPE_INFO_REQ,

        /// <summary> (SCH->EQP) Recipe 확인완료 응답 </summary>
        SCH_RCP_CHECK_PASS_REPLY,

        /// <summary> (SCH->EQP) Recipe 확인실패 응답 </summary>
        SCH_RCP_CHECK_FAIL_REPLY,

        /// <summary>
        /// Alarm bits run 1 to 8 and then jump to 16; SCH_ALARM_16 still takes the next number in
        /// order, not 16.
        /// </summary>
        SCH_ALARM_1,
        SCH_ALARM_2,
        SCH_ALARM_3,
        SCH_ALARM_4,
        SCH_ALARM_5,
        SCH_ALARM_6,
        SCH_ALARM_7,
        SCH_ALARM_8,
        SCH_ALARM_16,

        SCH_GRP_IS_NORMAL,

        /// <summary> (SCH->EQP) Recipe 변경 가능 </summary>
        SCH_RECIPE_CHANGE_OK
    }

    /// <summary>
    /// Word signals, numbered by position like the bit list; the EQP-&gt;SCH members after the SCH
    /// words must keep their place.
    /// </summary>
    public enum WR_WORD
    {
        /// <summary> (SCH->EQP) Bar Input 후 Loading Delay 요청시간 </summary>
        SCH_PROCESS_DELAY_TIME,

        /// <summary> (SCH->EQP) 투입가능 시간 (처리시간+후속공정 지연시간)(s) </summary>
        SCH_INPUT_ENABLE_TIME,

        /// <summary> (SCH->EQP) 그룹 현재 Recipe No </summary>
        SCH_RECIPE_ID,

        /// <summary> (SCH->EQP) 작업지시 (24자리) PANEL ID 전송 </summary>
        SCH_PANEL_ID_REQ,

        /// <summary> (EQP->SCH) Input BCR값 </summary>
        EQP_INPUT_RECIPE,

        /// <summary> (EQP->SCH) 설정 MTO 값 </summary>
        EQP_MTO,

        /// <summary> (EQP->SCH) BCR ID </summary>
        EQP_BCRID,

        /// <summary> (EQP->SCH) Normal 진행시간 </summary>
        EQP_AUTO_RCP_NI_TIME,

        /// <summary> (EQP->SCH) Pending 정수 </summary>
        EQP_AUTO_RCP_PD_TIME,

        /// <summary> (EQP->SCH) Auto 진행시간 </summary>
        EQP_AUTO_RCP_AU_TIME,
    }
}
