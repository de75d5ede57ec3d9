/*
 * Reads tank records by group number, in TankNo order or by the LOADER and UNLOADER keys. It also
 * updates a tank's status and material ID by tank ID, logging each change first.
 */
using Desmear.Fw.MODEL;
using Floware.SQL;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Desmear.Fw.DAO
{
    public class TankDao : NssTemplate<Tank>
    {
        public AppConfigDao AppConfigDao { get; set; }

        public List<Tank> ListByGroupNo(int groupNo)
        {
            return ListN(x => x.GroupNo == groupNo);
        }

        public void CleanAllStatus()
        {
            // No filter is given; the change expression sets EndTime to the current time and
            // MaterialID to 0.
            ChgN(null, x => x.EndTime == DateTime.Now && x.MaterialID == 0);
        }

        public void ChgStatus(string id, Tank.E_STATUS status)
        {
            logger.I("Tank Status Chgd, ID={0} STATUS={1}", id, status);

            // Only the EMPTY status also stamps EndTime with the current time.
            if (status == Tank.E_STATUS.EMPTY)
            {
                ChgN(x => x.ID == id, x => x.Status == status && x.EndTime == DateTime.Now);
            }
            else
            {
                ChgN(x => x.ID == id, x => x.Status == status);
            }
        }

        public List<Tank> ListTanks()
        {
            // Ordered by ascending TankNo.
            return (from x in All.OrderBy(x => x.TankNo) select x).ToList<Tank>();
        }

        public Tank GetLoader()
        {
            return this["LOADER"];
        }

        public Tank GetUnloader()
        {
            return this["UNLOADER"];
        }

        public void ChgMaterialID(string id, int materialID)
        {
            logger.I("Tank MaterialID Chgd, ID={0} MaterialID={1}", id, materialID);
            ChgN(x => x.ID == id, x => x.MaterialID == materialID);
        }
    }
}
