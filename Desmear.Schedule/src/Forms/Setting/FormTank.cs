/*
 * Lets the user view and edit tank records in a grid backed by `sql.Tank`. `Init` reloads every
 * record into a fresh `BindingList` when the form loads and whenever it becomes visible. Edits go
 * through the grid's edit form: `ValidatingEditor` rejects empty cell values and `ValidateRow`
 * checks the row before `RowUpdated` writes it with `AddN` or `ChgN`. The navigator's Remove
 * button deletes through `DelK` after a Yes/No prompt, then reloads.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Floware.LINQ;
using Floware.SQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Desmear.Schedule.Forms.Setting
{
    public partial class FormTank : FormContentBase
    {
        public FormTank()
        {
            InitializeComponent();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Init();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Reloads on every show, so records changed elsewhere while the form was hidden appear
            // again.
            if (!Visible) return;
            Init();
        }

        private void Init()
        {
            try
            {
                // `BeginUpdate` is paired with `EndUpdate` in the finally block, so grid painting
                // resumes even when loading throws.
                gc.BeginUpdate();

                // On the first load `DataSource` is still null; later calls empty the previous
                // list before it is replaced.
                if (gc.DataSource != null)
                {
                    var b = (BindingList<Fw.MODEL.Tank>)gc.DataSource;
                    b.Clear();
                    b = null;
                }

                // The rows are copied into a `BindingList` so the grid can add rows to it and
                // reflect changes.
                List<Fw.MODEL.Tank> itemSources = sql.Tank.All;

                var bind = new BindingList<Fw.MODEL.Tank>();

                itemSources.FwEach(x => bind.Add(x));

                gc.DataSource = bind;

            }
            catch (Exception ex)
            {
                // A failed load is only logged, and the grid keeps whatever it had bound.
                FormEvent.logger.E(ex);
            }
            finally
            {
                gc.EndUpdate();
            }
        }

        private void gc_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            // Only Remove is handled here; other navigator buttons keep their default behaviour.
            if (e.Button.ButtonType == NavigatorButtonType.Remove)
            {
                int rowhandle = gridView1.FocusedRowHandle;
                object id = gridView1.GetRowCellValue(rowhandle, "ID");
             
			    var result = MessageBox.Show(id?.ToString() + " Delete?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    // Setting `Handled` stops the grid from removing the row itself when the user
                    // declines.
                    e.Handled = true;
                    return;
                }

                sql.Tank.DelK(id.ToString());
                // The row is deleted in storage and the grid is rebuilt from storage, rather than
                // removing the row from the bound list.
                Init();
                e.Handled = true;                
            }
        }

        private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            var newRow = (Fw.MODEL.Tank)e.Row;

            // A row edited in the new-item row is inserted; any other row is sent as a change.
            if(e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle &&
                newRow != null)
            {
                sql.Tank.AddN(newRow);
                return;
            }

            sql.Tank.ChgN(newRow);            
        }

        private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var newRow = (Fw.MODEL.Tank)e.Row;
            bool existTank, existSub;
            
            // ID checks apply only to new rows, because `EditFormPrepared` disables the ID editor
            // for existing rows.
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle &&
                newRow != null)
            {
                if (string.IsNullOrEmpty(newRow.ID))
                {
                    e.Valid = false;
                    e.ErrorText = "Tank ID Not Exist";
                    return;
                }

                if (sql.Tank.HasK(newRow.ID))
                {
                    e.Valid = false;
                    e.ErrorText = "Unit ID Exist";
                    return;
                }
            }

            // This check runs for both new and edited rows; an edited row's own stored record is
            // left out.
            existTank = sql.Tank.All.Any(x => x.TankNo == newRow.TankNo && x.ID != newRow.ID);

            if (existTank)
            {
                var result = MessageBox.Show($"Tank={newRow.TankNo} Exist, Save?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    e.Valid = false;
                    e.ErrorText = "TankNo Exist";
                    return;
                }
            }

            // Warns about a duplicate of the `TankNo` and `SubSeq` pair separately, so one save
            // can prompt twice.
            existSub = sql.Tank.All.Any(x => x.TankNo == newRow.TankNo && x.SubSeq == newRow.SubSeq && x.ID != newRow.ID);

            if(existSub)
            {
                var result = MessageBox.Show($"Tank={newRow.TankNo}, SubSeq={newRow.SubSeq} Exist, Save?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    e.Valid = false;
                    e.ErrorText = "SubSeq Exist";
                    return;
                }
            }

            e.Valid = true;
        }

        private void gridView1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Applies to every edited cell, so no column can be saved blank.
            if (e.Value == null || e.Value.ToString().FwEmpty())
            {
                e.ErrorText = "Empty not allow";
                e.Valid = false;
                return;
            }
        }

        private void gridView1_EditFormPrepared(object sender, EditFormPreparedEventArgs e)
        {           
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                // The ID editor is enabled only when creating a row, which keeps an existing
                // record's ID unchanged.
                e.BindableControls[nameof(Fw.MODEL.Tank.ID)].Enabled = true;
            }
            else
            {
                e.BindableControls[nameof(Fw.MODEL.Tank.ID)].Enabled = false;
            }
        }
        
        private void gridView1_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // The grid shows no message box of its own for a rejected row; only the `ErrorText`
            // set in validation appears.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
        }
    }
}
