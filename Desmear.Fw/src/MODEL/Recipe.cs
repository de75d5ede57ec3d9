/*
 * Recipe record for FWS_RECIPE: a target Value with a plus-or-minus Bounds band and three Mto
 * adjustments. SetMtoValue adds the chosen Mto to Value, and the offset and Low/High helpers
 * derive limits from the result.
 */
using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    [NssModel(Table = "FWS_RECIPE", Key = "ID")]
    [Serializable]
    public class Recipe : Foco
    {
        public const string CONTINUEDUMMY = "CONTINUEDUMMY";       // CONTINUE
        public const string CONTINUEDUMMY01 = "CONTINUEDUMMY01";   // 테이블위 ROBOT     연속작업 시 PANEL 투입없이 ITEM 1개가 그위로 10초
        #region Property
        public string ID { get; set; }
        public string GroupID { get; set; }
        public string RcpID { get; set; }
        public string RcpName { get; set; }

        public int Value { get; set; }
        public int Bounds { get; set; }

        public int Mto1 { get; set; }
        public int Mto2 { get; set; }
        public int Mto3 { get; set; }
        public int TankGroup { get; set; }
        public int SeqNo { get; set; }
        #endregion

        // 화면 Setting 용
        public virtual String Limit { get; set; }// 색상제어
        public virtual int MtoValue { get; set; }

        public Recipe()
        {
            ID = Guid.NewGuid().ToString();
            // MtoValue starts at 1 without any Mto being added to Value.
            MtoValue = 1;
        }

        /// <summary>
        /// Any mto other than 1, 2 or 3 returns 0.
        /// </summary>
        public virtual int GetMtoValue(int mto)
        {
            int rtn = 0;

            if (mto == 1) rtn = Mto1;
            if (mto == 2) rtn = Mto2;
            if (mto == 3) rtn = Mto3;

            return rtn;
        }

        /// <summary>
        /// Value grows on every call, so calling it twice adds the Mto twice; an mto outside 1 to 3
        /// leaves Value unchanged but is still stored in MtoValue.
        /// </summary>
        public virtual void SetMtoValue(int mto)
        {
            if (mto == 1) Value += Mto1;
            if (mto == 2) Value += Mto2;
            if (mto == 3) Value += Mto3;

            MtoValue = mto;
        }

        internal object[] ToArray()
        {
            return new object[] { RcpID, RcpName, Bounds, TankGroup };
        }

        /// <summary>
        /// With Value 100, Bounds 10 and offset 2 this gives 92; when Bounds is 0 it returns Value
        /// and ignores offset.
        /// </summary>
        public int GetLowOffset(int offset)
        {
            return Bounds == 0 ? Value : Value - Bounds + offset;
        }

        /// <summary>
        /// With the same numbers this gives 108, the offset narrowing the band from above.
        /// </summary>
        public int GetHighOffset(int offset)
        {
            return Bounds == 0 ? Value : Value + Bounds - offset;
        }

        public int LowValue { get { return Value - Bounds; } }
        public int HighValue { get { return Value + Bounds; } }
    }
}
