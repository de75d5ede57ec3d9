/*
 * Builds a read-only table of PLC tags from the bit and word changes that FormEvent passes on to
 * the UI thread. The first event for a tag name adds a row with device (B for bits, ZR for words),
 * address, sub number, kind and value. Each later event for that name rewrites only the Value
 * cell.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Floware.PLC.Model;

namespace Desmear.Schedule.Forms.Setting
{
    /// <summary>
    /// The map's tags with their current values. The PLC raises every tag on its first read after
    /// connecting and each change afterwards, so the rows are filled and kept current from those
    /// events.
    /// </summary>
    public class FormIOMonitor : FormContentBase
    {
        private DataGridView dgvIO;
        /// <summary>
        /// Tag name to its row, so an update finds the row without a search; rows are only added,
        /// never removed.
        /// </summary>
        private Dictionary<string, DataGridViewRow> rows = new Dictionary<string, DataGridViewRow>();

        public FormIOMonitor()
        {
            InitializeComponent();
        }

        protected override void _OnBitChgd(BitBlock block)
        {
            base._OnBitChgd(block);
            Dsp(block, "B");
        }

        protected override void _OnWordChgd(WordBlock block)
        {
            base._OnWordChgd(block);
            Dsp(block, "ZR");
        }

        private void Dsp(Block block, string device)
        {
            DataGridViewRow row;
            if (!rows.TryGetValue(block.Name, out row))
            {
                row = dgvIO.Rows[dgvIO.Rows.Add(block.Name, device, block.Address, block.SubNo, block.KindE, block.Value)];
                rows.Add(block.Name, row);
                return;
            }
            row.Cells[5].Value = block.Value;
        }

        private void InitializeComponent()
        {
            this.dgvIO = new System.Windows.Forms.DataGridView();
            // 
            // dgvIO
            // 
            this.dgvIO.AllowUserToAddRows = false;
            this.dgvIO.AllowUserToDeleteRows = false;
            this.dgvIO.ColumnCount = 6;
            this.dgvIO.Columns[0].HeaderText = "Tag";
            this.dgvIO.Columns[1].HeaderText = "Device";
            this.dgvIO.Columns[2].HeaderText = "Address";
            this.dgvIO.Columns[3].HeaderText = "SubNo";
            this.dgvIO.Columns[4].HeaderText = "Kind";
            this.dgvIO.Columns[5].HeaderText = "Value";
            this.dgvIO.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIO.Name = "dgvIO";
            this.dgvIO.ReadOnly = true;
            this.dgvIO.RowHeadersVisible = false;
            // 
            // FormIOMonitor
            // 
            this.panel3.Controls.Add(this.dgvIO);
            this.lblTitle.Text = "IO Monitor";
            this.Name = "FormIOMonitor";
            this.Text = "FormIOMonitor";
        }
    }
}
