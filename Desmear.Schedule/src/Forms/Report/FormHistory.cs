/*
 * Each time the view becomes visible, the read-only grid is bound to a fresh list of all
 * HisSchedule rows, sorted by AddTime descending; nothing is saved from here.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Desmear.Fw.MODEL;

namespace Desmear.Schedule.Forms.Report
{
    /// <summary>
    /// The finished schedule steps, newest first, reloaded each time the view is shown.
    /// </summary>
    public class FormHistory : FormContentBase
    {
        private GridControl gc;
        private GridView gridView1;

        public FormHistory()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the view also raises this event; returning here skips a needless reload.
            if (!Visible) return;
            gc.DataSource = new BindingList<HisSchedule>(sql.HisSchedule.All.OrderByDescending(x => x.AddTime).ToList());
        }

        private void InitializeComponent()
        {
            this.gc = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            // 
            // gc
            // 
            this.gc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc.MainView = this.gridView1;
            this.gc.Name = "gc";
            this.gc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gc;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            // 
            // FormHistory
            // 
            this.panel3.Controls.Add(this.gc);
            this.lblTitle.Text = "History";
            this.Name = "FormHistory";
            this.Text = "FormHistory";
        }
    }
}
