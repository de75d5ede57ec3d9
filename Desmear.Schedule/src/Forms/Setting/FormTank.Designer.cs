namespace Desmear.Schedule.Forms.Setting
{
    partial class FormTank
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gc = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridUsed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridDripUsed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridDripWaitTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridGroupNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTankNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridSubSeq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLeanCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridExtraTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelBodyOuter.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelTopOuter.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gc);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lblTitle.Text = "Tank 관리";
            // 
            // gc
            // 
            this.gc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc.EmbeddedNavigator.Buttons.Append.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.Remove.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gc.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gc_EmbeddedNavigator_ButtonClick);
            this.gc.Location = new System.Drawing.Point(0, 0);
            this.gc.MainView = this.gridView1;
            this.gc.Name = "gc";
            this.gc.Size = new System.Drawing.Size(940, 519);
            this.gc.TabIndex = 1;
            this.gc.UseEmbeddedNavigator = true;
            this.gc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridID,
            this.gridType,
            this.gridUsed,
            this.gridState,
            this.gridStatus,
            this.gridDripUsed,
            this.gridDripWaitTime,
            this.gridGroupNo,
            this.gridTankNo,
            this.gridSubSeq,
            this.gridEndTime,
            this.gridLeanCount,
            this.gridExtraTime});
            this.gridView1.GridControl = this.gc;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridTankNo, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.EditFormPrepared += new DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventHandler(this.gridView1_EditFormPrepared);
            this.gridView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            this.gridView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView1_ValidateRow);
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // gridID
            // 
            this.gridID.Caption = "ID";
            this.gridID.FieldName = "ID";
            this.gridID.Name = "gridID";
            this.gridID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridID.Visible = true;
            this.gridID.VisibleIndex = 0;
            // 
            // gridType
            // 
            this.gridType.Caption = "Type";
            this.gridType.FieldName = "Type";
            this.gridType.Name = "gridType";
            this.gridType.OptionsColumn.ReadOnly = true;
            this.gridType.Visible = true;
            this.gridType.VisibleIndex = 1;
            // 
            // gridUsed
            // 
            this.gridUsed.Caption = "Used";
            this.gridUsed.FieldName = "Used";
            this.gridUsed.Name = "gridUsed";
            this.gridUsed.OptionsColumn.ReadOnly = true;
            this.gridUsed.Visible = true;
            this.gridUsed.VisibleIndex = 2;
            // 
            // gridState
            // 
            this.gridState.Caption = "State";
            this.gridState.FieldName = "State";
            this.gridState.Name = "gridState";
            this.gridState.OptionsColumn.ReadOnly = true;
            this.gridState.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridState.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridState.Visible = true;
            this.gridState.VisibleIndex = 3;
            // 
            // gridStatus
            // 
            this.gridStatus.Caption = "Status";
            this.gridStatus.FieldName = "Status";
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.OptionsColumn.ReadOnly = true;
            this.gridStatus.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridStatus.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridStatus.Visible = true;
            this.gridStatus.VisibleIndex = 4;
            // 
            // gridDripUsed
            // 
            this.gridDripUsed.Caption = "DripUsed";
            this.gridDripUsed.FieldName = "DripUsed";
            this.gridDripUsed.Name = "gridDripUsed";
            this.gridDripUsed.Visible = true;
            this.gridDripUsed.VisibleIndex = 5;
            // 
            // gridDripWaitTime
            // 
            this.gridDripWaitTime.Caption = "DripWaitTime";
            this.gridDripWaitTime.FieldName = "DripWaitTime";
            this.gridDripWaitTime.Name = "gridDripWaitTime";
            this.gridDripWaitTime.Visible = true;
            this.gridDripWaitTime.VisibleIndex = 6;
            // 
            // gridGroupNo
            // 
            this.gridGroupNo.Caption = "GroupNo";
            this.gridGroupNo.FieldName = "GroupNo";
            this.gridGroupNo.Name = "gridGroupNo";
            this.gridGroupNo.OptionsColumn.ReadOnly = true;
            this.gridGroupNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridGroupNo.Visible = true;
            this.gridGroupNo.VisibleIndex = 7;
            // 
            // gridTankNo
            // 
            this.gridTankNo.Caption = "TankNo";
            this.gridTankNo.FieldName = "TankNo";
            this.gridTankNo.Name = "gridTankNo";
            this.gridTankNo.OptionsColumn.ReadOnly = true;
            this.gridTankNo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridTankNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridTankNo.Visible = true;
            this.gridTankNo.VisibleIndex = 8;
            // 
            // gridSubSeq
            // 
            this.gridSubSeq.Caption = "SubSeq";
            this.gridSubSeq.FieldName = "SubSeq";
            this.gridSubSeq.Name = "gridSubSeq";
            this.gridSubSeq.OptionsColumn.ReadOnly = true;
            this.gridSubSeq.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridSubSeq.Visible = true;
            this.gridSubSeq.VisibleIndex = 9;
            // 
            // gridEndTime
            // 
            this.gridEndTime.Caption = "EndTime";
            this.gridEndTime.FieldName = "EndTime";
            this.gridEndTime.Name = "gridEndTime";
            this.gridEndTime.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridEndTime.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
            this.gridEndTime.Visible = true;
            this.gridEndTime.VisibleIndex = 10;
            // 
            // gridLeanCount
            // 
            this.gridLeanCount.Caption = "LeanCount";
            this.gridLeanCount.FieldName = "LeanCount";
            this.gridLeanCount.Name = "gridLeanCount";
            this.gridLeanCount.Visible = true;
            this.gridLeanCount.VisibleIndex = 11;
            // 
            // gridExtraTime
            // 
            this.gridExtraTime.Caption = "ExtraTime";
            this.gridExtraTime.FieldName = "ExtraTime";
            this.gridExtraTime.Name = "gridExtraTime";
            this.gridExtraTime.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridExtraTime.Visible = true;
            this.gridExtraTime.VisibleIndex = 12;
            // 
            // FormTank
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 595);
            this.Name = "FormTank";
            this.Text = "FormTank";
            this.panelBodyOuter.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelTopOuter.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridID;
        private DevExpress.XtraGrid.Columns.GridColumn gridType;
        private DevExpress.XtraGrid.Columns.GridColumn gridState;
        private DevExpress.XtraGrid.Columns.GridColumn gridStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridDripUsed;
        private DevExpress.XtraGrid.Columns.GridColumn gridGroupNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridTankNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridSubSeq;
        private DevExpress.XtraGrid.Columns.GridColumn gridEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridDripWaitTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridLeanCount;
        private DevExpress.XtraGrid.Columns.GridColumn gridUsed;
        private DevExpress.XtraGrid.Columns.GridColumn gridExtraTime;
    }
}
