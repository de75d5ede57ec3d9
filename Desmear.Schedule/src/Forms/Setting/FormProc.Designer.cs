namespace Desmear.Schedule.Forms.Setting
{
    partial class FormProc
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cboRecipe = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnJudge = new System.Windows.Forms.Button();
            this.txtToRecipe = new System.Windows.Forms.TextBox();
            this.cboGroup = new System.Windows.Forms.ComboBox();
            this.cboToGroup = new System.Windows.Forms.ComboBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.gridSeqNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTankGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridBounds = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridParamName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridRcpID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridGroupID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLimit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridMto1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridMto2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridMto3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc = new DevExpress.XtraGrid.GridControl();
            this.grpHeader = new DevExpress.XtraEditors.GroupControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.panelBodyOuter.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelTopOuter.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHeader)).BeginInit();
            this.grpHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBodyOuter
            // 
            this.panelBodyOuter.Size = new System.Drawing.Size(1271, 526);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gc);
            this.panel3.Controls.Add(this.grpHeader);
            this.panel3.Size = new System.Drawing.Size(1263, 521);
            // 
            // panelTopOuter
            // 
            this.panelTopOuter.Size = new System.Drawing.Size(1271, 69);
            // 
            // pnlTop
            // 
            this.pnlTop.Size = new System.Drawing.Size(1263, 64);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lblTitle.Text = "Process 관리";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(1246, 5);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1251, 5);
            // 
            // cboRecipe
            // 
            this.cboRecipe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRecipe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecipe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboRecipe.FormattingEnabled = true;
            this.cboRecipe.Location = new System.Drawing.Point(183, 4);
            this.cboRecipe.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.cboRecipe.Name = "cboRecipe";
            this.cboRecipe.Size = new System.Drawing.Size(174, 22);
            this.cboRecipe.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(363, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "▶";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDel
            // 
            this.btnDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Location = new System.Drawing.Point(753, 4);
            this.btnDel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(94, 22);
            this.btnDel.TabIndex = 0;
            this.btnDel.Text = "삭제";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Location = new System.Drawing.Point(853, 4);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(94, 22);
            this.btnCopy.TabIndex = 0;
            this.btnCopy.Text = "복사";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 11;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.btnAdd, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnJudge, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCopy, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDel, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtToRecipe, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboRecipe, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboGroup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboToGroup, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExport, 9, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1257, 30);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Location = new System.Drawing.Point(1053, 4);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(94, 22);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "추가";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnJudge
            // 
            this.btnJudge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnJudge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnJudge.Location = new System.Drawing.Point(953, 4);
            this.btnJudge.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnJudge.Name = "btnJudge";
            this.btnJudge.Size = new System.Drawing.Size(94, 22);
            this.btnJudge.TabIndex = 4;
            this.btnJudge.Text = "검증";
            this.btnJudge.UseVisualStyleBackColor = true;
            this.btnJudge.Click += new System.EventHandler(this.btnJudge_Click);
            // 
            // txtToRecipe
            // 
            this.txtToRecipe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtToRecipe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToRecipe.Location = new System.Drawing.Point(573, 5);
            this.txtToRecipe.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.txtToRecipe.Name = "txtToRecipe";
            this.txtToRecipe.Size = new System.Drawing.Size(174, 22);
            this.txtToRecipe.TabIndex = 3;
            // 
            // cboGroup
            // 
            this.cboGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboGroup.FormattingEnabled = true;
            this.cboGroup.Location = new System.Drawing.Point(3, 4);
            this.cboGroup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new System.Drawing.Size(174, 22);
            this.cboGroup.TabIndex = 1;
            this.cboGroup.SelectedIndexChanged += new System.EventHandler(this.cboGroup_SelectedIndexChanged);
            // 
            // cboToGroup
            // 
            this.cboToGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboToGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboToGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboToGroup.FormattingEnabled = true;
            this.cboToGroup.Location = new System.Drawing.Point(393, 4);
            this.cboToGroup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.cboToGroup.Name = "cboToGroup";
            this.cboToGroup.Size = new System.Drawing.Size(174, 22);
            this.cboToGroup.TabIndex = 1;
            // 
            // btnExport
            // 
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Location = new System.Drawing.Point(1153, 4);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(94, 22);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "Export";
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // gridSeqNo
            // 
            this.gridSeqNo.Caption = "SeqNo";
            this.gridSeqNo.FieldName = "SeqNo";
            this.gridSeqNo.Name = "gridSeqNo";
            this.gridSeqNo.OptionsColumn.AllowEdit = false;
            this.gridSeqNo.OptionsColumn.ReadOnly = true;
            this.gridSeqNo.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridSeqNo.OptionsEditForm.VisibleIndex = 10;
            this.gridSeqNo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridSeqNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridSeqNo.Visible = true;
            this.gridSeqNo.VisibleIndex = 5;
            // 
            // gridTankGroup
            // 
            this.gridTankGroup.Caption = "TankGroup";
            this.gridTankGroup.FieldName = "TankGroup";
            this.gridTankGroup.Name = "gridTankGroup";
            this.gridTankGroup.OptionsColumn.AllowEdit = false;
            this.gridTankGroup.OptionsColumn.ReadOnly = true;
            this.gridTankGroup.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridTankGroup.OptionsEditForm.VisibleIndex = 9;
            this.gridTankGroup.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridTankGroup.Visible = true;
            this.gridTankGroup.VisibleIndex = 4;
            // 
            // gridValue
            // 
            this.gridValue.Caption = "Value";
            this.gridValue.FieldName = "Value";
            this.gridValue.Name = "gridValue";
            this.gridValue.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridValue.OptionsEditForm.VisibleIndex = 3;
            this.gridValue.Visible = true;
            this.gridValue.VisibleIndex = 1;
            // 
            // gridBounds
            // 
            this.gridBounds.Caption = "Range(±)";
            this.gridBounds.FieldName = "Bounds";
            this.gridBounds.Name = "gridBounds";
            this.gridBounds.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridBounds.OptionsEditForm.VisibleIndex = 5;
            this.gridBounds.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridBounds.Visible = true;
            this.gridBounds.VisibleIndex = 3;
            // 
            // gridParamName
            // 
            this.gridParamName.Caption = "ParamName";
            this.gridParamName.FieldName = "RcpName";
            this.gridParamName.Name = "gridParamName";
            this.gridParamName.OptionsColumn.AllowEdit = false;
            this.gridParamName.OptionsColumn.ReadOnly = true;
            this.gridParamName.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridParamName.OptionsEditForm.VisibleIndex = 2;
            this.gridParamName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridParamName.Visible = true;
            this.gridParamName.VisibleIndex = 0;
            // 
            // gridRcpID
            // 
            this.gridRcpID.Caption = "RcpID";
            this.gridRcpID.FieldName = "RcpID";
            this.gridRcpID.Name = "gridRcpID";
            this.gridRcpID.OptionsColumn.AllowEdit = false;
            this.gridRcpID.OptionsColumn.ReadOnly = true;
            this.gridRcpID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridRcpID.OptionsEditForm.VisibleIndex = 1;
            this.gridRcpID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridRcpID.Visible = true;
            this.gridRcpID.VisibleIndex = 4;
            // 
            // gridID
            // 
            this.gridID.Caption = "ID";
            this.gridID.FieldName = "ID";
            this.gridID.Name = "gridID";
            this.gridID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridID.OptionsEditForm.VisibleIndex = -1;
            this.gridID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridID,
            this.gridGroupID,
            this.gridRcpID,
            this.gridParamName,
            this.gridValue,
            this.gridLimit,
            this.gridBounds,
            this.gridMto1,
            this.gridMto2,
            this.gridMto3,
            this.gridTankGroup,
            this.gridSeqNo});
            this.gridView1.CustomizationFormBounds = new System.Drawing.Rectangle(1057, 358, 264, 282);
            this.gridView1.GridControl = this.gc;
            this.gridView1.GroupCount = 2;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.gridView1.OptionsFind.AlwaysVisible = true;
            this.gridView1.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
            this.gridView1.OptionsView.ShowGroupPanelColumnsAsSingleRow = true;
            this.gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridGroupID, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridRcpID, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridSeqNo, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.EditFormPrepared += new DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventHandler(this.gridView1_EditFormPrepared);
            this.gridView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            this.gridView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView1_ValidateRow);
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // gridGroupID
            // 
            this.gridGroupID.Caption = "GroupID";
            this.gridGroupID.FieldName = "GroupID";
            this.gridGroupID.Name = "gridGroupID";
            this.gridGroupID.OptionsColumn.AllowEdit = false;
            this.gridGroupID.OptionsColumn.ReadOnly = true;
            this.gridGroupID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridGroupID.Visible = true;
            this.gridGroupID.VisibleIndex = 0;
            // 
            // gridLimit
            // 
            this.gridLimit.Caption = "Limit";
            this.gridLimit.FieldName = "Limit";
            this.gridLimit.Name = "gridLimit";
            this.gridLimit.OptionsColumn.AllowEdit = false;
            this.gridLimit.OptionsColumn.ReadOnly = true;
            this.gridLimit.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridLimit.OptionsEditForm.VisibleIndex = 4;
            this.gridLimit.Visible = true;
            this.gridLimit.VisibleIndex = 2;
            // 
            // gridMto1
            // 
            this.gridMto1.Caption = "MTO1";
            this.gridMto1.FieldName = "Mto1";
            this.gridMto1.Name = "gridMto1";
            this.gridMto1.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridMto1.OptionsEditForm.VisibleIndex = 6;
            // 
            // gridMto2
            // 
            this.gridMto2.Caption = "MTO2";
            this.gridMto2.FieldName = "Mto2";
            this.gridMto2.Name = "gridMto2";
            this.gridMto2.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridMto2.OptionsEditForm.VisibleIndex = 7;
            // 
            // gridMto3
            // 
            this.gridMto3.Caption = "MTO3";
            this.gridMto3.FieldName = "Mto3";
            this.gridMto3.Name = "gridMto3";
            this.gridMto3.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridMto3.OptionsEditForm.VisibleIndex = 8;
            // 
            // gc
            // 
            this.gc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc.EmbeddedNavigator.Buttons.Append.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.PrevPage.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Remove.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gc.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gc_EmbeddedNavigator_ButtonClick);
            this.gc.Location = new System.Drawing.Point(0, 55);
            this.gc.MainView = this.gridView1;
            this.gc.Name = "gc";
            this.gc.Size = new System.Drawing.Size(1261, 464);
            this.gc.TabIndex = 4;
            this.gc.UseEmbeddedNavigator = true;
            this.gc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // grpHeader
            // 
            this.grpHeader.Controls.Add(this.tableLayoutPanel1);
            this.grpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHeader.Location = new System.Drawing.Point(0, 0);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(1261, 55);
            this.grpHeader.TabIndex = 5;
            this.grpHeader.Text = "Copy && Delete";
            // 
            // FormProc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1271, 595);
            this.Name = "FormProc";
            this.Text = "FormProc";
            this.Shown += new System.EventHandler(this.FormProc_Shown);
            this.panelBodyOuter.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelTopOuter.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHeader)).EndInit();
            this.grpHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridID;
        private DevExpress.XtraGrid.Columns.GridColumn gridRcpID;
        private DevExpress.XtraGrid.Columns.GridColumn gridParamName;
        private DevExpress.XtraGrid.Columns.GridColumn gridBounds;
        private DevExpress.XtraGrid.Columns.GridColumn gridValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridTankGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridSeqNo;
        private DevExpress.XtraEditors.GroupControl grpHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cboRecipe;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.TextBox txtToRecipe;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnJudge;
        private System.Windows.Forms.Button btnAdd;
        private DevExpress.XtraGrid.Columns.GridColumn gridGroupID;
        private System.Windows.Forms.ComboBox cboGroup;
        private System.Windows.Forms.ComboBox cboToGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridMto1;
        private DevExpress.XtraGrid.Columns.GridColumn gridMto2;
        private DevExpress.XtraGrid.Columns.GridColumn gridMto3;
        private DevExpress.XtraGrid.Columns.GridColumn gridLimit;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private System.Windows.Forms.Button btnExport;
    }
}
