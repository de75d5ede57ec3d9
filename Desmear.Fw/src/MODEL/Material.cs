/*
 * Material record for FWS_MATERIAL; its constructor derives ID from the current time and sets
 * AddTime.
 */
using System;
using Floware;
using Floware.LINQ;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    [NssModel(Table = "FWS_MATERIAL", Key = "ID")]
    [Serializable]
    public class Material : Foco
    {
        public Material() {
            // For example, 3 July 14:05:09 gives "0703140509", which parses to 703140509; two
            // materials created in the same second get the same ID.
            ID = int.Parse(DateTime.Now.ToString("MMddHHmmss"));
            AddTime = DateTime.Now;

        }

        public int ID { get; set; }
        public string RecipeID { get; set; }//레시피ID
        public string LotID { get; set; } //LOTID
        public int TankNo { get; set; } //현재탱크
        public int MtoNo { get; set; }
        public ISchedule.JOB_TYPE JobType { get; set; }
        public DateTime AddTime { get; set; } //로그 시간

        public virtual string TankID { get; set; }
    }
}
