/*
 * Lists the AppConfig entries sorted by ID, rebuilt each time the view is shown. Rows cannot be
 * added, every column but Value is read only, and each committed row goes to ChgValue.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Desmear.Fw.MODEL;

namespace Desmear.Schedule.Forms.Setting
{
    /// <summary>
    /// The AppConfig rows. Only Value can be edited; a committed row is saved through ChgValue,
    /// which also updates the cache the program reads its settings from.
    /// </summary>
    public class FormConfig : FormContentBase
    {
        private GridControl gc;
        private GridView gridView1;

        public FormConfig()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!Visible) return;
            gc.DataSource = new BindingList<AppConfig>(sql.AppConfig.GetKeyVal().Values.OrderBy(x => x.ID).ToList());
        }

        private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            // RowUpdated fires once a row's edit is committed, so each Value change is saved when
            // the user leaves the row.
            sql.AppConfig.ChgValue((AppConfig)e.Row);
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
            foreach (string field in new[] { "ID", "Value", "Section", "Description", "Unit" })
            {
                GridColumn column = new GridColumn { Caption = field, FieldName = field, Visible = true };
                column.OptionsColumn.ReadOnly = field != "Value";
                this.gridView1.Columns.Add(column);
            }
            this.gridView1.GridControl = this.gc;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            // 
            // FormConfig
            // 
            this.panel3.Controls.Add(this.gc);
            this.lblTitle.Text = "Config 관리";
            this.Name = "FormConfig";
            this.Text = "FormConfig";
        }
    }
}
