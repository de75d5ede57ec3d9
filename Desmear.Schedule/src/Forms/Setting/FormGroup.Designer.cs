using System;

namespace Desmear.Schedule.Forms.Setting
{
    partial class FormGroup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboRecipeGroup = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtToRecipeGroup = new System.Windows.Forms.TextBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnValid = new System.Windows.Forms.Button();
            this.gridSeqNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTankGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLimitMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridParamName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridGroupID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridLimitMax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc = new DevExpress.XtraGrid.GridControl();
            this.grpHeader = new DevExpress.XtraEditors.GroupControl();
            this.panelBodyOuter.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelTopOuter.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHeader)).BeginInit();
            this.grpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 			
            this.panel3.Controls.Add(this.gc);
            this.panel3.Controls.Add(this.grpHeader);
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lblTitle.Text = "Process Group 관리";
            // 
            // cboRecipeGroup
            // 
            this.cboRecipeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRecipeGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecipeGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboRecipeGroup.FormattingEnabled = true;
            this.cboRecipeGroup.Location = new System.Drawing.Point(3, 3);
            this.cboRecipeGroup.Name = "cboRecipeGroup";
            this.cboRecipeGroup.Size = new System.Drawing.Size(144, 22);
            this.cboRecipeGroup.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(153, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "▶";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDel
            // 
            this.btnDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Location = new System.Drawing.Point(338, 4);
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
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Location = new System.Drawing.Point(438, 4);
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
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 176F));
            this.tableLayoutPanel1.Controls.Add(this.cboRecipeGroup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtToRecipeGroup, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCopy, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNew, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnValid, 6, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 21);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(936, 30);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // txtToRecipeGroup
            // 
            this.txtToRecipeGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtToRecipeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtToRecipeGroup.Location = new System.Drawing.Point(188, 3);
            this.txtToRecipeGroup.Name = "txtToRecipeGroup";
            this.txtToRecipeGroup.Size = new System.Drawing.Size(144, 22);
            this.txtToRecipeGroup.TabIndex = 3;
            // 
            // btnNew
            // 
            this.btnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNew.Location = new System.Drawing.Point(538, 4);
            this.btnNew.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(93, 22);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "생성";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnValid
            // 
            this.btnValid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnValid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValid.Location = new System.Drawing.Point(637, 4);
            this.btnValid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValid.Name = "btnValid";
            this.btnValid.Size = new System.Drawing.Size(120, 22);
            this.btnValid.TabIndex = 4;
            this.btnValid.Text = "기존 RECIPE 검증";
            this.btnValid.UseVisualStyleBackColor = true;
            this.btnValid.Click += new System.EventHandler(this.btnValid_Click);
            // 
            // gridSeqNo
            // 
            this.gridSeqNo.Caption = "SeqNo";
            this.gridSeqNo.FieldName = "SeqNo";
            this.gridSeqNo.Name = "gridSeqNo";
            this.gridSeqNo.OptionsColumn.AllowEdit = false;
            this.gridSeqNo.OptionsColumn.ReadOnly = true;
            this.gridSeqNo.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridSeqNo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridSeqNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridSeqNo.Visible = true;
            this.gridSeqNo.VisibleIndex = 4;
            // 
            // gridTankGroup
            // 
            this.gridTankGroup.Caption = "TankGroup";
            this.gridTankGroup.FieldName = "TankGroup";
            this.gridTankGroup.Name = "gridTankGroup";
            this.gridTankGroup.OptionsColumn.AllowEdit = false;
            this.gridTankGroup.OptionsColumn.ReadOnly = true;
            this.gridTankGroup.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridTankGroup.Visible = true;
            this.gridTankGroup.VisibleIndex = 3;
            // 
            // gridLimitMin
            // 
            this.gridLimitMin.Caption = "LimitMin";
            this.gridLimitMin.FieldName = "LimitMin";
            this.gridLimitMin.Name = "gridLimitMin";
            this.gridLimitMin.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridLimitMin.Visible = true;
            this.gridLimitMin.VisibleIndex = 1;
            // 
            // gridParamName
            // 
            this.gridParamName.Caption = "ParamName";
            this.gridParamName.FieldName = "RcpName";
            this.gridParamName.Name = "gridParamName";
            this.gridParamName.OptionsColumn.AllowEdit = false;
            this.gridParamName.OptionsColumn.ReadOnly = true;
            this.gridParamName.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridParamName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridParamName.Visible = true;
            this.gridParamName.VisibleIndex = 0;
            // 
            // gridGroupID
            // 
            this.gridGroupID.Caption = "GroupID";
            this.gridGroupID.FieldName = "GroupID";
            this.gridGroupID.Name = "gridGroupID";
            this.gridGroupID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridGroupID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridGroupID.Visible = true;
            this.gridGroupID.VisibleIndex = 1;
            // 
            // gridID
            // 
            this.gridID.Caption = "ID";
            this.gridID.FieldName = "ID";
            this.gridID.Name = "gridID";
            this.gridID.OptionsColumn.ReadOnly = true;
            this.gridID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridID,
            this.gridGroupID,
            this.gridParamName,
            this.gridLimitMin,
            this.gridLimitMax,
            this.gridTankGroup,
            this.gridSeqNo});
            this.gridView1.GridControl = this.gc;
            this.gridView1.GroupCount = 1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridGroupID, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridSeqNo, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.EditFormPrepared += new DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventHandler(this.gridView1_EditFormPrepared);
            this.gridView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            this.gridView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView1_ValidateRow);
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // gridLimitMax
            // 
            this.gridLimitMax.Caption = "LimitMax";
            this.gridLimitMax.FieldName = "LimitMax";
            this.gridLimitMax.Name = "gridLimitMax";
            this.gridLimitMax.Visible = true;
            this.gridLimitMax.VisibleIndex = 2;
            // 
            // gc
            // 
            this.gc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gc.EmbeddedNavigator.Buttons.PrevPage.Enabled = false;
            this.gc.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gc.Location = new System.Drawing.Point(0, 50);
            this.gc.MainView = this.gridView1;
            this.gc.Name = "gc";
            this.gc.Size = new System.Drawing.Size(940, 469);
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
            this.grpHeader.Size = new System.Drawing.Size(940, 50);
            this.grpHeader.TabIndex = 5;
            this.grpHeader.Text = "Copy && Delete";
            // 
            // FormGroup
            // 			
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 595);
            this.Name = "FormGroup";
            this.Text = "FormProc";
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
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridID;
        private DevExpress.XtraGrid.Columns.GridColumn gridGroupID;
        private DevExpress.XtraGrid.Columns.GridColumn gridParamName;
        private DevExpress.XtraGrid.Columns.GridColumn gridLimitMin;
        private DevExpress.XtraGrid.Columns.GridColumn gridLimitMax;
        private DevExpress.XtraGrid.Columns.GridColumn gridTankGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridSeqNo;
        private DevExpress.XtraEditors.GroupControl grpHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cboRecipeGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.TextBox txtToRecipeGroup;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnValid;
    }
}
