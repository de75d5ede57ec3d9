using System.Windows.Forms;

namespace Desmear.Schedule.Forms
{
    /// <summary>
    /// Base of the settings views: the same shared members and PLC events as the schedule view,
    /// and the frame their designers fill: a title bar on top (pnlTop with lblTitle) and the body
    /// (panel3).
    /// </summary>
    public class FormContentBase : FormEvent
    {
        protected Panel panelTopOuter;
        protected Panel pnlTop;
        protected Label lblTitle;
        protected Label label4;
        protected Label label5;
        protected Panel panelBodyOuter;
        protected Panel panel3;

        public FormContentBase()
        {
            panelTopOuter = new Panel { Dock = DockStyle.Top, Height = 40 };
            pnlTop = new Panel { Dock = DockStyle.Fill };
            lblTitle = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            label4 = new Label { AutoSize = true };
            label5 = new Label { AutoSize = true };
            panelBodyOuter = new Panel { Dock = DockStyle.Fill };
            panel3 = new Panel { Dock = DockStyle.Fill };

            pnlTop.Controls.Add(lblTitle);
            pnlTop.Controls.Add(label4);
            pnlTop.Controls.Add(label5);
            panelTopOuter.Controls.Add(pnlTop);
            panelBodyOuter.Controls.Add(panel3);
            Controls.Add(panelBodyOuter);
            Controls.Add(panelTopOuter);
        }
    }
}
