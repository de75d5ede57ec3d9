/*
 * Updates the machine record's mode, input-ready state and enable flags by passing equality
 * expressions to ChgA, and reports whether the machine is in AUTO mode.
 */
using Desmear.Fw.MODEL;
using Floware.SQL;

namespace Desmear.Fw.DAO
{
    public class MachineDao : NssTemplate<Machine>
    {
        public void ChgState(Machine.E_STATE state)
        {
            ChgA(x => x.State == state);
        }

        public void ChgInputReadyState(Machine.E_INPUT_READY state)
        {
            ChgA(x => x.InputState == state);
        }

        public void ChgBulitIn(bool enable)
        {
            ChgA(x => x.MaterialEnable == enable);
        }

        public void ChgInputEnable(bool enable)
        {
            ChgA(x => x.InputEnable == enable);
        }

        public bool IsAuto()
        {
            // Only the first entry of All is consulted.
            Machine machine = All[0];
            return machine.State == Machine.E_STATE.AUTO;
        }
    }
}
