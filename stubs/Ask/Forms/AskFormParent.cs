// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. The main frame that FormBoot derives from.
using System;
using System.Drawing;
using System.Windows.Forms;
using Ask.Const;
using Ask.UC;
using Floware.PLC.Model;
using Floware.PLC.SLMP;

namespace Ask.Forms
{
    /// <summary>
    /// Frame: panelTop (logo, state panels 1..8, panel1/panel2 with states 9/10, clock),
    /// panelBottom (AskBottomB1..8, Login, Exit) and pnlBody. The frame feeds its state lamps
    /// (AskDefineState, anywhere in the form) from plc.OnBitChanged / OnWordChanged by tag name.
    /// </summary>
    public class AskFormParent : AskFormBase
    {
        public Panel panelTop;
        public Panel panelBottom;
        public Panel pnlBody;

        public PictureBox pbLogoBox;
        public Panel panelState1, panelState2, panelState3, panelState4,
                     panelState5, panelState6, panelState7, panelState8;
        public Label lblTopStateTitle1, lblTopStateTitle2, lblTopStateTitle3, lblTopStateTitle4, lblTopStateTitle5,
                     lblTopStateTitle6, lblTopStateTitle7, lblTopStateTitle8, lblTopStateTitle9, lblTopStateTitle10;
        public AskDefineState askDefineState1, askDefineState2, askDefineState3, askDefineState4, askDefineState5,
                              askDefineState6, askDefineState7, askDefineState8, askDefineState9, askDefineState10;
        public Panel panel1;
        public Panel panel2;
        public AskClock askClock1;

        public Button AskBottomB1, AskBottomB2, AskBottomB3, AskBottomB4,
                      AskBottomB5, AskBottomB6, AskBottomB7, AskBottomB8;
        public Button AskBottomBLogin;
        public Button AskBottomBExit;

        /// <summary>Skin. Stored only.</summary>
        public AskEnum.AskSkinColor AskThema { get; set; } = AskEnum.AskSkinColor.Gray;

        /// <summary>Font colour of a selected button. Stored only.</summary>
        public Color AskSelectBtnFontColor { get; set; } = Color.White;

