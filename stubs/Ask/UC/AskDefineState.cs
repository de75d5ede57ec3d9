// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. A state lamp bound to a PLC tag by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ask.UC
{
    /// <summary>
    /// Shows the state (AskState) whose Value equals the current value of the tag AskTagName, with
    /// that state's Text and Color (as the back colour). The Ask frame (AskFormParent) feeds it from
    /// the PLC events: a bit gives 1/0, a word its IntValue. Until a value arrives it shows the
    /// state of value 0. A lamp with no states is left as code sets it (Text is settable).
    /// </summary>
    public class AskDefineState : Label
    {
        private int? current;

        public List<AskUserState> AskState { get; } = new List<AskUserState>();

        public string AskTagName { get; set; }

        public AskDefineState()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            BorderStyle = BorderStyle.FixedSingle;
            Text = string.Empty;
        }

        /// <summary>Shows the state of this value. Call on the UI thread.</summary>
        public void SetValue(int value)
        {
            current = value;
            Apply(value);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (current == null) Apply(0);
        }

        private void Apply(int value)
        {
            foreach (AskUserState st in AskState)
            {
                if (st != null && st.Value == value)
                {
                    Text = st.Text;
                    BackColor = st.Color;
                    return;
                }
            }
        }
    }
}
