using System;
using System.Windows.Forms;
using Desmear.Fw.SQL;
using Floware.Logging;
using Floware.PLC.Model;
using Floware.PLC.SLMP;

namespace Desmear.Schedule.Forms
{
    /// <summary>
    /// Base of the views that follow the line. The start sets the shared DAOs, PLC client and main
    /// window; each loaded view gets the PLC bit and word changes on the UI thread.
    /// </summary>
    public class FormEvent : Form
    {
        public static Logger logger = Logger.GetLogger();
        public static SqlManager sql;
        public static SlmpManager plc;
        public static FormBoot formBoot;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            plc.OnBitChanged += block => OnUi(() => _OnBitChgd(block));
            plc.OnWordChanged += block => OnUi(() => _OnWordChgd(block));
        }

        private void OnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed) BeginInvoke(action);
        }

        protected virtual void _OnBitChgd(BitBlock block)
        {
        }

        protected virtual void _OnWordChgd(WordBlock block)
        {
        }
    }
}
