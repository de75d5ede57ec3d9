/*
 * Reads and edits recipe rows, where each row gives one tank (RcpName) within a recipe ID its step
 * order (SeqNo), set value and Low/High limits. The validation methods walk the rows in SeqNo
 * order and find, for each tank, the next tank of a different TankGroup. They then require at
 * least one carrier whose MinNo..MaxNo span covers both tank numbers. TankDao resolves tank names,
 * CarrierDao supplies carriers and RecipeGroupDao supplies per-step limits, so these properties
 * must be set before the checks run. The auto-setting methods put the NI, PD and AU times into the
 * rows of those tank groups.
 */
using Desmear.Fw.MODEL;
using Floware.SQL;
using System.Collections.Generic;
using System.Linq;
using Floware.LINQ;
using Desmear.Fw.MODEL.ENUM;

namespace Desmear.Fw.DAO
{
    public class RecipeDao : NssTemplate<Recipe>
    {
        public TankDao TankDao { get; set; }
        public CarrierDao CarrierDao { get; set; }
        public RecipeGroupDao RecipeGroupDao { get; set; }

        /// <summary>
        /// Only rows with Value above zero count as used, and they are sorted by SeqNo, which the
        /// hop checks rely on.
        /// </summary>
        public List<Recipe> ListUsedByID(string rcpID)
        {
            return (from x in ListN(x => x.RcpID.Equals(rcpID) && x.Value > 0).OrderBy(x => x.SeqNo) select x).ToList<Recipe>();
        }

        public List<Recipe> ListByID(string rcpID)
        {
            return (from x in ListN(x => x.RcpID.Equals(rcpID)).OrderBy(x => x.SeqNo) select x).ToList<Recipe>();
        }

        public bool IsNeedStage(string rcpID)
        {
            var recipes = ListUsedByID(rcpID);
            Tank loader = TankDao["LOADER"];
            // The first used row's tank is the first hop from the loader; when no carrier covers
            // that hop, a stage is needed and true is returned.
            Tank firstTank = TankDao[recipes.FirstOrDefault().RcpName];
            var earlyJigList = CarrierDao.List(loader.TankNo, firstTank.TankNo);
            return earlyJigList.Count < 1;
        }

        public bool IsRcpCheck(string rcpID, int offSetMin, int offSetMax, ref string text)
        {
            text = string.Empty;
            List<Carrier> jigs = CarrierDao.All;

            var rcps = ListUsedByID(rcpID);
            if (rcps.Count == 0)
            {
                text = "Rcp가 존재하지 않습니다.";
                return false;
            }

            // Rcp의 값이 0 or 넘치는 값는 input인 Loader, Unloader를 빼고 0으로 된 녀석이 있으면 검사 중지해
            if (rcps[0].Value == 0 && rcps[rcps.Count - 1].Value == 0)
            {
                text = "Loader, Unloader 부 Data가 0 입니다.";
                return false;
            }

            // Stops one short of the end because the last row has no later row to move to.
            for (int i = 0; i < rcps.Count-1; i++)
            {
                var from = TankDao[rcps[i].RcpName];
                // The candidates are later rows in another TankGroup; because rcps is sorted by
                // SeqNo, tos[0] is the next hop, and rows in the same group are skipped over.
                var tos = rcps.Where(x => x.SeqNo > rcps[i].SeqNo && !(x.TankGroup == rcps[i].TankGroup)).ToList(); ;

                if (tos.Count == 0)
                    continue;

                var to = TankDao[tos[0].RcpName];

                var jigList = new List<Carrier>();
                jigs.FwEach(x =>
                {
                    // A carrier covers the closed range MinNo..MaxNo: MinNo 3 and MaxNo 6 give
                    // {3,4,5,6}, so a hop from tank 4 to tank 6 qualifies.
                    var sets = Enumerable.Range(x.MinNo, x.MaxNo - x.MinNo + 1).ToList();

                    if (sets.Contains(from.TankNo) && sets.Contains(to.TankNo))
                    {
                        jigList.Add(x);
                    }
                });

                // No carrier can move material across this hop, so the check fails at the first
                // unreachable pair.
                if (jigList.Count == 0)
                {
                    text = $"From : {from.TankNo} -> To : {to.TankNo} 이동 불가";
                    return false;
                }
            }

            foreach (Recipe r in rcps)
            {
                if (r.Bounds == 0)
                    continue;

                // 구간별 설정 체크 
                if (r.LowValue > (r.Value - offSetMin) || r.HighValue < (r.Value + offSetMax))
                {
                    // Each failing row appends its own line. For example, Value 60 with offsets 5
                    // and 5 passes only with LowValue ≤ 55 and HighValue ≥ 65.
                    text += $"{r.RcpName} 파라메터의 Min, Max 값을 확인해주세요. {System.Environment.NewLine}";
                }
            }

            return string.IsNullOrEmpty(text.Trim());
        }

        public bool IsRcpAndDripUsedCheck(string rcpID, ref string text)
        {
            text = string.Empty;
            List<Carrier> jigs = CarrierDao.All;

            // Keeps only used rows whose tank is marked USED, so the hops skip tanks that are
            // switched off.
            var usedTanks = ListUsedByID(rcpID).Where(x => TankDao[x.RcpName].Used == Tank.E_USED.USED).OrderBy(x => x.SeqNo).ToList();

            for (int i = 0; i < usedTanks.Count - 1; i++)
            {
                var from = TankDao[usedTanks[i].RcpName];
                var tos = usedTanks.Where(x => x.SeqNo > usedTanks[i].SeqNo && !(x.TankGroup == usedTanks[i].TankGroup)).ToList(); ;

                if (tos.Count == 0)
                    continue;

                var to = TankDao[tos[0].RcpName];

                var jigList = new List<Carrier>();
                jigs.FwEach(x =>
                {
                    var sets = Enumerable.Range(x.MinNo, x.MaxNo - x.MinNo + 1).ToList();

                    if (sets.Contains(from.TankNo) && sets.Contains(to.TankNo))
                    {
                        jigList.Add(x);
                    }
                });

                if (jigList.Count == 0)
                {
                    text = $"From : {from.TankNo} -> To : {to.TankNo} 이동 불가 Tank Used 확인";
                    return false;
                }
            }

            return true;
        }

