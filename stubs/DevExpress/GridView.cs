// Stands in for the DevExpress control suite (commercial, not available here), written from its
// callers in Desmear.Schedule: only the types and members the designers and code touch.
// This file: the grid's view (GridView), its columns and the row events it raises.
//
// Rows: a row handle is the row's index in the bound list (rows are shown in list order);
// GridControl.NewItemRowHandle stands for a row being added. A row edit runs as in the grid:
// its first cell edit raises EditFormPrepared, each cell value committed raises ValidatingEditor
// (an invalid value is not written), and leaving the row (or UpdateCurrentRow) raises ValidateRow;
// a valid row raises RowUpdated, a rejected one InvalidRowException and its edits are reverted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class InvalidRowExceptionEventArgs : EventArgs
    {
        public InvalidRowExceptionEventArgs(int rowHandle, object row, string errorText)
        {
            RowHandle = rowHandle; Row = row; ErrorText = errorText;
        }
        public int RowHandle { get; }
        public object Row { get; }
        public string ErrorText { get; }
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class OptionsColumnEditForm
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public int VisibleIndex { get; set; }
    }

    public class GridColumn
    {
        RepositoryItem columnEdit;
        internal DevExpress.XtraGrid.Views.Grid.GridView View;

        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        /// <summary>A column is shown when Visible (or given a VisibleIndex of 0 or more), ordered by VisibleIndex.</summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnEditForm OptionsEditForm { get; } = new OptionsColumnEditForm();
        public ColumnSortMode SortMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }

        /// <summary>A RepositoryItemComboBox makes the column a drop-down of its items.</summary>
        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set { columnEdit = value; View?.GridControl?.RebindIfBound(); }
        }

        internal bool IsShown => Visible || VisibleIndex >= 0;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly DevExpress.XtraGrid.Views.Grid.GridView view;
        internal GridColumnCollection(DevExpress.XtraGrid.Views.Grid.GridView view) { this.view = view; }

        /// <summary>The column bound to fieldName (else the one so named), or null.</summary>
        public GridColumn this[string fieldName] =>
            this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
            ?? this.FirstOrDefault(c => string.Equals(c.Name, fieldName, StringComparison.Ordinal));

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Add(c);
            view.GridControl?.RebindIfBound();
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
        }
    }

    /// <summary>Kept only: rows are shown in list order, so that a row handle is a list index.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (var i in infos) Add(i);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridEditingMode { Default, EditForm }
    public enum GridFindPanelLocation { Default, GroupPanel }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowFixedGroups { get; set; } = DefaultBoolean.Default;
        public bool Editable { get; set; } = true;
        public GridEditingMode EditingMode { get; set; }
    }

    /// <summary>Kept only.</summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupPanelColumnsAsSingleRow { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
    }

    /// <summary>Kept only.</summary>
    public class GridOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public GridFindPanelLocation FindPanelLocation { get; set; }
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>The editors of one row edit by field name; a field whose control is disabled
    /// cannot be edited during that row edit.</summary>
    public class BindableControlCollection
    {
        readonly Dictionary<string, Control> controls = new Dictionary<string, Control>(StringComparer.OrdinalIgnoreCase);

        public Control this[string fieldName]
        {
            get
            {
                if (!controls.TryGetValue(fieldName, out var c)) controls[fieldName] = c = new Control { Name = fieldName };
                return c;
            }
        }

        internal bool IsEnabled(string fieldName) => !controls.TryGetValue(fieldName, out var c) || c.Enabled;
    }

    public class EditFormPreparedEventArgs : EventArgs
    {
        public EditFormPreparedEventArgs(int rowHandle, BindableControlCollection controls) { RowHandle = rowHandle; BindableControls = controls; }
        public int RowHandle { get; }
        public BindableControlCollection BindableControls { get; }
    }

    public delegate void EditFormPreparedEventHandler(object sender, EditFormPreparedEventArgs e);

    public class GridView : BaseView
    {
        internal const int InvalidRowHandle = int.MinValue;

        // the row edit in progress
        int editHandle = InvalidRowHandle, editUiRow = -1;
        object editItem;
        bool editDirty;
        Dictionary<PropertyDescriptor, object> snapshot;
        BindableControlCollection editControls;
        int focused;

        public GridView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        /// <summary>Kept only (rows are not grouped).</summary>
        public int GroupCount { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }

        public event RowCellStyleEventHandler RowCellStyle;
        public event EditFormPreparedEventHandler EditFormPrepared;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event ValidateRowEventHandler ValidateRow;
        public event RowObjectEventHandler RowUpdated;
        public event InvalidRowExceptionEventHandler InvalidRowException;

        IList List => GridControl?.DataList;
        bool IsEditing => editHandle != InvalidRowHandle;

        /// <summary>The focused row; setting it leaves (and so commits) the row being edited.</summary>
        public int FocusedRowHandle
        {
            get
            {
                if (IsEditing && editHandle == GridControl.NewItemRowHandle && editUiRow < 0) return editHandle;
                var ui = GridControl?.CurrentRowHandle();
                if (ui.HasValue) return ui.Value;
                var list = List;
                if (list == null || list.Count == 0) return InvalidRowHandle;
                return Math.Max(0, Math.Min(focused, list.Count - 1));
            }
            set
            {
                if (IsEditing && editHandle != value) Commit(false);
                focused = value;
                GridControl?.FocusRow(value);
            }
        }

        /// <summary>The row object of a handle (the pending new row for NewItemRowHandle), or null.</summary>
        public object GetRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle)
                return IsEditing && editHandle == rowHandle ? ResolveEditItem() : null;
            var list = List;
            return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetRow(rowHandle);
            return Property(row, fieldName)?.GetValue(row);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            return DisplayText(GetRowCellValue(rowHandle, column.FieldName));
        }

        /// <summary>Enters a value into a cell as the user does and leaves the cell: the row's edit
        /// starts (EditFormPrepared on its first cell; a row being edited elsewhere is committed
        /// first), a field the user could not edit (read-only column, view not editable, or its
        /// BindableControls entry disabled) is left unchanged, ValidatingEditor is raised and the
        /// value is written (converted to the property's type) only when Valid.
        /// NewItemRowHandle starts a new row (a new item, added to the list when committed).
        /// The row is committed by UpdateCurrentRow or by moving the focus.</summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            object row;
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                if (!(IsEditing && editHandle == rowHandle && editUiRow < 0))
                {
                    if (IsEditing) Commit(false);
                    var item = CreateNewItem();
                    if (item == null) return;
                    BeginEdit(rowHandle, item, -1);
                }
                row = editItem;
            }
            else
            {
                row = GetRow(rowHandle);
                if (row == null) return;
                BeginEdit(rowHandle, row, -1);
            }

            if (!CanEditField(fieldName)) return;
            var pd = Property(row, fieldName);
            if (pd == null || pd.IsReadOnly) return;
            if (!RaiseValidatingEditor(value, out _)) return;
            if (!TryConvert(value, pd.PropertyType, out var converted)) return;
            pd.SetValue(row, converted);
            editDirty = true;
            if (rowHandle != GridControl.NewItemRowHandle) GridControl?.RefreshRow(row, false);
        }

        /// <summary>Commits the row being edited, as leaving it does: ValidateRow, then RowUpdated
        /// (true), or InvalidRowException and the edits reverted (false). True when nothing was edited.</summary>
        public bool UpdateCurrentRow() => Commit(false);

        /// <summary>Writes the shown columns (captions as the header row) of every row to an xlsx file.</summary>
        public void ExportToXlsx(string filePath, XlsxExportOptions options)
        {
            bool asText = options != null && options.TextExportMode == TextExportMode.Text;
            var list = List ?? new object[0];
            var fields = Columns.Count > 0
                ? ShownColumns().Select(c => new KeyValuePair<string, string>(c.FieldName, string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption)).ToList()
                : ListBindingHelper.GetListItemProperties(GridControl?.DataSource).Cast<PropertyDescriptor>()
                    .Select(p => new KeyValuePair<string, string>(p.Name, p.Name)).ToList();

            var table = new DataTable("Sheet1");
            foreach (var f in fields)
            {
                string name = f.Value;
                for (int n = 2; table.Columns.Contains(name); n++) name = f.Value + n;
                table.Columns.Add(name, typeof(object));
            }
            foreach (var row in list)
            {
                var values = fields.Select(f =>
                {
                    var v = Property(row, f.Key)?.GetValue(row);
                    if (asText) return (object)DisplayText(v);
                    return v is Enum ? v.ToString() : v;
                }).ToArray();
                table.Rows.Add(values);
            }
            MiniExcelLibs.MiniExcel.SaveAs(filePath, table, overwriteFile: true);
        }

        // ---- used by GridControl ----

        internal IEnumerable<GridColumn> ShownColumns() =>
            Columns.Where(c => c.IsShown).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex);

        /// <summary>Whether the user may edit the column at all (before any row edit).</summary>
        internal bool CanEditColumn(GridColumn col)
        {
            if (!OptionsBehavior.Editable || !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly) return false;
            if (OptionsBehavior.EditingMode == GridEditingMode.EditForm)
                return col.OptionsEditForm.Visible == DefaultBoolean.True
                    || (col.OptionsEditForm.Visible == DefaultBoolean.Default && col.IsShown);
            return col.IsShown;
        }

        internal bool CanEditField(string fieldName)
        {
            var col = Columns[fieldName];
            if (col == null) return OptionsBehavior.Editable && Columns.Count == 0;
            return CanEditColumn(col) && (editControls == null || editControls.IsEnabled(col.FieldName));
        }

        internal bool CanAddRows(object dataSource) =>
            OptionsBehavior.Editable && OptionsBehavior.AllowAddRows != DefaultBoolean.False
            && dataSource is IBindingList bl && bl.AllowNew;

        internal bool IsEditingUiRow(int uiRow) => IsEditing && editUiRow == uiRow;
        internal bool IsNewUiRow(int uiRow) => IsEditingUiRow(uiRow) && editHandle == GridControl.NewItemRowHandle;

        /// <summary>The new-item row on screen: a new item appended to the list and focused; leaving
        /// it commits it as NewItemRowHandle (or drops it when rejected or left unedited).</summary>
        internal void BeginUiNewRow()
        {
            if (IsEditing) Commit(editUiRow >= 0);
            var list = List;
            var item = CreateNewItem();
            if (item == null || list == null) return;
            list.Add(item);
            int index = list.IndexOf(item);
            BeginEdit(GridControl.NewItemRowHandle, item, index);
            GridControl?.FocusRow(index);
        }

        internal void MarkDirty() => editDirty = true;

        /// <summary>Starts a row edit unless that row is already being edited.</summary>
        internal void BeginEdit(int handle, object item, int uiRow)
        {
            if (IsEditing)
            {
                if (editHandle == handle && editUiRow == uiRow) return;
                Commit(editUiRow >= 0);
            }
            editHandle = handle;
            editItem = item;
            editUiRow = uiRow;
            editDirty = false;
            snapshot = item != null && handle != GridControl.NewItemRowHandle ? Snapshot(item) : null;
            editControls = new BindableControlCollection();
            EditFormPrepared?.Invoke(this, new EditFormPreparedEventArgs(handle, editControls));
        }

        internal bool RaiseValidatingEditor(object value, out string errorText)
        {
            var e = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, e);
            errorText = e.ErrorText;
            return e.Valid;
        }

        internal void RaiseRowCellStyle(RowCellStyleEventArgs e) => RowCellStyle?.Invoke(this, e);
        internal bool HasRowCellStyle => RowCellStyle != null;

        internal void ResetEdit() => ClearEdit();

        /// <summary>The Remove button's own work.</summary>
        internal void DeleteFocusedRow()
        {
            if (OptionsBehavior.AllowDeleteRows == DefaultBoolean.False) return;
            int handle = FocusedRowHandle;
            var list = List;
            if (IsEditing && editHandle == handle)
            {
                var item = editItem;
                bool onScreen = editUiRow >= 0;
                ClearEdit();
                if (handle == GridControl.NewItemRowHandle)
                {
                    if (onScreen && list != null && list.Contains(item)) list.Remove(item);
                    return;
                }
            }
            if (list == null || handle < 0 || handle >= list.Count || list.IsReadOnly || list.IsFixedSize) return;
            list.RemoveAt(handle);
        }

        internal bool Commit(bool fromUi)
        {
            if (!IsEditing) return true;
            int handle = editHandle;
            object row = ResolveEditItem();
            var snap = snapshot;
            bool dirty = editDirty;
            var list = List;
            bool isNew = handle == GridControl.NewItemRowHandle;
            ClearEdit();
            if (row == null || (fromUi && list != null && !list.Contains(row))) return true; // row gone
            if (!dirty)
            {
                // a new row left unedited is dropped
                if (isNew && fromUi) GridControl?.RunLater(() => { if (list.Contains(row)) list.Remove(row); });
                return true;
            }

            var v = new ValidateRowEventArgs(handle, row);
            try { ValidateRow?.Invoke(this, v); }
            catch (Exception)
            {
                if (!isNew) { Restore(row, snap); GridControl?.RefreshRow(row, fromUi); }
                throw;
            }
            if (v.Valid)
            {
                if (isNew && !fromUi) list?.Add(row);
                GridControl?.SetRowError(row, null);
                RowUpdated?.Invoke(this, new RowObjectEventArgs(handle, row));
                if (!isNew) GridControl?.RefreshRow(row, fromUi);
                return true;
            }

            var ie = new InvalidRowExceptionEventArgs(handle, row, v.ErrorText);
            InvalidRowException?.Invoke(this, ie);
            if (isNew)
            {
                if (fromUi && list != null) GridControl?.RunLater(() => { if (list.Contains(row)) list.Remove(row); });
            }
            else
            {
                Restore(row, snap);
                GridControl?.RefreshRow(row, fromUi);
            }
            string text = string.IsNullOrEmpty(ie.ErrorText) ? "Invalid row" : ie.ErrorText;
            switch (ie.ExceptionMode)
            {
                case ExceptionMode.DisplayError:
                    if (fromUi) GridControl?.RunLater(() => MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error));
                    else MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case ExceptionMode.Ignore:
                    if (isNew) break;
                    if (fromUi) GridControl?.RunLater(() => GridControl?.SetRowError(row, text));
                    else GridControl?.SetRowError(row, text);
                    break;
                case ExceptionMode.ThrowException:
                    var ex = new InvalidOperationException(text);
                    // from the grid's own editing the exception goes where an unhandled UI exception goes
                    if (fromUi && GridControl != null) GridControl.RunLater(() => Application.OnThreadException(ex));
                    else throw ex;
                    break;
            }
            return false;
        }

        // ---- helpers ----

        void ClearEdit()
        {
            editHandle = InvalidRowHandle;
            editUiRow = -1;
            editItem = null;
            editDirty = false;
            snapshot = null;
            editControls = null;
        }

        object ResolveEditItem() => editItem;

        object CreateNewItem()
        {
            var ds = GridControl?.DataSource;
            if (!CanAddRows(ds)) return null;
            var type = ListBindingHelper.GetListItemType(ds);
            try { return type == null ? null : Activator.CreateInstance(type); }
            catch (MissingMethodException) { return null; }
        }

        static PropertyDescriptor Property(object row, string fieldName) =>
            row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row).Find(fieldName, true);

        static Dictionary<PropertyDescriptor, object> Snapshot(object row)
        {
            var values = new Dictionary<PropertyDescriptor, object>();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(row))
            {
                if (pd.IsReadOnly) continue;
                try { values[pd] = pd.GetValue(row); } catch (Exception) { }
            }
            return values;
        }

        static void Restore(object row, Dictionary<PropertyDescriptor, object> values)
        {
            if (values == null) return;
            foreach (var kv in values)
            {
                try { kv.Key.SetValue(row, kv.Value); } catch (Exception) { }
            }
        }

        internal static string DisplayText(object value) =>
            value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);

        static bool TryConvert(object value, Type type, out object result)
        {
            var under = Nullable.GetUnderlyingType(type) ?? type;
            result = null;
            if (value == null || (value is string s && s.Length == 0 && under != typeof(string)))
                return !type.IsValueType || under != type;
            if (under.IsInstanceOfType(value)) { result = value; return true; }
            try
            {
                var conv = TypeDescriptor.GetConverter(under);
                result = conv.CanConvertFrom(value.GetType())
                    ? conv.ConvertFrom(null, CultureInfo.CurrentCulture, value)
                    : Convert.ChangeType(value, under, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception) { return false; }
        }
    }
}
