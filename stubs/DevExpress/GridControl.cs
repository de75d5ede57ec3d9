// Stands in for the DevExpress control suite (commercial, not available here), written from its
// callers in Desmear.Schedule: only the types and members the designers and code touch.
// This file: GridControl, a user control hosting a DataGridView bound to DataSource (columns from
// the main view's GridColumn.FieldName; generated from the item's properties when the view
// declares none), with a navigator strip holding a Remove button.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Kept on the column only.</summary>
    public enum ColumnSortMode { Default, Value }

    public class BaseViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (var v in views) Add(v);
        }
    }

    public class GridControlNavigator
    {
        readonly GridControl owner;

        internal GridControlNavigator(GridControl owner)
        {
            this.owner = owner;
            foreach (var b in Buttons.All)
            {
                b.Clicked = Click;
                b.Changed = owner.UpdateNavigator;
            }
        }

        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public event NavigatorButtonClickEventHandler ButtonClick;

        void Click(NavigatorButton button)
        {
            var e = new NavigatorButtonClickEventArgs(button);
            ButtonClick?.Invoke(this, e);
            if (!e.Handled && button.ButtonType == NavigatorButtonType.Remove) owner.View?.DeleteFocusedRow();
        }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>The handle of the row being added.</summary>
        public const int NewItemRowHandle = -2147483647;

        readonly DataGridView grid;
        readonly Panel navigatorPanel;
        readonly Button removeButton, addButton;
        object dataSource;
        BaseView mainView;
        bool useEmbeddedNavigator, binding;
        int updateCount;

        public GridControl()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                MultiSelect = false,
                AllowUserToDeleteRows = false,
                BackgroundColor = SystemColors.Window,
            };
            removeButton = new Button { Text = "Remove", Dock = DockStyle.Left, Width = 72, FlatStyle = FlatStyle.Flat };
            // The new-item row: Mono's DataGridView cannot add rows to a bound list itself, so this
            // button appends a new item that is edited and committed as the grid's new row.
            addButton = new Button { Text = "Add row", Dock = DockStyle.Left, Width = 72, FlatStyle = FlatStyle.Flat, Visible = false };
            // The strip shows only Remove (when UseEmbeddedNavigator is on and that button's
            // Visible is true) and the Add row button, which appears whenever the view can add
            // rows, even with UseEmbeddedNavigator off; DevExpress's embedded navigator is shown
            // only through UseEmbeddedNavigator and also carries record navigation and the other
            // edit buttons.
            navigatorPanel = new Panel { Dock = DockStyle.Bottom, Height = 26, Visible = false };
            navigatorPanel.Controls.Add(removeButton);
            navigatorPanel.Controls.Add(addButton);
            Controls.Add(grid);
            Controls.Add(navigatorPanel);

            EmbeddedNavigator = new GridControlNavigator(this);
            removeButton.Click += (s, e) => EmbeddedNavigator.Buttons.Remove.PerformClick();
            addButton.Click += (s, e) => View?.BeginUiNewRow();

            grid.CellBeginEdit += Grid_CellBeginEdit;
            grid.CellValidating += Grid_CellValidating;
            grid.CellValueChanged += Grid_CellValueChanged;
            // Mono's DataGridView raises RowLeave (not RowValidating) when the current row changes;
            // the row is committed once the grid has finished moving (and pushed the cell value).
            grid.RowValidating += (s, e) => CommitUiRowLater(e.RowIndex);
            grid.RowLeave += (s, e) => CommitUiRowLater(e.RowIndex);
            grid.Leave += (s, e) => { if (grid.CurrentCell != null) CommitUiRowLater(grid.CurrentCell.RowIndex); };
            grid.CellFormatting += Grid_CellFormatting;
            grid.CurrentCellChanged += (s, e) => { if (View != null && View.HasRowCellStyle) grid.Invalidate(); };
            grid.DataError += (s, e) =>
            {
                e.ThrowException = false;
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < grid.Rows.Count)
                    grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = e.Exception?.Message ?? "Invalid value";
            };
        }

        /// <summary>The DataGridView that shows and edits the rows.</summary>
        public DataGridView Grid => grid;

        public GridControlNavigator EmbeddedNavigator { get; }
        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public bool UseEmbeddedNavigator
        {
            get => useEmbeddedNavigator;
            set { useEmbeddedNavigator = value; UpdateNavigator(); }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null && value.GridControl == null) value.GridControl = this;
                RebindIfBound();
            }
        }

        /// <summary>A BindingSource, a BindingList&lt;T&gt; or a List&lt;T&gt;.</summary>
        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; Rebind(); }
        }

        /// <summary>
        /// BeginUpdate here only counts calls: the DataGridView keeps repainting and following the
        /// bound list in between, and EndUpdate just invalidates once when the count falls back to
        /// zero; DevExpress's BeginUpdate stops visual updates of the grid until the matching
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0) grid.Invalidate();
        }

        /// <summary>Builds the columns and binds the rows now.</summary>
        public void ForceInitialize() => Rebind();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => RebindIfBound();

        // ---- used by the view ----

        internal GridView View => mainView as GridView;

        internal IList DataList => dataSource as IList ?? (dataSource as IListSource)?.GetList();

        internal void RebindIfBound()
        {
            if (dataSource != null) Rebind();
        }

        internal void UpdateNavigator()
        {
            var remove = EmbeddedNavigator?.Buttons.Remove;
            if (remove == null) return;
            bool showRemove = useEmbeddedNavigator && remove.Visible;
            bool showAdd = View != null && View.CanAddRows(dataSource);
            removeButton.Visible = showRemove;
            removeButton.Enabled = remove.Enabled;
            addButton.Visible = showAdd;
            navigatorPanel.Visible = showRemove || showAdd;
        }

        internal int? CurrentRowHandle()
        {
            var cell = grid.CurrentCell;
            if (cell == null || cell.RowIndex < 0 || cell.RowIndex >= grid.Rows.Count) return null;
            return View != null && View.IsNewUiRow(cell.RowIndex) ? NewItemRowHandle : cell.RowIndex;
        }

        internal void FocusRow(int handle)
        {
            if (handle < 0 || handle >= grid.Rows.Count) return;
            foreach (DataGridViewCell cell in grid.Rows[handle].Cells)
            {
                if (!cell.Visible) continue;
                try { grid.CurrentCell = cell; } catch (InvalidOperationException) { }
                break;
            }
        }


        /// <summary>Shows the row's current values again (ResetItem on the bound list).</summary>
        internal void RefreshRow(object row, bool later)
        {
            var list = DataList;
            int index = list?.IndexOf(row) ?? -1;
            if (index < 0) return;
            Action refresh = () =>
            {
                var reset = dataSource.GetType().GetMethod("ResetItem", new[] { typeof(int) });
                if (reset != null && index < list.Count) reset.Invoke(dataSource, new object[] { index });
                else grid.Invalidate();
            };
            if (later) RunLater(refresh); else refresh();
        }

        internal void SetRowError(object row, string text)
        {
            int index = DataList?.IndexOf(row) ?? -1;
            if (index >= 0 && index < grid.Rows.Count) grid.Rows[index].ErrorText = text ?? string.Empty;
        }

        /// <summary>Runs after the DataGridView's own event handling (posted to the UI thread).</summary>
        internal void RunLater(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action); else action();
        }

        // ---- binding ----

        void Rebind()
        {
            var view = View;
            view?.ResetEdit();
            binding = true;
            try
            {
                grid.DataSource = null;
                grid.Columns.Clear();
                if (dataSource == null) return;

                bool declared = view != null && view.Columns.Count > 0;
                grid.AutoGenerateColumns = !declared;
                if (declared)
                {
                    var props = ListBindingHelper.GetListItemProperties(dataSource);
                    foreach (var col in view.ShownColumns())
                        grid.Columns.Add(MakeColumn(view, col, props.Find(col.FieldName, true)));
                }
                bool editable = view == null || view.OptionsBehavior.Editable;
                grid.ReadOnly = !editable;
                grid.AllowUserToAddRows = false;
                grid.DataSource = dataSource;
            }
            finally
            {
                binding = false;
                UpdateNavigator();
            }
        }

        DataGridViewColumn MakeColumn(GridView view, GridColumn col, PropertyDescriptor pd)
        {
            DataGridViewColumn dc;
            if (col.ColumnEdit is RepositoryItemComboBox combo)
            {
                var cc = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton };
                foreach (var item in combo.Items)
                    if (item != null && !cc.Items.Contains(item)) cc.Items.Add(item);
                // values already in the rows stay valid choices
                var list = DataList;
                if (pd != null && list != null)
                    foreach (var row in list)
                    {
                        var v = pd.GetValue(row);
                        if (v != null && !cc.Items.Contains(v)) cc.Items.Add(v);
                    }
                dc = cc;
            }
            else if (pd != null && (pd.PropertyType == typeof(bool) || pd.PropertyType == typeof(bool?)))
                dc = new DataGridViewCheckBoxColumn();
            else
                dc = new DataGridViewTextBoxColumn();

            dc.DataPropertyName = col.FieldName;
            dc.HeaderText = string.IsNullOrEmpty(col.Caption) ? col.FieldName : col.Caption;
            dc.Name = string.IsNullOrEmpty(col.Name) ? col.FieldName : col.Name;
            dc.Tag = col;
            dc.ReadOnly = pd == null || pd.IsReadOnly || !view.CanEditColumn(col);
            dc.SortMode = DataGridViewColumnSortMode.NotSortable; // rows stay in list order: handle = list index
            return dc;
        }

        // ---- the DataGridView's own editing, mapped onto the view's row edit ----

        void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var view = View;
            var list = DataList;
            if (view == null || binding || list == null || e.RowIndex >= list.Count) return;
            if (!view.IsEditingUiRow(e.RowIndex)) view.BeginEdit(e.RowIndex, list[e.RowIndex], e.RowIndex);
            if (grid.Columns[e.ColumnIndex].Tag is GridColumn col && !view.CanEditField(col.FieldName)) e.Cancel = true;
        }

        void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var view = View;
            if (view == null || binding || !grid.IsCurrentCellInEditMode || !view.IsEditingUiRow(e.RowIndex)) return;
            var cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (Equals(Convert.ToString(e.FormattedValue), Convert.ToString(cell.FormattedValue))) return; // unchanged
            if (view.RaiseValidatingEditor(e.FormattedValue, out var error)) cell.ErrorText = string.Empty;
            else
            {
                cell.ErrorText = string.IsNullOrEmpty(error) ? "Invalid value" : error;
                e.Cancel = true;
            }
        }

        void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var view = View;
            if (view != null && !binding && view.IsEditingUiRow(e.RowIndex)) view.MarkDirty();
        }

        void CommitUiRowLater(int rowIndex)
        {
            if (binding) return;
            RunLater(() =>
            {
                var view = View;
                if (view == null || !view.IsEditingUiRow(rowIndex)) return;
                var cell = grid.CurrentCell;
                if (cell != null && cell.RowIndex == rowIndex && grid.ContainsFocus) return; // still on the row
                view.Commit(true);
            });
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var view = View;
            var list = DataList;
            if (view == null || !view.HasRowCellStyle || list == null || e.RowIndex < 0 || e.RowIndex >= list.Count) return;
            var args = new RowCellStyleEventArgs(e.RowIndex, grid.Columns[e.ColumnIndex].Tag as GridColumn);
            view.RaiseRowCellStyle(args);
            if (!args.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = args.Appearance.BackColor;
        }
    }
}