        public void chgdValue(Recipe rcp)
        {
            ChgN(rcp);
        }

        public Recipe Get(string rcpID, string tankID)
        {
            // Returns null when the recipe has no row for that tank name.
            return ListN(x => x.RcpID == rcpID && x.RcpName == tankID).FirstOrDefault();
        }

        public int NextSeq(string rcpID)
        {
            // Gives the next step number, e.g. existing SeqNo 1..5 gives 6; Max throws for a
            // recipe ID with no rows.
            return ListN(x => x.RcpID == rcpID).Max(x => x.SeqNo) + 1;
        }

        public bool HasRecipe(string rcpID)
        {
            return ListN(x => x.RcpID == rcpID).Count > 0;
        }

        public void AddList(List<Recipe> newRcps)
        {
            AddN(newRcps);
        }


        internal Recipe GetMaxTime(string rcpID)
        {
            // Keeps only TankGroups that hold a single row and orders those rows by Value, so Last
            // is the row with the largest Value; Last throws when no such group exists.
            var recipes = ListN(x => x.RcpID == rcpID)
                .FwGroupList(x => x.TankGroup)
                .Where(x => x.Value.Count == 1)
                .SelectMany(x => x.Value)
                .OrderBy(x => x.Value);

            return recipes.Last();
        }

        public bool IsAutoRcpCheck(string rcpID, int niTime, int pdTime, int auTime, out string text)
        {
            text = string.Empty;
            List<Recipe> rcpRctList = ListByID(rcpID);
            // Step limits come from the group of the first row, keyed by SeqNo; First throws on an
            // empty recipe and ToDictionary throws on a repeated SeqNo.
            var groupDatas = RecipeGroupDao.ListByGID(rcpRctList.First().GroupID).ToDictionary(x => x.SeqNo);
            int originValue;
            RecipeGroup groupRow;

            foreach(Recipe rcp in rcpRctList)
            {
                if (!groupDatas.ContainsKey(rcp.SeqNo)) continue;

                // Kept so that a row which was 0 and stays 0 can be recognised as an unused tank.
                originValue = rcp.Value;
                groupRow = groupDatas[rcp.SeqNo];

                // Only NI, PD and AU rows get the new time; the value is set on the listed
                // objects, and no write call is made here.
                if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.NI)
                    rcp.Value = niTime;
                else if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.PD)
                    rcp.Value = pdTime;
                else if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.AU)
                    rcp.Value = auTime;
                else
                    continue;

                logger.W($"{rcpID}({rcp.RcpName}) recipe auto setting, rcp-value={rcp.Value}");

                if(0 == originValue && 0 == rcp.Value)
                {
                    logger.W($"{rcpID}({rcp.RcpName}) recipe auto setting, not used recipe setting rcp-value={rcp.Value}");
                    continue;
                }
                // 사용되는 Tank가 Max -> Min 범위를 벗어났을 때
                if (groupRow.LimitMin > rcp.LowValue || groupRow.LimitMax < rcp.HighValue)
                {
                    // The group limits are compared with the row's LowValue and HighValue; the
                    // first row outside LimitMin..LimitMax stops the loop with its message.
                    text = $"{rcpID}({rcp.RcpName}) Check the Min and Max values, range={groupRow.LimitMin}-{groupRow.LimitMax} sv={rcp.Value}";
                    break;
                }
            }

            return string.IsNullOrEmpty(text.Trim());
        }

        public bool ChgAutoRcpUpdate(string rcpID, int niTime, int pdTime, int auTime)
        {
            try {
                // 기존 Rcp Data 가져옴.
                List<Recipe> rcpRctList = ListByID(rcpID);

                // Min / Max 변경 할 필요가 없음, 설정값으로 설정하기만 하면됨
                foreach (Recipe rcp in rcpRctList)
                {
                    // Group By Tank No로 선언되어 있어서 TankNo가 반복되지 않음.
                    if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.NI)
                    {
                        // Each NI, PD or AU row is written with ChgN right after its value is set;
                        // rows of other tank groups are left as they are.
                        rcp.Value = niTime;
                        ChgN(rcp);
                        logger.W($"{rcpID}({rcp.RcpName}) recipe update, rcp-value={rcp.Value}");
                    }
                    else if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.PD)
                    {
                        rcp.Value = pdTime;
                        ChgN(rcp);
                        logger.W($"{rcpID}({rcp.RcpName}) recipe update, rcp-value={rcp.Value}");
                    }
                    else if (rcp.TankGroup == (int)E_RECIPE_TANK_TYPE.AU)
                    {
                        rcp.Value = auTime;
                        ChgN(rcp);
                        logger.W($"{rcpID}({rcp.RcpName}) recipe update, rcp-value={rcp.Value}");
                    }
                }
                return true;
            } catch(System.Exception e)
            {
                // Any exception ends the update with false; rows already written before it are not
                // undone in this method.
                logger.E(e);
                return false;
            }
        }
    }
}
