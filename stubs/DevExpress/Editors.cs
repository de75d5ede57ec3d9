// Stands in for the DevExpress control suite (commercial, not available here), written from its
// callers in Desmear.Schedule: only the types and members the designers and code touch.
// This file: the grid navigator's buttons and click event, the editor validation event, the
// invalid-row modes, the combo box repository item and the xlsx export options.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonType { Append, Remove, EndEdit, CancelEdit, PrevPage }

    public class NavigatorButton
    {
        bool visible = true, enabled = true;
        internal Action<NavigatorButton> Clicked;
        internal Action Changed;

        internal NavigatorButton(NavigatorButtonType type) { ButtonType = type; }

        public NavigatorButtonType ButtonType { get; }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed?.Invoke(); } }

        /// <summary>Clicks the button as the user would: raises the navigator's ButtonClick, then,
        /// unless a handler set Handled, does the button's own work (Remove deletes the focused row).</summary>
        public void PerformClick() => Clicked?.Invoke(this);
    }

    public class NavigatorButtons
    {
        internal NavigatorButtons() { }
        public NavigatorButton Append { get; } = new NavigatorButton(NavigatorButtonType.Append);
        public NavigatorButton Remove { get; } = new NavigatorButton(NavigatorButtonType.Remove);
        public NavigatorButton EndEdit { get; } = new NavigatorButton(NavigatorButtonType.EndEdit);
        public NavigatorButton CancelEdit { get; } = new NavigatorButton(NavigatorButtonType.CancelEdit);
        public NavigatorButton PrevPage { get; } = new NavigatorButton(NavigatorButtonType.PrevPage);
        internal IEnumerable<NavigatorButton> All => new[] { Append, Remove, EndEdit, CancelEdit, PrevPage };
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button) { Button = button; }
        public NavigatorButton Button { get; }
        /// <summary>True stops the button's own work.</summary>
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>What the grid does with a row that ValidateRow rejected. In every mode the row's
    /// edits are reverted (a rejected new row is dropped).</summary>
    public enum ExceptionMode
    {
        /// <summary>Shows ErrorText in a message box (the grid's default).</summary>
        DisplayError,
        /// <summary>Throws an InvalidOperationException carrying ErrorText (from the grid's own
        /// editing it is handed to Application.OnThreadException).</summary>
        ThrowException,
        /// <summary>No dialog; ErrorText stays on the row as its error text.</summary>
        Ignore
    }

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        /// <summary>The value being committed to the cell.</summary>
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(object[] items)
        {
            foreach (var item in items) Add(item);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem { }

    /// <summary>As a column's ColumnEdit, the column becomes a drop-down of Items.</summary>
    public class RepositoryItemComboBox : RepositoryItem
    {
        public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items { get; } = new DevExpress.XtraEditors.Controls.ComboBoxItemCollection();
    }

    public class RepositoryItemCollection : Collection<RepositoryItem> { }
}

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsxExportOptions
    {
        /// <summary>Text writes each cell's display text; Value writes the raw values.</summary>
        public TextExportMode TextExportMode { get; set; } = TextExportMode.Value;
    }
}
