/*
 * Recipe group record for FWS_RECIPE_GROUP with a name, a LimitMin to LimitMax range, a tank group
 * and a sequence number; each instance gets a new GUID string as ID.
 */
using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    [NssModel(Table = "FWS_RECIPE_GROUP", Key = "ID")]
    [Serializable]
    public class RecipeGroup : Foco
    {
        #region Property
        public string ID { get; set; }
        public string GroupID { get; set; }
        public string RcpName { get; set; }
        public int LimitMin { get; set; }
        public int LimitMax { get; set; }
        public int TankGroup { get; set; }
        public int SeqNo { get; set; }
        #endregion

        public RecipeGroup()
        {
            ID = Guid.NewGuid().ToString();
        }
    }
}
