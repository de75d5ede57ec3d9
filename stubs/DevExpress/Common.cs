// Stands in for the DevExpress control suite (commercial, not available here), written from its
// callers in Desmear.Schedule: only the types and members the designers and code touch.
// This file: DevExpress.Utils, DevExpress.Utils.Behaviors and DevExpress.Data.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>A three-state flag; Default leaves the choice to the control.</summary>
    public enum DefaultBoolean { Default, True, False }

    /// <summary>Appearance handed to style events; an empty colour keeps the grid's own.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; } = Color.Empty;
    }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Placed by FormProc's designer; holds no behaviour here.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container) { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending }

    /// <summary>Kept on the column only; every column here is bound to its FieldName.</summary>
    public enum UnboundColumnType { Bound, String, Integer, DateTime }
}
