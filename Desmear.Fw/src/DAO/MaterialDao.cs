/*
 * Removes material records and moves a material to another tank by ID, logging each tank change
 * before the update.
 */
using Desmear.Fw.MODEL;
using Floware.SQL;
using Floware;

namespace Desmear.Fw.DAO
{
    public class MaterialDao : NssTemplate<Material>
    {
        public void Clean()
        {
            DelN(null);
        }

        public void ChgTankNo(int id, int tankNo)
        {
            logger.I("Lot Tank Chgd, ID={0} Tank={1}", id, tankNo);
            ChgN(x => x.ID == id, x => x.TankNo == tankNo);
        }
    }
}
