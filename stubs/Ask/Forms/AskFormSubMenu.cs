// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. A view with a left button menu (FormSetting, FormReport).
using System.Drawing;
using System.Windows.Forms;

namespace Ask.Forms
{
    /// <summary>
    /// pnlMenu on the left with btnMenu1..10 from the top (1..8 visible, 9/10 hidden, as no caller
    /// uses them); pnlRight fills the rest and holds pnlBody. A menu button highlights itself when
    /// clicked (before the derived form's own Click handler runs).
    /// </summary>
    public class AskFormSubMenu : AskFormBase
    {
        public Panel pnlMenu;
        public Panel pnlRight;
        public Panel pnlBody;
        public Button btnMenu1, btnMenu2, btnMenu3, btnMenu4, btnMenu5,
                      btnMenu6, btnMenu7, btnMenu8, btnMenu9, btnMenu10;

        private readonly Button[] menu = new Button[10];

        /// <summary>Font colour of the menu buttons not selected.</summary>
        public Color OrgForeColor { get; set; } = SystemColors.ControlText;

        /// <summary>Back colour of the selected menu button.</summary>
        public Color AskSelectBtnColor { get; set; } = Color.SteelBlue;

        /// <summary>Font colour of the selected menu button.</summary>
        public Color AskSelectBtnFontColor { get; set; } = Color.White;

        public AskFormSubMenu()
        {
            SuspendLayout();

            pnlMenu = new Panel { Name = "pnlMenu", Dock = DockStyle.Left, Width = 180 };
            for (int i = 0; i < 10; i++)
            {
                Button b = new Button
                {
                    Name = "btnMenu" + (i + 1),
                    Dock = DockStyle.Top,
                    Height = 50,
                    FlatStyle = FlatStyle.Flat,
                    BackColor = SystemColors.Control,
                    Text = string.Empty,
                    Visible = i < 8
                };
                b.Click += (s, e) => SelectBtn(b, AskSelectBtnColor);
                menu[i] = b;
            }
            // Top-docked controls are laid out from the last added: btnMenu1 ends up on top.
            for (int i = 9; i >= 0; i--) pnlMenu.Controls.Add(menu[i]);
            btnMenu1 = menu[0]; btnMenu2 = menu[1]; btnMenu3 = menu[2]; btnMenu4 = menu[3]; btnMenu5 = menu[4];
            btnMenu6 = menu[5]; btnMenu7 = menu[6]; btnMenu8 = menu[7]; btnMenu9 = menu[8]; btnMenu10 = menu[9];

            pnlRight = new Panel { Name = "pnlRight", Dock = DockStyle.Fill };
            pnlBody = new Panel { Name = "pnlBody", Dock = DockStyle.Fill };
            pnlRight.Controls.Add(pnlBody);

            Controls.Add(pnlRight);     // Fill first (front), menu docked before it
            Controls.Add(pnlMenu);

            ResumeLayout(false);
        }

        /// <summary>
        /// Highlights btn (back colour color, font AskSelectBtnFontColor) and resets the other menu
        /// buttons to SystemColors.Control / OrgForeColor. A null btn resets them all.
        /// </summary>
        public void SelectBtn(Button btn, Color color)
        {
            foreach (Button b in menu)
            {
                if (b == btn)
                {
                    b.BackColor = color;
                    b.ForeColor = AskSelectBtnFontColor;
                }
                else
                {
                    b.BackColor = SystemColors.Control;
                    b.ForeColor = OrgForeColor;
                }
            }
        }
    }
}
