-- Seed for a new Desmear database (run once by SqlManager when the database file does not exist yet).
-- Encoding as NssTemplate writes it: enums and bools as integers (0/1), DateTime as text
-- 'yyyy-MM-dd HH:mm:ss.fffffff' (local time). Times are in seconds unless Unit says otherwise.
-- Settings password (FormPassword): 1234.

-- AppConfig: one row per AppConfig.ID_NAME member.
INSERT INTO FWS_APPCONFIG (ID, Value, MinValue, Section, Description, Unit) VALUES
 ('LOAD_TIME', '3', 0, 'CARRIER', 'Load (pick up) time', 'sec'),
 ('UNLOAD_TIME', '3', 0, 'CARRIER', 'Unload (put down) time', 'sec'),
 ('DRIP_OPEN_TIME', '1', 0, 'CARRIER', 'Drip tank open time', 'sec'),
 ('DRIP_CLOSE_TIME', '1', 0, 'CARRIER', 'Drip tank close time', 'sec'),
 ('LOW_SPEED_TIME', '2', 0, 'CARRIER', 'Move time per tank at low speed', 'sec'),
 ('HIGH_SPEED_TIME', '1', 0, 'CARRIER', 'Move time per tank at high speed', 'sec'),
 ('HIGH_LOW_SECTION', '3', 0, 'CARRIER', 'Distance (tanks) from which high speed is used', 'tank'),
 ('LOAD_SET_TIME', '1', 0, 'CARRIER', 'Load setting time', 'sec'),
 ('CARRIER_GAP_DISTANCE', '1', 0, 'CARRIER', 'Interference distance between carriers', 'tank'),
 ('STAGE_MIN_WAIT_TIME', '0', 0, 'SCHEDULE', 'Stage minimum wait time', 'sec'),
 ('IMAGE_PATH', 'Image', 0, 'IMAGE', 'Folder for schedule chart images', 'path'),
 ('IMAGE_BACKUP_DAY', '1', 0, 'IMAGE', 'Keep chart images for', 'month'),
 ('IMAGE_SNAPSHOT_TIME', '60', 1, 'IMAGE', 'Chart image save interval (grid timer ticks)', 'tick'),
 ('BAR_IN_MIN_TIME', '10', 0, 'BAR', 'Bar load possible time', 'sec'),
 ('BAR_OUT_MIN_TIME', '10', 0, 'BAR', 'Bar unload possible time', 'sec'),
 ('MATERIAL_INSTALL_TIME', '2', 0, 'BAR', 'Sensor detection time after load', 'sec'),
 ('HISTORY_BACKUP_DAY', '30', 1, 'HISTORY', 'Keep schedule history for', 'day'),
 ('PLC_IP_ADDR', '127.0.0.1', 0, 'PLC', 'PLC IP address', 'ip'),
 ('PLC_PORT', '5020', 0, 'PLC', 'PLC port (SLMP)', 'port'),
 ('TANK_END_TIME', '1', 0, 'SCHEDULE', 'Tank end time (overlaps the load time)', 'sec'),
 ('SCHEDULE_TIME', '1', 1, 'SCHEDULE', 'Scheduler period', 'sec'),
 ('PASSWORD', '1234', 0, 'SETTING', 'Settings password', 'text'),
 ('ROLL_END_TIME', '10', 0, 'BAR', 'Roll end dummy time', 'sec'),
 ('BAR_ALL_IN_ONE', '0', 0, 'BAR', 'Tray all-in-one input (0/1)', 'bool'),
 ('GRP_NORMAL_NAME_1', '', 0, 'NORMAL VALID', 'NORMAL 판단조건, 문자열 포함', '레시피이름'),
 ('GRP_NORMAL_NAME_2', '', 0, 'NORMAL VALID', 'NORMAL 판단조건, 문자열 포함', '레시피이름'),
 ('GRP_NORMAL_NAME_3', '', 0, 'NORMAL VALID', 'NORMAL 판단조건, 문자열 포함', '레시피이름'),
 ('CAR_MOVE_DEL_TIME', '0', 0, 'CARRIER', 'Carrier starts this early before the out time', 'sec'),
 ('SCH_BLANK_HOLD_TIME', '10', 0, 'BAR', 'Bar (blank) hold time on the target tank', 'sec'),
 ('SCH_BLANK_UNIT_PROC_SEC', '5', 0, 'BAR', 'Bar (blank) time on the source tank', 'sec'),
 ('P_COM_SEMI_LINE', '0', 0, 'LINE', 'Semi line: no bar schedule (0/1)', 'bool'),
 ('SCH_BAR_MIN_TIME', '1', 0, 'BAR', 'Minimum time before output to request a bar', 'min'),
 ('SCH_BAR_MIN_TIME_WAIT_INST', '1', 0, 'BAR', 'Bar install wait time', 'min'),
 ('SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_2ND', '5', 0, 'BAR', 'Bar to loader, loader safety time 2', 'sec'),
 ('SCH_BAR_TO_LOADER_LOADER_SAFE_TIME_3RD', '5', 0, 'BAR', 'Bar to loader, loader safety time 3', 'sec'),
 ('SCH_BAR_TO_LOADER_SCH_TIME', '5', 0, 'BAR', 'Bar to loader schedule time', 'sec'),
 ('IN_MARGIN_TIME_SEC', '5', 0, 'SCHEDULE', 'Input margin time', 'sec'),
 ('LAST_WAIT_SEC', '10', 0, 'SCHEDULE', 'Wait on the loader before pickup', 'sec'),
 ('OUT_MARGIN_TIME_SEC', '0', 0, 'SCHEDULE', 'Output margin time (built-in input)', 'min'),
 ('USE_BUILTIN_INPUT', '0', 0, 'LINE', 'Built-in input (0/1)', 'bool');

