// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. What AskFormParent and AskFormSubMenu share.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Floware.PLC.MEW;
using Floware.PLC.SLMP;

namespace Ask.Forms
{
    public class AskFormBase : Form
    {
        private SlmpManager _plc;
        private readonly List<Form> children = new List<Form>();

        /// <summary>The line's PLC. Assigned by the program before the form loads.</summary>
        public SlmpManager plc
        {
            get { return _plc; }
            set
            {
                if (ReferenceEquals(_plc, value)) return;
                SlmpManager old = _plc;
                _plc = value;
                OnPlcChanged(old, value);
            }
        }

        /// <summary>Called when plc is assigned; AskFormParent (un)subscribes its lamp feed here.</summary>
        protected virtual void OnPlcChanged(SlmpManager oldPlc, SlmpManager newPlc) { }

        /// <summary>
        /// Looks each name up in AskViews and loads every view found into the panel now: not top
        /// level, no border, docked to fill, added to the panel and shown, so its Load runs here.
        /// Afterwards only the first is visible. A name with no view keeps its index (Show of it
        /// does nothing), so the indices stay those of the names.
        /// </summary>
        public void AddChild(Panel panel, params string[] names)
        {
            children.Clear();
            if (names == null) return;
            foreach (string name in names)
            {
                Form view = AskViews.Get(name);
                children.Add(view);
                if (view == null) continue;
                view.TopLevel = false;
                view.FormBorderStyle = FormBorderStyle.None;
                view.Dock = DockStyle.Fill;
                panel.Controls.Add(view);
                view.Show();
            }
            for (int i = 1; i < children.Count; i++)
                if (children[i] != null) children[i].Visible = false;
        }

        /// <summary>
        /// Shows the index-th view of the last AddChild call in front and hides the others (an index
        /// whose name had no view leaves the body empty; an index out of range does nothing).
        /// </summary>
        public void Show(int index)
        {
            if (index < 0 || index >= children.Count) return;
            Form view = children[index];
            if (view != null)
            {
                view.Visible = true;
                view.BringToFront();
            }
            foreach (Form other in children)
                if (other != null && other != view) other.Visible = false;
        }

        /// <summary>The view registered under the name in AskViews, or null.</summary>
        public Form Get(string name)
        {
            return AskViews.Get(name);
        }

        /// <summary>Raises a faked bit change through the PLC (nothing is written to the device).</summary>
        public void FakeBit(string name, bool on, Enum kind)
        {
            plc.FakeBitChgd(new MewBitBlock { Name = name, IsBitOn = on, KindE = kind });
        }
    }
}
