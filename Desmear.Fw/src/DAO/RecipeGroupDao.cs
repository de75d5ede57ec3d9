/*
 * Reads, edits, adds and deletes recipe-group rows, which hold per-step limits, selected by group
 * ID.
 */
using Desmear.Fw.MODEL;
using Floware.SQL;
using System.Collections.Generic;
using Floware;
using System.Linq;

namespace Desmear.Fw.DAO
{
    public class RecipeGroupDao : NssTemplate<RecipeGroup>
    {
        public List<RecipeGroup> ListByGID(string gid)
        {
            // Sorted by SeqNo, the key that IsAutoRcpCheck uses to match steps to recipe rows.
            return (from x in ListN(x => x.GroupID.Equals(gid)).OrderBy(x => x.SeqNo) select x).ToList<RecipeGroup>();
        }
        public void chgdValue(RecipeGroup rcp)
        {
            ChgN(rcp);
        }
        public void AddList(List<RecipeGroup> newRcps)
        {
            AddN(newRcps);
        }
        public void Del(string gid)
        {
            // Removes every row of the group.
            DelN(x => x.GroupID == gid);
        }
    }
}
