/*
 * Holds name templates whose single {0} slot is filled with an index, so one constant covers every
 * numbered car, carrier or tank.
 */
namespace Desmear.Schedule
{
	public class BitConst
	{
		public const string SCH_CARi_JOB_START_REQ				= "SCH_CAR{0}_JOB_START_REQ";
		public const string SCH_CARRIERi_JOB_END_COMP			= "SCH_CARRIER{0}_JOB_END_COMP";
		public const string EQP_CARRIERi_JOB_END_REQ			= "EQP_CARRIER{0}_JOB_END_REQ";
		public const string EQP_CARRIERi_JOB_START_COMP			= "EQP_CARRIER{0}_JOB_START_COMP";
		public const string EQP_TANKi_IN_COMP					= "EQP_TANK{0}_IN_COMP";
		public const string SCH_TANKi_RUN_PANEL					= "SCH_TANK{0}_RUN_PANEL";
	}
}
