/*
 * A grid editor for the Carrier table, bound to a fresh BindingList of all carriers each time the
 * view is shown. A new row passes ValidateRow only with a non-empty ID not already stored;
 * RowUpdated then inserts it with AddN, and an edited existing row is written with ChgN. The
 * navigator's Remove button is taken over: after a Yes it deletes by ID through DelK and reloads
 * the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Desmear.Fw.MODEL;

namespace Desmear.Schedule.Forms.Setting
{
    /// <summary>
    /// The carrier rows: a row added through the grid is inserted, an edited row is written back,
    /// and Remove deletes the focused carrier after a Yes.
    /// </summary>
    public class FormCarrier : FormContentBase
    {
        private GridControl gc;
        private GridView gridView1;

        public FormCarrier()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!Visible) return;
            Init();
        }

        private void Init()
        {
            gc.DataSource = new BindingList<Carrier>(sql.Carrier.All);
        }

        private void gc_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            if (e.Button.ButtonType != NavigatorButtonType.Remove) return;

            object id = gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID");
            // Handled is set before the checks, so the grid does not remove the row itself, even
            // when nothing is focused or the answer is No; a row leaves the list only through DelK
            // and the reload.
            e.Handled = true;
            if (id == null) return;
            if (MessageBox.Show(id + " Delete?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

            sql.Carrier.DelK(id.ToString());
            Init();
        }

        private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var newRow = (Carrier)e.Row;
            // Only the new-item row is checked; edits to existing rows pass as they are, and HasK
            // keeps a duplicate ID from reaching AddN.
            if (e.RowHandle != GridControl.NewItemRowHandle) return;

            if (string.IsNullOrEmpty(newRow.ID))
            {
                e.Valid = false;
                e.ErrorText = "Carrier ID Not Exist";
            }
            else if (sql.Carrier.HasK(newRow.ID))
            {
                e.Valid = false;
                e.ErrorText = "Carrier ID Exist";
            }
        }

        private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            var row = (Carrier)e.Row;
            if (e.RowHandle == GridControl.NewItemRowHandle)
                sql.Carrier.AddN(row);
            else
                sql.Carrier.ChgN(row);
        }

        private void gridView1_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // Ignore stops the grid's own message box when ValidateRow refuses a row.
            e.ExceptionMode = ExceptionMode.Ignore;
        }

        private void InitializeComponent()
        {
            this.gc = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            // 
            // gc
            // 
            this.gc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gc_EmbeddedNavigator_ButtonClick);
            this.gc.MainView = this.gridView1;
            this.gc.Name = "gc";
            this.gc.UseEmbeddedNavigator = true;
            this.gc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            foreach (string field in new[] { "ID", "No", "MinNo", "MaxNo", "Location", "State", "Status", "Sch_Used" })
                this.gridView1.Columns.Add(new GridColumn { Caption = field, FieldName = field, Visible = true });
            this.gridView1.GridControl = this.gc;
            this.gridView1.Name = "gridView1";
            this.gridView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            this.gridView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView1_ValidateRow);
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            // 
            // FormCarrier
            // 
            this.panel3.Controls.Add(this.gc);
            this.lblTitle.Text = "Carrier 관리";
            this.Name = "FormCarrier";
            this.Text = "FormCarrier";
        }
    }
}
