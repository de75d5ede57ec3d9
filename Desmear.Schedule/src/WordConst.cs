/*
 * Holds more name templates in the same form, each with one {0} slot that string.Format fills with
 * a car or tank number.
 */
namespace Desmear.Schedule
{
	public class WordConst
	{
		/// <summary>
		/// Because these are const, their strings are copied into calling assemblies at build time,
		/// so changing one needs those callers rebuilt.
		/// </summary>
		public const string SCH_TANKi_TIME_REQ				= "SCH_TANK{0}_TIME_REQ";
		public const string SCH_TANKi_TIME_MIN_REQ			= "SCH_TANK{0}_TIME_MIN_REQ";
		public const string SCH_TANKi_TIME_MAX_REQ			= "SCH_TANK{0}_TIME_MAX_REQ";
		public const string SCH_CARi_MOVE_GAP_REQ			= "SCH_CAR{0}_MOVE_GAP_REQ";
		public const string SCH_CARi_FROM_DRIP_USED_REQ		= "SCH_CAR{0}_FROM_DRIP_USED_REQ";
		public const string SCH_CARi_TO_DRIP_USED_REQ		= "SCH_CAR{0}_TO_DRIP_USED_REQ";
		public const string SCH_CARi_DRIP_WAIT_TIME_REQ		= "SCH_CAR{0}_DRIP_WAIT_TIME_REQ";
		public const string SCH_CARi_LEAN_CNT_REQ			= "SCH_CAR{0}_LEAN_CNT_REQ";
		public const string SCH_CARi_DUMMY_JUDGE			= "SCH_CAR{0}_DUMMY_JUDGE";
		public const string SCH_CARi_FROM_TANK_REQ			= "SCH_CAR{0}_FROM_TANK_REQ";
		public const string SCH_CARi_TO_TANK_REQ			= "SCH_CAR{0}_TO_TANK_REQ";
		public const string SCH_CARi_MOVE_TIME_REQ			= "SCH_CAR{0}_MOVE_TIME_REQ";
		public const string SCH_CARi_PANELID_KEY_IN_REQ		= "SCH_CAR{0}_PANELID_KEY_IN_REQ";
		public const string SCH_CARi_RECIPE_REQ             = "SCH_CAR{0}_RECIPE_REQ";


		public const string SCH_TANKi_TIME_VALUE			= "SCH_TANK{0}_TIME_VALUE";
		public const string SCH_CARI_LOTID_REQ				= "SCH_CAR{0}_LOTID_REQ";
		public const string EQP_TANKI_RUNNING_TIME			= "EQP_TANK{0}_RUNNING_TIME";
	}
}