        public AskFormParent()
        {
            SuspendLayout();

            // Top bar.
            panelTop = new Panel { Name = "panelTop", Dock = DockStyle.Top, Height = 75 };
            pbLogoBox = new PictureBox { Name = "pbLogoBox", Dock = DockStyle.Left, Width = 200, SizeMode = PictureBoxSizeMode.Zoom };
            Panel[] states = new Panel[8];
            Label[] titles = new Label[10];
            AskDefineState[] lamps = new AskDefineState[10];
            for (int i = 0; i < 10; i++)
            {
                titles[i] = new Label
                {
                    Name = "lblTopStateTitle" + (i + 1),
                    Dock = DockStyle.Top,
                    Height = 25,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Text = string.Empty
                };
                lamps[i] = new AskDefineState { Name = "askDefineState" + (i + 1), Dock = DockStyle.Fill };
            }
            for (int i = 0; i < 8; i++)
            {
                states[i] = new Panel { Name = "panelState" + (i + 1), Dock = DockStyle.Left, Width = 150, Padding = new Padding(2) };
                states[i].Controls.Add(lamps[i]);   // Fill first (front), title docked Top before it
                states[i].Controls.Add(titles[i]);
            }
            states[6].Visible = false;  // 7 and 8 carry nothing in the callers
            states[7].Visible = false;
            panel1 = new Panel { Name = "panel1", Dock = DockStyle.Left, Width = 40 };
            panel1.Controls.Add(lamps[8]);
            panel1.Controls.Add(titles[8]);
            panel2 = new Panel { Name = "panel2", Dock = DockStyle.Left, Width = 40 };
            panel2.Controls.Add(lamps[9]);
            panel2.Controls.Add(titles[9]);
            askClock1 = new AskClock { Name = "askClock1", Dock = DockStyle.Right, Width = 180 };

            // Left-docked controls are laid out from the last added: logo, state 1..8, panel1, panel2.
            panelTop.Controls.Add(panel2);
            panelTop.Controls.Add(panel1);
            for (int i = 7; i >= 0; i--) panelTop.Controls.Add(states[i]);
            panelTop.Controls.Add(pbLogoBox);
            panelTop.Controls.Add(askClock1);

            panelState1 = states[0]; panelState2 = states[1]; panelState3 = states[2]; panelState4 = states[3];
            panelState5 = states[4]; panelState6 = states[5]; panelState7 = states[6]; panelState8 = states[7];
            lblTopStateTitle1 = titles[0]; lblTopStateTitle2 = titles[1]; lblTopStateTitle3 = titles[2];
            lblTopStateTitle4 = titles[3]; lblTopStateTitle5 = titles[4]; lblTopStateTitle6 = titles[5];
            lblTopStateTitle7 = titles[6]; lblTopStateTitle8 = titles[7]; lblTopStateTitle9 = titles[8];
            lblTopStateTitle10 = titles[9];
            askDefineState1 = lamps[0]; askDefineState2 = lamps[1]; askDefineState3 = lamps[2];
            askDefineState4 = lamps[3]; askDefineState5 = lamps[4]; askDefineState6 = lamps[5];
            askDefineState7 = lamps[6]; askDefineState8 = lamps[7]; askDefineState9 = lamps[8];
            askDefineState10 = lamps[9];

            // Bottom bar: B1..B8 from the left, Login and Exit on the right.
            panelBottom = new Panel { Name = "panelBottom", Dock = DockStyle.Bottom, Height = 70 };
            Button[] bs = new Button[8];
            for (int i = 0; i < 8; i++)
            {
                bs[i] = NewBottomButton("AskBottomB" + (i + 1), DockStyle.Left, string.Empty);
                bs[i].Visible = i < 2;      // the callers show B3/B4 themselves; B5..B8 are unused
            }
            AskBottomBLogin = NewBottomButton("AskBottomBLogin", DockStyle.Right, "LOGIN");
            AskBottomBExit = NewBottomButton("AskBottomBExit", DockStyle.Right, "EXIT");
            AskBottomBExit.Click += (s, e) => Close();
            for (int i = 7; i >= 0; i--) panelBottom.Controls.Add(bs[i]);
            panelBottom.Controls.Add(AskBottomBLogin);
            panelBottom.Controls.Add(AskBottomBExit);
            AskBottomB1 = bs[0]; AskBottomB2 = bs[1]; AskBottomB3 = bs[2]; AskBottomB4 = bs[3];
            AskBottomB5 = bs[4]; AskBottomB6 = bs[5]; AskBottomB7 = bs[6]; AskBottomB8 = bs[7];

            pnlBody = new Panel { Name = "pnlBody", Dock = DockStyle.Fill };

            Controls.Add(pnlBody);      // Fill first (front), bars docked before it
            Controls.Add(panelTop);
            Controls.Add(panelBottom);

            ResumeLayout(false);
        }

        private static Button NewBottomButton(string name, DockStyle dock, string text)
        {
            return new Button
            {
                Name = name,
                Dock = dock,
                Width = 110,
                FlatStyle = FlatStyle.Flat,
                Text = text,
                UseVisualStyleBackColor = false
            };
        }

        protected override void OnPlcChanged(SlmpManager oldPlc, SlmpManager newPlc)
        {
            if (oldPlc != null)
            {
                oldPlc.OnBitChanged -= Plc_OnBitChanged;
                oldPlc.OnWordChanged -= Plc_OnWordChanged;
            }
            if (newPlc != null)
            {
                newPlc.OnBitChanged += Plc_OnBitChanged;
                newPlc.OnWordChanged += Plc_OnWordChanged;
            }
        }

        // PLC thread.
        private void Plc_OnBitChanged(BitBlock block)
        {
            if (block != null) PostLamp(block.Name, block.IsBitOn ? 1 : 0);
        }

        // PLC thread.
        private void Plc_OnWordChanged(WordBlock block)
        {
            if (block != null) PostLamp(block.Name, block.IntValue);
        }

        private void PostLamp(string name, int value)
        {
            if (string.IsNullOrEmpty(name) || !IsHandleCreated || IsDisposed) return;
            try
            {
                BeginInvoke(new Action(() => SetLamps(this, name, value)));
            }
            catch (InvalidOperationException)
            {
                // The handle went away between the check and the call (form closing).
            }
        }

        // UI thread: every lamp under the control whose tag is the name.
        private static void SetLamps(Control parent, string name, int value)
        {
            foreach (Control c in parent.Controls)
            {
                AskDefineState lamp = c as AskDefineState;
                if (lamp != null && lamp.AskTagName == name) lamp.SetValue(value);
                if (c.HasChildren) SetLamps(c, name, value);
            }
        }
    }
}