-- Machine: State 0 MANUAL / 1 AUTO, InputState 0 EMPTY; the PLC sets them.
INSERT INTO FWS_MACHINE (ID, State, InputState, InputEnable, MaterialEnable) VALUES ('DESMEAR', 0, 0, 0, 0);

-- Tanks: Type 0 TANK, Used 0 USED, Status 0 EMPTY, DripUsed 0 NOTUSED.
INSERT INTO FWS_TANK (ID, Type, Used, Status, DripUsed, DripWaitTime, LeanCount, GroupNo, TankNo, SubSeq, MaterialID, ExtraTime, EndTime) VALUES
 ('LOADER', 0, 0, 0, 0, 0, 0, 100, 1, 1, 0, 0, '2024-01-01 00:00:00.0000000'),
 ('NI1', 0, 0, 0, 0, 0, 0, 210, 2, 1, 0, 0, '2024-01-01 00:00:00.0000000'),
 ('PD1', 0, 0, 0, 0, 0, 0, 280, 3, 1, 0, 0, '2024-01-01 00:00:00.0000000'),
 ('AU1', 0, 0, 0, 0, 0, 0, 330, 4, 1, 0, 0, '2024-01-01 00:00:00.0000000'),
 ('UNLOADER', 0, 0, 0, 0, 0, 0, 900, 5, 1, 0, 0, '2024-01-01 00:00:00.0000000');

-- Carriers: each serves the tank numbers MinNo..MaxNo; State 0 IDLE, Status 0 EMPTY, Sch_Used 0 USED.
INSERT INTO FWS_CARRIER (ID, No, MinNo, MaxNo, Location, State, Status, Sch_Used, JobState) VALUES
 ('CAR1', 1, 1, 3, 1, 0, 0, 0, 0),
 ('CAR2', 2, 3, 5, 5, 0, 0, 0, 0);

-- Recipe group G001: limits of each step.
INSERT INTO FWS_RECIPE_GROUP (ID, GroupID, RcpName, LimitMin, LimitMax, TankGroup, SeqNo) VALUES
 ('G001-0', 'G001', 'LOADER', 10, 600, 100, 0),
 ('G001-1', 'G001', 'NI1', 10, 600, 210, 1),
 ('G001-2', 'G001', 'PD1', 10, 600, 280, 2),
 ('G001-3', 'G001', 'AU1', 10, 600, 330, 3),
 ('G001-4', 'G001', 'UNLOADER', 10, 600, 900, 4);

-- Recipe R001: Value = seconds in the tank, Bounds = +/- allowance.
INSERT INTO FWS_RECIPE (ID, GroupID, RcpID, RcpName, Value, Bounds, Mto1, Mto2, Mto3, TankGroup, SeqNo) VALUES
 ('R001-0', 'G001', 'R001', 'LOADER', 10, 0, 0, 0, 0, 100, 0),
 ('R001-1', 'G001', 'R001', 'NI1', 60, 10, 0, 0, 0, 210, 1),
 ('R001-2', 'G001', 'R001', 'PD1', 60, 10, 0, 0, 0, 280, 2),
 ('R001-3', 'G001', 'R001', 'AU1', 60, 10, 0, 0, 0, 330, 3),
 ('R001-4', 'G001', 'R001', 'UNLOADER', 10, 0, 0, 0, 0, 900, 4);
